/*
 * Covers the screen with a tinted texture while a scene starts, then slides it off to the right.
 * On fadeOutAndLoad it grows the texture from the left edge and loads the named level once the
 * screen is covered. The state is static, so calls go through the latest instance to run Awake,
 * and Awake resets the state for each scene.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Transition : MonoBehaviour
{
    public bool _noFadeIn;
    [NonSerialized]
    private static bool _notLoaded;
    [NonSerialized]
    private static bool _fadeIn;
    [NonSerialized]
    private static float _fadeTime;
    public Texture _image;
    [NonSerialized]
    public static string _levelToLoad;
    [NonSerialized]
    private static bool _fading;

    [NonSerialized]
    public static Transition _instance;

    private GUIStyle _style;
    public Font _font;
    
    public void Awake () {
        _instance = this;
        _notLoaded = true;
        _fading = false;
        _fadeIn = true;
        _fadeTime = 1;
    }
    
    public IEnumerator Start () {
        yield return new WaitForSeconds(.4f);
        _notLoaded = false;
        _style = new GUIStyle();
        _style.normal.textColor = Color.white;
        _style.font = _font;
    }
    
    public void OnGUI () {
        GUI.color = Color.black;
        GUI.depth = -10;
        // The whole screen stays covered for the first 0.4 s. Each OnGUI call then moves _fadeTime
        // by Time.deltaTime × 1.7, so one full slide takes about 0.6 s at one call per frame.
        if (_notLoaded) {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), _image);
        } else if (_fadeIn) {
            _fadeTime -= Time.deltaTime * 1.7f;
            GUI.DrawTexture(new Rect(Screen.width * (1 - _fadeTime), 0, Screen.width, Screen.height), _image);
            if (_fadeTime <= 0) _instance.enabled = false;
        } else {
            _fadeTime = Mathf.Min(_fadeTime + Time.deltaTime * 1.7f, 1);
            GUI.DrawTexture(new Rect(0, 0, Screen.width * _fadeTime, Screen.height), _image);
            if (_fadeTime >= 1) Application.LoadLevel(_levelToLoad);
        }
    }
    
    public static void fadeOutAndLoad (string level) {
        // _fading blocks repeat calls until the next scene's Awake clears it. The component is
        // re-enabled because the end of the fade-in turned it off.
        if (_fading) return;
        _instance.enabled = true;
        _fadeIn = false;
        _fading = true;
        _levelToLoad = level;
        _fadeTime = 0;
        GameObject go = GameObject.Find("transition_sound_singleton");
        if (go != null && go.audio != null) go.audio.Play();
    }
}
