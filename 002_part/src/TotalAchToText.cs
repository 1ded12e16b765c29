/*
 * Writes the achievements total status string into a text mesh at start.
 */
using System;
using UnityEngine;

[Serializable]
public class TotalAchToText : MonoBehaviour
{
    public TextMesh _t;
    
    public void Start () {
        _t.text = Achievements.getTotalStatusString();
    }
}
