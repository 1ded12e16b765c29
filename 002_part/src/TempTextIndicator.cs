/*
 * Pops up a floating caption. show() places and reveals the text, and Update lifts it at _ySpeed
 * per second while flipping it in and out about the x axis, then hides it when the sequence ends.
 */
using System;
using UnityEngine;

[Serializable]
public class TempTextIndicator : MonoBehaviour
{
    public TextMesh _mesh;
    public float _rotateTime;
    public float _displayTime;
    public float _ySpeed = .2f;
    private float _timer;
    
    public void Start () {
        renderer.enabled = false;
    }
    
    public void show (string caption, Vector3 pos) {
        _mesh.text = caption;
        transform.position = pos;
        transform.rotation = Quaternion.Euler(-90, 0, 0);
        renderer.enabled = true;
        _timer = 0;
    }
    
    public void Update () {
        if (renderer.enabled) {
            _timer += Time.deltaTime;
            float yp = transform.position.y + Time.deltaTime * _ySpeed;
            Vector3 ypos = transform.position;
            ypos.y = yp;
            transform.position = ypos;
            // With _rotateTime 0.5 and _displayTime 2, the text turns from -90 to 0 degrees by 0.5
            // s, holds flat until 2.5 s, tilts toward 90 degrees until 3 s, and is then hidden.
            if (_timer < _rotateTime) transform.rotation = Quaternion.Euler((1 - _timer / _rotateTime) * -90, 0, 0);
            else if (_timer >= _rotateTime * 2 + _displayTime) renderer.enabled = false;
            else if (_timer > _rotateTime + _displayTime) transform.rotation = Quaternion.Euler((_timer - _rotateTime - _displayTime) / _rotateTime * 90, 0, 0);
            else transform.rotation = Quaternion.identity;
        }
    }
}
