/*
 * Shows the score in metres and the total Player.DISTANCE in kilometres to one decimal. It
 * registers with Messenger for "score", and each _SetScore refreshes the total when DISTANCE is
 * within 1 above a multiple of 100.
 */
using UnityEngine;

[System.Serializable]
public class ScoreHUD : MonoBehaviour{
	private int _currentAmount;
	
	public TextMesh _scoreText;
	public TextMesh _totalText;
	
	public ScoreHUD()
	{
	}
	
	public virtual void  _SetScore ( MessageSetScore  message  )
	{
		if((Player.DISTANCE % 100)<=1)
		{
			setTotal();
		}
		_currentAmount = message._amount;
		_scoreText.text = _currentAmount.ToString()+"m";
	}
	
	public virtual void Start ()
	{
		_currentAmount = 0;
		Messenger.instance.Listen("score",this);
		setTotal();
	}
	
	public virtual void  setTotal ()
	{
		if(Player.DISTANCE <= 99990*10)
		{
			// For example, DISTANCE 12345 gives 12 whole km and 3 tenths, shown as 12.3km. Above
			// 999900 the text is fixed at 999.9km.
			int wholeKm = (int)(Player.DISTANCE / 1000);
			int tenths = (int)((Player.DISTANCE % 1000) / 100);
			_totalText.text = wholeKm.ToString()+"."+tenths.ToString()+"km";
		}else
		{
			_totalText.text = "999.9km";
		}
	}
}
