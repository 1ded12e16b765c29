/*
 * Every _spawnInterval seconds, restarts the next wave at this position, cycling through the
 * array; with three waves the order is 1, 2, 0, 1.
 */
using System;
using UnityEngine;

[Serializable]
public class WaveLoop : MonoBehaviour
{
    public Transform _waveObject;
    private float _timer;
    public float _spawnInterval;
    public MenuWaveMovement[] _waves;
    private int _index;
    
    public void Start () {
    }
    
    public void Update () {
        _timer += Time.deltaTime;
        if (_timer >= _spawnInterval) {
            // Subtracting keeps the leftover time, and _waves must not be empty.
            _timer -= _spawnInterval;
            _index = (_index + 1) % _waves.Length;
            _waves[_index].init(transform.position);
        }
    }
}
