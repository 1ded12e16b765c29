/*
 * Opens URL in the browser when clicked; an empty or null URL does nothing.
 */
using UnityEngine;

public class BrowserOpener : ClickableItem
{
	public string URL = string.Empty;

	protected override void select()
	{
		if(string.IsNullOrEmpty(URL))return;
		Application.OpenURL(URL);
	}
}
