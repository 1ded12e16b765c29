/// <summary>
/// Plays the click sound, constructs MessageRestart, sends show(false) to the object named
/// GameOver, then constructs MessageBoss(false).
/// </summary>
public class ResetOnClick : UnityEngine.MonoBehaviour
{
	public UnityEngine.AudioSource _clickAudio;

	public virtual void clicked()
	{
		_clickAudio.Play();
		new MessageRestart();
		// GameObject.Find needs an active object with exactly this name.
		UnityEngine.GameObject.Find("GameOver").SendMessage("show", false);
		new MessageBoss(false);
	}
}
