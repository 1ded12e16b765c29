/*
 * Picks one of two exits for the boss. If a "boss" off message arrives before it is killed, it
 * drops away downward. If it is destroyed, it plays a sound, flies off up and to the right, and
 * sends a boss-off message.
 */
using UnityEngine;
using System;

[Serializable]
public class Boss : MonoBehaviour
{
	private bool _destroy;
	private bool _flee;
	public GameObject _dieSound;
	
	public virtual void Start () {
		/// listens for boss activated or deactivated
		Messenger.instance.Listen("boss", this);
	}
	
	public virtual void _Boss (MessageBoss message) {
		if(!message._on && !_destroy){
			// _flee is set before sending "destroy", so destroy skips the death sound and message
			// on this path.
			_flee = true;
			gameObject.SendMessage("destroy");
			Destroy(gameObject.GetComponent(typeof(Hazardous)) as Hazardous);
		}
	}
	
	public virtual void destroy () {
		if(!_flee){
			
			Instantiate(_dieSound,Vector3.zero,Quaternion.identity);
			
			_destroy = true;
			new MessageBoss(false);
		}
	}
	
	public virtual void Update () {
		if(_flee){
			transform.position = transform.position + new Vector3(Player.REAL_DELTA_X,-Time.deltaTime*10,0);
			if(transform.position.y < Camera.main.transform.position.y - 6)
				gameObject.SendMessage("remove");
		}else if(_destroy){
			transform.position = transform.position + new Vector3(4,0.5f,0)*Time.deltaTime*10;
			if(transform.position.x > Spawner.X + 1)
				gameObject.SendMessage("remove");
		}
	}
}
