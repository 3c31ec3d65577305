/*
 * Whether an item fades in, fades out, both or not at all.
 */
using UnityEngine;

public enum eFadeConditions
{
    NoFade,
    FadeInOnly,
    FadeOutOnly,
    FadeInAndOut
}
