/*
 * Rocks the object about its z axis by indexing SinusLookup._values with a timer that wraps at
 * 100. shake() raises the stepping speed, which then decays by 13 per second back to _normalSpeed;
 * for example, 20 falls to 4 in about 1.2 s.
 */
using System;
using UnityEngine;

[Serializable]
public class SinusWave : MonoBehaviour
{
    private float _indexPerRadian = 15.915494f;
    private float _timer;
    public float _normalSpeed = 4;
    public float _shakeSpeed = 20;
    private float _speed;
    public float _rotationScale = 30;
    public float _startOffset;
    
    public void Start () {
        _timer = 100 * _startOffset;
    }
    
    public void Update () {
        _speed = Mathf.Max(_speed - Time.deltaTime * 13, _normalSpeed);
        _timer = (_timer + Time.deltaTime * _speed * _indexPerRadian) % 100;
        float rot = SinusLookup._values[Mathf.FloorToInt(_timer)] * _rotationScale;
        transform.rotation = Quaternion.Euler(0, 0, rot);
    }
    
    public void shake () {
        _speed = _shakeSpeed;
    }
}
