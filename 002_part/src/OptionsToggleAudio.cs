/// <summary>
/// Calls AudioMuter.mute after each saved change, including the one made when Start restores the
/// setting.
/// </summary>
public class OptionsToggleAudio : OptionsToggle
{
	protected override void setChoice(int value)
	{
		base.setChoice(value);
		AudioMuter.mute();
	}
}
