/*
 * Shows the graphics API version string in the attached GUIText at start.
 */
using System;
using UnityEngine;

[Serializable]
public class AAAtesting : MonoBehaviour
{
    public void Start () {
        guiText.text = SystemInfo.graphicsDeviceVersion;
    }
}
