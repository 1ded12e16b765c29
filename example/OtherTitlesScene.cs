// The 001 part in the menu scene: the "more titles" button that slides in from the right edge once
// OtherTitlesManagedLoader has prepared the titles (spotlight icon on it), and the menu it opens
// (a grid of OtherTitlesItem copies, each opening its store page; Back hides the menu again).
using UnityEngine;

static class OtherTitlesScene
{
	// The sample data's own title (stubs/titles-server/data/titles.xml), left out of the menu.
	static readonly string[] FilteredTitles = { "Surf Rider" };

	public static void AddTo()
	{
		// The item OtherTitlesTitle copies; its icon shows once the icon file has loaded.
		GameObject item = Build.Obj("OtherTitlesItem", Vector3.zero);
		item.AddComponent<BrowserOpener>();
		Build.Box(item, new Vector3(2f, 2.2f, 0.2f));
		Icon("Icon", new Vector3(0, 0.3f, 0), item.transform).active = false;
		Build.Text("Text", new Vector3(0, -0.8f, 0), "", item.transform);
		Build.Prefab(item);

		GameObject menuObject = Build.Obj("OtherTitlesMenu", new Vector3(0, 0, -5));
		menuObject.active = false;
		GameObject dialog = Build.Obj("Dialog", new Vector3(0, 0, -5), menuObject.transform);
		Build.Box(dialog, new Vector3(15f, 10f, 0.1f));
		Build.Obj("ContentAnchor", new Vector3(-4.6f, 0.3f, -5), menuObject.transform);
		TextMesh status = Build.Text("StatusText", new Vector3(0, -3f, -6), "", menuObject.transform);
		PositionPixelsFromEdge statusPlace = status.gameObject.AddComponent<PositionPixelsFromEdge>();
		statusPlace.XAlign = PositionPixelsFromEdge.XAlignment.LEFT;
		statusPlace.YAlign = PositionPixelsFromEdge.YAlignment.NOTHING;
		statusPlace.Offset = new Vector2(32, 0);
		GameObject back = Build.Obj("BackButton", new Vector3(-6f, 3.8f, -6), menuObject.transform);
		SendMessageButton backButton = back.AddComponent<SendMessageButton>();
		backButton._message = "ClickedBack";
		backButton._growWhenHeld = true;
		Build.Box(back, new Vector3(2f, 1f, 0.2f));
		Build.Text("Text", new Vector3(-6f, 3.8f, -6.1f), "Back", back.transform);
		PositionAtScreenHorizontalEdge backPlace = back.AddComponent<PositionAtScreenHorizontalEdge>();
		backPlace._isLeftEdge = true;
		backPlace._offset = 1.2f;

		GameObject button = Build.Obj("MoreTitlesButton", new Vector3(6f, -4.1f, -1));
		ActivationButton moreTitles = button.AddComponent<ActivationButton>();
		moreTitles._growWhenHeld = true;
		moreTitles._gameObjectsToActivate = new GameObject[] { menuObject };
		Build.Box(button, new Vector3(2.6f, 1.2f, 0.2f));
		Build.Text("Text", new Vector3(6f, -4.1f, -1.1f), "More titles", button.transform);
		button.AddComponent<WaveAnimation>()._rotationMax = 8f;
		GameObject spotlight = Icon("SpotlightIcon", new Vector3(4.2f, -3.6f, -1.1f), button.transform);

		OtherTitlesMenu menu = menuObject.AddComponent<OtherTitlesMenu>();
		menu._dialog = dialog.transform;
		menu._gameObjectsToDeActivateOnShow = new GameObject[] { button };
		menu._scrollSeconds = 0.6f;
		Build.Set(menu, "_filteredTitles", FilteredTitles);

		OtherTitlesManagedLoader loader = Build.Obj("OtherTitlesLoader", Vector3.zero).AddComponent<OtherTitlesManagedLoader>();
		loader._objToShowWhenLoaded = button;
		loader._objHorizAlign_Offset = -1.6f;
		loader._objHiddenPosOffset = new Vector3(4f, 0, 0);
		loader._otherTitlesMenu = menu;
		loader._animateSecs = 0.5f;
		loader._spotLightIcon = spotlight;
	}

	// An object whose material gets a title's icon.
	static GameObject Icon(string name, Vector3 position, Transform parent)
	{
		GameObject icon = Build.Obj(name, position, parent);
		icon.AddComponent<MeshRenderer>();
		return icon;
	}
}
