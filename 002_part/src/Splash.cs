using UnityEngine;

[System.Serializable]
public class Splash : MonoBehaviour{
	private Vector3 _origPos;
	
	public Splash()
	{
	}
	
	public virtual void Start ()
	{
		_origPos = transform.localPosition;
	}
	
	public virtual void Update ()
	{
		// Jitters up to 0.1 around the start position, both local.
		transform.localPosition = _origPos + new Vector3(Random.value*0.1f, Random.value*0.1f,0);
	}
}
