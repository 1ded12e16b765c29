/*
 * Shows the streaming progress of the next level as a percentage, so 0.5 becomes "50%".
 */
using System;
using UnityEngine;

[Serializable]
public class LoadingPrinter : MonoBehaviour
{
    public void Update () {
        guiText.text = (Application.GetStreamProgressForLevel(Application.loadedLevel + 1) * 100f).ToString() + "%";
    }
}
