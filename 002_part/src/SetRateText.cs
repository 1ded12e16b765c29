/// <summary>
/// Sets the rating prompt text on _textMesh at Awake.
/// </summary>
public class SetRateText : UnityEngine.MonoBehaviour
{
	public UnityEngine.TextMesh _textMesh;

	public virtual void Awake()
	{
		_textMesh.text = "Would you like to\nhelp us out by rating\nRobo Surf?";
	}
}
