/// <summary>
/// On press, sets the static Player.TEN_WAVES_MODE to this button's flag.
/// </summary>
public class SetTenWavesOnClick : UnityEngine.MonoBehaviour
{
	public bool _setTenWaves;

	public virtual void clickedDown()
	{
		Player.TEN_WAVES_MODE = _setTenWaves;
	}


}
