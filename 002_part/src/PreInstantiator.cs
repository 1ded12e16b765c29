/*
 * Instantiates each listed prefab once at the origin and destroys each copy at once, then removes
 * its own object so this runs a single time.
 */
using UnityEngine;

[System.Serializable]
public class PreInstantiator : MonoBehaviour{
	public GameObject[] _instanceThese;
	
	public PreInstantiator()
	{
	}
	
	public virtual void Start ()
	{
		{foreach ( GameObject  go in _instanceThese){
			GameObject instance = Instantiate( go, Vector3.zero, Quaternion.identity ) as GameObject;
			Destroy(instance);
		
		}}
		Destroy(gameObject);
	}
}
