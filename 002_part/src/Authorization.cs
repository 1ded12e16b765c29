/*
 * Keeps the scene behind a password screen: OnGUI draws a framed text field that fills _password,
 * Update checks it when Enter is pressed, and once it matches Update keeps trying each frame to
 * load the "logos" level until that level can be loaded.
 */
using System;
using UnityEngine;

[Serializable]
public class Authorization : MonoBehaviour
{
    private GUIStyle _style;
    private string _password;
    private float _incorrectMessageTimer;
    public Font _font;
    public Texture _texture;
    private bool _ok;
    private string PASSWORD = "CHANGE_ME_PASSWORD";
    
    public void OnGUI () {
        if (!_ok) {
            GUI.Label(new Rect(20, 20, 800, 100), "Authorization:", _style);
            // The black box is drawn first and the gray one is inset by 10 pixels on top of it, so
            // together they form a frame behind the text field.
            GUI.color = Color.black;
            GUI.DrawTexture(new Rect(20, 120, 760, 100), _texture);
            GUI.color = Color.gray;
            GUI.DrawTexture(new Rect(30, 130, 740, 80), _texture);
            GUI.color = Color.white;
            _password = GUI.TextField(new Rect(30, 130, 740, 80), _password, _style);
            if (_incorrectMessageTimer > 0) {
                GUI.color = Color.red;
                GUI.Label(new Rect(20, 250, 800, 100), "INCORRECT!", _style);
            }
        } else GUI.Label(new Rect(20, 100, 800, 100), "OK! - Loading...", _style);
    }
    
    public void Awake () {
        _password = String.Empty;
        _style = new GUIStyle();
        _style.normal.textColor = Color.white;
        _style.font = _font;
    }
    
    public void Update () {
        // Because of the else-if, the Enter press never clears the message it has just set; any
        // other key hides the message at once, otherwise it counts down from 5 seconds.
        if (Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return)) {
            if (_password == PASSWORD) _ok = true;
            else _incorrectMessageTimer = 5;
        } else if (Input.anyKeyDown) _incorrectMessageTimer = 0;
        if (_incorrectMessageTimer > 0) _incorrectMessageTimer -= Time.deltaTime;
        if (_ok && Application.CanStreamedLevelBeLoaded("logos")) Application.LoadLevel("logos");
    }
}
