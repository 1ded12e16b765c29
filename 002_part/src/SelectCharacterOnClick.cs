/// <summary>
/// Selects a player character on press. doSelect sets Player.PLAYER_CHARACTER, moves _marker onto
/// this button, saves the id and shows _name below the button. Start reselects the button whose id
/// matches the saved one.
/// </summary>
public class SelectCharacterOnClick : SpriteButton
{
	public int _characterId;

	public UnityEngine.Transform _marker;

	public TempTextIndicator _nameShower;

	public string _name;

	[System.NonSerialized]
	private static string LAST_SELECTED_CHAR_KEY = "lastSelectedCharacter";

	public override void clickedDown()
	{
		// Starts SpriteButton's coroutine through base, since the override below returns an empty
		// enumerator; selection only happens when _isActive is true.
		StartCoroutine_Auto(base.clicked());
		if (!_isActive)
		{
			return;
		}
		doSelect();
	}

	public virtual void doSelect()
	{
		Player.PLAYER_CHARACTER = _characterId;
		_marker.position = transform.position;
		UnityEngine.PlayerPrefs.SetInt(LAST_SELECTED_CHAR_KEY, _characterId);
		// The name appears 1.5 units below the button and offset −2 in z.
		_nameShower.show(_name, transform.position + new UnityEngine.Vector3(0, -1.5f, -2));
	}

	public override System.Collections.IEnumerator clicked()
	{
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}

	public override void Start()
	{
		base.Start();
		// Without a saved value the default is 0, so the button with id 0 selects itself on first
		// run.
		if (UnityEngine.PlayerPrefs.GetInt(LAST_SELECTED_CHAR_KEY, 0) == _characterId)
		{
			doSelect();
		}
	}


}
