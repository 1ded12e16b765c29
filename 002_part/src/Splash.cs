using UnityEngine;

[System.Serializable]
public class Splash : MonoBehaviour{
	private Vector3 _origPos;
	
	public Splash()
	{
	}
	
	public virtual void Start ()
	{
		_origPos = transform.position;
	}
	
	public virtual void Update ()
	{
		// Jitters up to 0.1 around the start position. Start stores the world position but
		// localPosition is written here.
		transform.localPosition = _origPos + new Vector3(Random.value*0.1f, Random.value*0.1f,0);
	}
}
