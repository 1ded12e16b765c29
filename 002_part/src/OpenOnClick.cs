/// <summary>
/// Opens a share or web page in clicked, chosen by the first flag that is true in the fixed order
/// below, through Application.OpenURL. One branch builds a status message that embeds
/// Player.getScore.
/// </summary>
public class OpenOnClick : UnityEngine.MonoBehaviour
{
	public bool _welvotia;

	public bool _twitter;

	public bool _facebook;

	public bool _digg;

	public bool _delicious;

	public bool _stumbleupon;

	public bool _reddit;


	public virtual void clicked()
	{
		string url = null;
		// The checks are ordered, so when several flags are set only the earliest one counts.
		if (_welvotia)
		{
			url = "http://www.developer.example";
			url = "http://www.developer.example/android.php";
		}
		else if (_twitter)
		{
			// The score is concatenated as plain text into a query string that is already
			// percent-encoded; %20 is an encoded space.
			url = "http://mobile.twitter.com/home?status=I%20just%20Robo%20Surfed%20" + Player.getScore() + "%20meters!%20http%3A%2F%2Fwww.game.example";
		}
		else if (_facebook)
		{
			url = "http://www.facebook.com/sharer.php?u=http%3A%2F%2Fwww.publisher.example/case/game/robo-surf";
		}
		else if (_digg)
		{
			url = "http://www.digg.com/submit?url=http%3A%2F%2Fwww.game.example";
		}
		else if (_delicious)
		{
			url = "http://www.delicious.com/save?noui&url=http%3A%2F%2Fwww.game.example&title=Robo%20Surf&notes=Stylish%20one-touch%20surfing%20game%20for%20web%20and%20iPhone!";
		}
		else if (_stumbleupon)
		{
			url = "http://www.stumbleupon.com/submit?url=http%3A%2F%2Fwww.developer.example%2Frobosurf";
		}
		else if (_reddit)
		{
			url = "http://www.reddit.com/submit?url=http%3A%2F%2Fwww.game.example";
		}
		// With no flag set, url is still null when it reaches this call.
		UnityEngine.Application.OpenURL(url);
	}


}
