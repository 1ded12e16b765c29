/// <summary>
/// Cycles a setting through the entries of _choiceTexts on each press. It shows the chosen text and
/// persists the index in PlayerPrefs under _key. Start restores the saved index, then both Start
/// and clickedDown reposition the optional off symbol and toggle symbols. Subclasses override
/// setChoice to act on each change, including the restore in Start.
/// </summary>
public class OptionsToggle : SpriteButton
{
	public string _key;

	public UnityEngine.TextMesh _choiceText;

	public string[] _choiceTexts;

	/// <summary>
	/// Index into _choiceTexts, _toggleSymbols and the saved preference.
	/// </summary>
	private int _currentChoice;

	private int _numOfChoices;

	public UnityEngine.Transform _offSymbol;

	public int _offValue;

	/// <summary>
	/// The off symbol's original world y, captured in Start and restored whenever the choice equals
	/// _offValue.
	/// </summary>
	private float _offSymbolY;

	public UnityEngine.Transform[] _toggleSymbols;


	public override void Start()
	{
		_numOfChoices = _choiceTexts.Length;
		// Defaults to 0 when nothing is saved; a stored value must be a valid index into
		// _choiceTexts.
		setChoice(UnityEngine.PlayerPrefs.GetInt(_key, 0));
		if (_offSymbol != null)
		{
			_offSymbolY = _offSymbol.position.y;
			setOffSymbolVisibility();
		}
		if (_toggleSymbols != null)
		{
			toggleSymbolVisibility();
		}
	}

	public override void clickedDown()
	{
		// base.clicked calls SpriteButton's coroutine directly, because this class's own clicked
		// override returns an empty enumerator.
		StartCoroutine_Auto(base.clicked());
		if (_isActive)
		{
			// Wraps around, so with three choices index 2 goes back to 0.
			int nextChoice = (_currentChoice + 1) % _numOfChoices;
			setChoice(nextChoice);
			if (_offSymbol != null)
			{
				setOffSymbolVisibility();
			}
			if (_toggleSymbols != null)
			{
				toggleSymbolVisibility();
			}
		}
	}

	/// <summary>
	/// Only the symbol for the current choice gets local y 0.05; the others are moved to world y
	/// −10, out of the way, rather than disabled.
	/// </summary>
	private void toggleSymbolVisibility()
	{
		for (int i = 0; i < _toggleSymbols.Length; i++)
		{
			if (i == _currentChoice)
			{
				UnityEngine.Vector3 localPosition = _toggleSymbols[i].localPosition;
				localPosition.y = 0.05f;
				_toggleSymbols[i].localPosition = localPosition;
			}
			else
			{
				UnityEngine.Vector3 position = _toggleSymbols[i].position;
				position.y = -10f;
				_toggleSymbols[i].position = position;
			}
		}
	}

	private void setOffSymbolVisibility()
	{
		// The off symbol is shown at its saved y only for _offValue and otherwise parked at world
		// y −10.
		if (_currentChoice == _offValue)
		{
			UnityEngine.Vector3 position = _offSymbol.position;
			position.y = _offSymbolY;
			_offSymbol.position = position;
		}
		else
		{
			UnityEngine.Vector3 position = _offSymbol.position;
			position.y = -10f;
			_offSymbol.position = position;
		}
	}

	public override System.Collections.IEnumerator clicked()
	{
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}

	/// <summary>
	/// Persists immediately, so every change, the restore in Start included, rewrites the
	/// preference.
	/// </summary>
	protected virtual void setChoice(int value)
	{
		_currentChoice = value;
		_choiceText.text = _choiceTexts[value];
		UnityEngine.PlayerPrefs.SetInt(_key, value);
	}


}
