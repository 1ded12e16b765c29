/*
 * Data-only component holding a public score and turbo value.
 */
using UnityEngine;

[System.Serializable]
public class ScoreObject : MonoBehaviour{
	public float _score;
	public float _turbo;
}
