/*
 * Value holder for one spawn pattern: spawn and group timing, gulls per spawn, gate size as a
 * fraction of the grid, and Y and X offset limits. Spawner builds eleven of them in Awake.
 */
using UnityEngine;

[System.Serializable]
public class SpawnPreset {
	public int _spawnsPerGroup;
	public float _groupInterval;
	public float _spawnInterval;
	public int _instancesPerSpawn;
	public float _gateSize;
	public float _maxYOffset;
	public float _instanceMaxXOffset;
	
	
	/// <summary>
	/// Argument order differs from field order: the spawn interval comes before the group interval.
	/// </summary>
	public SpawnPreset (float spawnInterval, float groupInterval, int spawnsPerGroup, int instancesPerSpawn, float gateSize, float maxYOffset, float instanceMaxXOffset)
	{
		_spawnInterval = spawnInterval;
		_groupInterval = groupInterval;
		_spawnsPerGroup = spawnsPerGroup;
		_instancesPerSpawn = instancesPerSpawn;
		_gateSize = gateSize;
		_maxYOffset = maxYOffset;
		_instanceMaxXOffset = instanceMaxXOffset;
	}
}
