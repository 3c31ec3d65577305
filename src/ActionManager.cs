/*
 * Enums for an action's run state, an ease's direction, and the kind of easing curve.
 */
using UnityEngine;

public enum ActionState
{
    ActionNotRunning,
    ActionRun,
    ActionPause,
    ActionComplete

};

public enum EaseType
{
    EaseIn,
    EaseOut,
    EaseInOut
};

public enum EaseActionType
{
    EaseNone,
    EaseNormal,
    EaseCubic,
    EaseExponential,
    EaseElastic
};
