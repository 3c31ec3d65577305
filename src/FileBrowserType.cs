/*
 * Enum telling whether a file browser picks files or directories.
 */
using UnityEngine;

public enum FileBrowserType
{
    File,
    Directory
}
