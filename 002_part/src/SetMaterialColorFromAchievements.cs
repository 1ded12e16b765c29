/// <summary>
/// Derives a colour from the count of taken achievements at Start. It applies the colour to
/// _loopedSprite and saves the index under the colour toggle's _key, so that toggle loads the same
/// choice.
/// </summary>
public class SetMaterialColorFromAchievements : UnityEngine.MonoBehaviour
{
	public UnityEngine.Color[] _colors;

	public OptionsColorToggle _toggleButton;

	public LoopedSprite _loopedSprite;

	public virtual void Start()
	{
		int takenAchievements = Achievements.getTakenAchievements();
		// Below 30, the index is the count divided by 5 in integer steps, 0 to 5; for example, 17
		// gives 3. At 30 or more nothing is overridden and the saved choice stands.
		if (takenAchievements < 30)
		{
			takenAchievements /= 5;
			setColor(takenAchievements);
			UnityEngine.PlayerPrefs.SetInt(_toggleButton._key, takenAchievements);
		}
	}

	public virtual void setColor(int index)
	{
		// _colors needs at least six entries to cover counts up to 29.
		_loopedSprite.setColor(_colors[index]);
	}


}
