/*
 * Starts loading the scene named by sceneToLoad asynchronously as soon as the object starts.
 */
using UnityEngine;
using System.Collections;

public class BackgroundLoader : MonoBehaviour
{
	public string sceneToLoad = string.Empty;
	private AsyncOperation asyncOp;
	private bool isLoading;

	private void Start()
	{
		StartCoroutine(StartLoading());
	}

	private IEnumerator StartLoading()
	{
		isLoading = true;
		asyncOp = Application.LoadLevelAsync(sceneToLoad);
		// isLoading stays true until the load completes.
		yield return asyncOp;
		isLoading = false;
	}
}
