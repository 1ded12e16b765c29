/// <summary>
/// Applies the choice as a colour index through _setMaterialColor after the base has stored it;
/// value must index that component's _colors.
/// </summary>
public class OptionsColorToggle : OptionsToggle
{
	public SetMaterialColorFromAchievements _setMaterialColor;

	protected override void setChoice(int value)
	{
		base.setChoice(value);
		_setMaterialColor.setColor(value);
	}


}
