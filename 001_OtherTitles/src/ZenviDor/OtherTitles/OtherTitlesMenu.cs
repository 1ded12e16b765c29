/*
 * Shows a scrolling grid of other titles, built from data that OtherTitlesIO caches on disk and
 * syncs from a server XML feed. DownloadItems loads the local copy and decides whether to sync;
 * SyncWithServer fetches and parses the feed and downloads missing icons; ServerSyncingDone picks
 * the spotlight title and keeps the blueprints, which FillTheMenu lays out under ContentAnchor.
 * PrepareInBackground runs this ahead of time and reports through _backgroundLoadingDone.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using ZenviDor.OtherTitles;

public class OtherTitlesMenu : MonoBehaviour
{
	/// <summary>
	/// Feed fetched by SyncWithServer; the parser expects Items/Spotlight and Items/Item nodes
	/// under its root.
	/// </summary>
	const string _xmlPath_server = "http://appdata.studio-titles.example/titles.xml";
	public Transform 		_dialog;
	public GameObject[] 	_gameObjectsToDeActivateOnShow;
	public float 			_scrollSeconds = 10f;
	public float 			_outsidePositionY = 15f;
	public int 				_itemsPerRow = 5;
	public float			_xSpacing = 2.300f;
	public float			_ySpacing = 2.500f;
	private GameObject _contentAnchor;
	public bool _alwaysSyncWithServer = false;
	/// <summary>
	/// Invoked once PrepareInBackground finishes, with true only when the download failed and no
	/// usable local data exists.
	/// </summary>
	public System.Action<bool> _backgroundLoadingDone;
	[SerializeField]private string[] _filteredTitles;
	/// <summary>
	/// Title IDs excluded both from the grid and from spotlight selection; subclasses may override
	/// the list.
	/// </summary>
	public virtual string[] filteredTitles { get { return _filteredTitles; } }
	Vector3 _positionOnStart;
	WWW _siteContent;
	TextMesh _statusText;
	bool _backgroundLoading = false;
	bool _hasBackgroundLoaded = false;
	bool _someErrorWhileDownloading = false;
	Vector3 _backgroundLoadingRememberPos;
	bool _hasValidated = false;
	Vector3 _outsidePosition;
	float _scrollTimer;
	bool _okToAnimate = false;
	bool _hasFilledTheMenu = false;
	bool _isLocalDataUsable = false;
	OtherTitlesTitle _spotlightTitle = null;
	/// <summary>
	/// Static, so the date of the last local update is shared by every menu instance.
	/// </summary>
	static DateTime localDataLastUpdated;
	
	
	List<OtherTitleBlueprint> _loadedBlueprints = null;

	/// <summary>
	/// Remembers the placed position as the scroll target and moves the menu _outsidePositionY
	/// above it; Update slides it back once Show sets _okToAnimate.
	/// </summary>
	void Start()
	{
		Validate();
		
		_positionOnStart = gameObject.transform.position;

		_outsidePosition = _positionOnStart;
		_outsidePosition.y += _outsidePositionY;
		
		gameObject.transform.position = _outsidePosition;
		
		_statusText.text = string.Empty;
		
		if(_itemsPerRow < 1) _itemsPerRow = 1;
	}
	
	/// <summary>
	/// Caches the ContentAnchor and StatusText children once, whichever of Start, Show or
	/// PrepareInBackground runs first.
	/// </summary>
	void Validate()
	{
		if(_hasValidated)
			return;
		
		_contentAnchor = transform.Find("ContentAnchor").gameObject;
		_statusText = transform.Find("StatusText").gameObject.GetComponent<TextMesh>();
		
		_hasValidated = true;
	}
	public void Update()
	{
		if(_okToAnimate)
		{
			_scrollTimer += Time.deltaTime;
			// Linear slide: with _scrollSeconds 10, after 5 s the menu is halfway between the
			// outside and start positions.
			float t = Mathf.Clamp01(_scrollTimer / _scrollSeconds);
			gameObject.transform.position = Vector3.Lerp(_outsidePosition, _positionOnStart, t);
			
			if(1f <= t)
			{
				gameObject.transform.position = _positionOnStart;
				_okToAnimate = false;
				_scrollTimer = 0f;
			}
		}
	}

	public void OnEnable()
	{
		// Shows unless a background preparation has started and not yet finished; during that
		// phase PrepareInBackground activates the object without showing it.
		if(!_backgroundLoading || (_backgroundLoading && _hasBackgroundLoaded) )
		{
			Show();
		}
	}

	public void Show()
	{
		Validate();
		
		gameObject.SetActiveRecursively(true);
		
		// Blueprints kept by an earlier background load are laid out now, since ServerSyncingDone
		// skips filling while _backgroundLoading is set.
		if(!_hasFilledTheMenu && null != _loadedBlueprints)
		{
			FillTheMenu();
		}
		
		// Without a finished background load, the content stays hidden and a foreground download
		// starts; ServerSyncingDone then fills and reveals it.
		if(!_hasBackgroundLoaded)
		{
			_contentAnchor.SetActiveRecursively(false);
			_backgroundLoading = false;
			
			StartCoroutine_Auto( DownloadItems() );
		}
		else
		{
			_contentAnchor.SetActiveRecursively(true);
		}
		
		HideOtherObjects();
		
		_okToAnimate = true;
	}

	/// <summary>
	/// Runs the download after deactivating every child, then reactivating only this object and
	/// ContentAnchor so coroutines can run. A call after completion returns at once, and
	/// _backgroundLoading stays set so the later fill happens in Show.
	/// </summary>
	public IEnumerator PrepareInBackground()
	{
		if(_hasBackgroundLoaded)
			yield break;
		
		Validate();
		_backgroundLoading = true;
		
		Transform[] children = GetComponentsInChildren<Transform>();
		foreach(Transform child in children)
		{
			if(null != child.gameObject)
				child.gameObject.SetActiveRecursively(false);
		}
		
		gameObject.active = true;
		enabled = true;
		_contentAnchor.SetActiveRecursively(true);
		
		_someErrorWhileDownloading = false;
		
		yield return StartCoroutine( DownloadItems() );
		
		_hasBackgroundLoaded = true;
		
		if(null != _backgroundLoadingDone)
		{
			// An error is reported only if the sync failed and the cached data was judged
			// unusable.
			bool loadingError = _someErrorWhileDownloading && !_isLocalDataUsable;
			_backgroundLoadingDone(loadingError);
		}
		
		// Deactivates again; enabling the menu later shows it, because _hasBackgroundLoaded is now
		// true.
		gameObject.active = false;
		_contentAnchor.SetActiveRecursively(false);
	}
	
	
	public void Hide()
	{
		_scrollTimer = 0;
		_okToAnimate = false;
		gameObject.transform.position = _outsidePosition;
		gameObject.SetActiveRecursively(false);
		
		ShowOtherObjects();
	}
	
	
	/// <summary>
	/// Loads the cached data, then syncs with the server when it is older than today, has no
	/// spotlight data, has no titles, or lacks any icon texture; otherwise it finishes straight
	/// from cache.
	/// </summary>
	IEnumerator DownloadItems()
	{
		yield return new WaitForFixedUpdate();
		yield return StartCoroutine(OtherTitlesIO.Instance.LoadFromDisk());
		
		localDataLastUpdated = OtherTitlesIO.localDataLastUpdated;

		bool shouldSyncWithServer = true;
		// Local data counts as usable unless the spotlight data or an icon texture is missing; an
		// empty title list forces a sync but leaves it usable.
		_isLocalDataUsable = true;

		// Compares calendar days only, so data updated at any time today skips the sync.
		shouldSyncWithServer = (localDataLastUpdated.Date >= DateTime.Now.Date) ? false : true;

		OtherTitles_Spotlight SLData = OtherTitlesIO.Instance.GetSpotlightData();
		if(null == SLData)
		{
			shouldSyncWithServer = true;
			_isLocalDataUsable = false;
		}

		List<OtherTitleBlueprint> loadedTitles = OtherTitlesIO.Instance.GetTitles();
		if(null == loadedTitles || loadedTitles.Count == 0)
		{
			shouldSyncWithServer = true;
		}
		else
		{
			bool allExist = true;
			foreach(OtherTitleBlueprint OTB in loadedTitles)
			{
				allExist &= OTB.DoesTextureExist();
				if(!allExist)
					break;
			}

			if(!allExist)
			{
				shouldSyncWithServer = true;
				_isLocalDataUsable = false;
			}
		}

		if(shouldSyncWithServer || !_isLocalDataUsable)
		{
			yield return StartCoroutine(SyncWithServer());
		}
		else
		{
			ServerSyncingDone();
		}

		yield return new WaitForEndOfFrame();
	}
	
	/// <summary>
	/// Fetches the feed, waiting up to 30 s of accumulated frame time, or giving up at once when
	/// the device reports no network. On success it hands the spotlight and item nodes to
	/// OtherTitlesIO and downloads missing icons; on failure it shows the message in StatusText and
	/// finishes from local data only if that was usable.
	/// </summary>
	IEnumerator SyncWithServer()
	{
		_siteContent = new WWW(_xmlPath_server);

		bool communicationError = false;
		if(NetworkReachability.NotReachable == Application.internetReachability)
		{
			communicationError = true;
		}
		else
		{
			float timeOut = 30f;
			float syncDuration = 0f;
			while(null == _siteContent 
			      || !_siteContent.isDone )
			{
				syncDuration += Time.deltaTime;
				yield return null;
				
				if(syncDuration >= timeOut)
				{
					communicationError = true;
					break;
				}
			}
		}
		
		if(!string.IsNullOrEmpty(_siteContent.error) || communicationError)
		{
			string possibleError = "Internet communication failed";
			if(!string.IsNullOrEmpty(_siteContent.error))
			{
				possibleError = _siteContent.error;
			}
			
			string error = string.Format("OtherTitlesMenu => There was an error communicating with the server, will try to use local data instead.\nMessage: {0}", possibleError);
			_statusText.text = error;

			_someErrorWhileDownloading = true;
		}
		else
		{
			// A parse failure skips both selections; a failed selection skips only its own store,
			// and either case marks the download as failed.
			XmlDocument doc = new XmlDocument();
			bool error = false;
			try
			{
				doc.LoadXml(_siteContent.text);
			}
			catch(Exception)
			{
				_someErrorWhileDownloading = error = true;
			}
			
			if(!error)
			{
				XmlNode spotlightNode = null;
				error = false;
				try
				{
					spotlightNode = doc.SelectSingleNode("Items/Spotlight");
				}
				catch(Exception)
				{
					error = true;
				}
				if(!error)
				{
					OtherTitlesIO.Instance.SetSpotlightData(spotlightNode);
				}

				error = false;
				
				XmlNodeList itemNodes = null;
				try
				{
					itemNodes = doc.SelectNodes("Items/Item");
				}
				catch(Exception)
				{
					error = true;
				}
				if(!error)
				{
					OtherTitlesIO.Instance.SyncWithThese(itemNodes);
				}
				
				_someErrorWhileDownloading |= error;
			}
		}

		// Missing icons are downloaded only after a fully successful sync.
		if(!_someErrorWhileDownloading)
		{
			yield return StartCoroutine(OtherTitlesIO.Instance.DownloadMissingIcons());

			ServerSyncingDone();
		}
		else if(_isLocalDataUsable)
		{
			ServerSyncingDone();
		}
		else
		{
			yield return null;
		}
	}

	public Texture2D GetSpotlightIconTexture()
	{
		return null == _spotlightTitle ? null : _spotlightTitle.Texture;
	}

	/// <summary>
	/// Builds spotlight candidates in order, FirstOption then each non-empty alternative, and takes
	/// the first ID not in filteredTitles; if a blueprint has that ID, an inactive OtherTitlesTitle
	/// becomes _spotlightTitle. Later candidates are not tried when the chosen ID has no blueprint.
	/// </summary>
	private void ServerSyncingDone()
	{
		if(!_backgroundLoading)
		{
			_contentAnchor.SetActiveRecursively(true);
		}

		List<OtherTitleBlueprint> loadedTitles = OtherTitlesIO.Instance.GetTitles();
		
		List<string> titlesToAddToSpotlight = new List<string>();
		bool errorWithSpotlight = false;
		OtherTitles_Spotlight SLData = OtherTitlesIO.Instance.GetSpotlightData ();
		do
		{
			if(null == SLData || SLData.IsEmpty ())
			{
				break;
			}
			
			string possibleTitle = SLData.FirstOption;
			if(!string.IsNullOrEmpty(possibleTitle))
			{
				titlesToAddToSpotlight.Add (possibleTitle);
			}
			
			string[] alternatives = SLData.Alternatives;
			if(null != alternatives && alternatives.Length > 0)
			{
				for(int i = 0; i < alternatives.Length; i++)
				{
					string alt = alternatives[i];
					if(!string.IsNullOrEmpty(alt))
					{
						titlesToAddToSpotlight.Add(alt);
					}
				}
			}
			
			errorWithSpotlight = titlesToAddToSpotlight.Count <= 0;
		}
		while (false);
		
		string selectedSpotlightTitle = string.Empty;
		if(!errorWithSpotlight)
		{
			for(int i = 0; i < titlesToAddToSpotlight.Count; i++)
			{
								
				//Check if entries are filtered out...
				bool isTitleFiltered = false;
				foreach(string filteredTitleID in filteredTitles)
				{
					if(filteredTitleID == titlesToAddToSpotlight[i])
					{
						isTitleFiltered = true;
						break;
					}
				}
				
				if(!isTitleFiltered)
				{
					selectedSpotlightTitle = titlesToAddToSpotlight[i];
					foreach(OtherTitleBlueprint otherBlueprint in loadedTitles)
					{
						if(otherBlueprint.ID == selectedSpotlightTitle)
						{
							_spotlightTitle = new OtherTitlesTitle(otherBlueprint, true);
							break;
						}
					}
					break;
				}
			}
		}
		
		
		_loadedBlueprints = loadedTitles;
		if(!_backgroundLoading && !_hasFilledTheMenu)
		{
			FillTheMenu();
			_contentAnchor.SetActiveRecursively(true);
		}
		
		OtherTitlesIO.CompletedDownloadingMissingIcons -= ServerSyncingDone;
	}

	/// <summary>
	/// Builds one item per blueprint that has a shop URL for the current platform and is not
	/// filtered, putting the spotlight item first when its texture loaded. An empty list leaves the
	/// menu marked unfilled, so a later call can try again.
	/// </summary>
	public void FillTheMenu()
	{
		if(null == _loadedBlueprints)
		{
			Debug.LogError("Nothing to fill the menu with");
			return;
		}

		if(_loadedBlueprints.Count > 0)
		{
			bool notYetFoundSpotlighted = true;
			List<OtherTitlesTitle> items = new List<OtherTitlesTitle>();
			
			foreach(OtherTitleBlueprint bp in _loadedBlueprints)
			{
				if(!bp.HasShopUrl_CurrentPlattform())
					continue;
				
				if(null != filteredTitles && filteredTitles.Length > 0)
				{
					bool isTitleFiltered = false;
					for(int i = 0; i < filteredTitles.Length; i++)
					{
						if(string.Compare(bp.ID, filteredTitles[i]) == 0)
						{
							isTitleFiltered = true;
							break;
						}
					}
					if(isTitleFiltered)
						continue;
				}
				
				
				OtherTitlesTitle otherTitle;
				if(notYetFoundSpotlighted && null != _spotlightTitle && _spotlightTitle.ID == bp.ID && null != _spotlightTitle.Texture)
				{
					otherTitle = _spotlightTitle;
					notYetFoundSpotlighted = false;
					items.Insert(0, otherTitle);
				}
				else
				{
					otherTitle = new OtherTitlesTitle(bp);
					items.Add (otherTitle);
				}
				
			}
			
			
			float xx = 0;
			float yy = 0;
			// Row-major grid under ContentAnchor: with _itemsPerRow 5 and default spacing, the
			// sixth item lands at (0, 2.5, -1) and the seventh at (2.3, 2.5, -1).
			foreach(OtherTitlesTitle ot in items)
			{
				ot.SetParentAndPosition(_contentAnchor.transform, new Vector3(xx * _xSpacing, yy * _ySpacing, -1));
				xx += 1;
				if((int)xx >= _itemsPerRow)
				{
					xx = 0;
					yy += 1;
				}
			}
			
			_hasFilledTheMenu = true;
		}
	}
	
	public void ClickedBack()
	{
		Hide();
	}
	
	
	private void HideOtherObjects()
	{
		if(null != _gameObjectsToDeActivateOnShow && _gameObjectsToDeActivateOnShow.Length > 0)
		{
			foreach(GameObject go in _gameObjectsToDeActivateOnShow)
			{
				if(null != go)
				{
					go.SetActiveRecursively(false);
				}
			}
		}
	}
	
	private void ShowOtherObjects()
	{
		if(null != _gameObjectsToDeActivateOnShow && _gameObjectsToDeActivateOnShow.Length > 0)
		{
			foreach(GameObject go in _gameObjectsToDeActivateOnShow)
			{
				if(null != go)
				{
					go.SetActiveRecursively(true);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Calls to LOG are compiled out unless OTHER_TITLES_MENU_DEBUG is defined.
	/// </summary>
	[System.Diagnostics.Conditional ("OTHER_TITLES_MENU_DEBUG")]
	static void LOG(string msg)
	{
		Debug.Log("OtherTitlesMenu => " + msg);
	}
}





namespace ZenviDor.OtherTitles
{
	/// <summary>
	/// One menu entry: an instance of the OtherTitlesItem resource prefab showing the blueprint's
	/// icon, read from the local file at ImageURL, its trimmed ID as text, and a BrowserOpener
	/// aimed at the current platform's shop URL. A missing prefab part logs an error and ends
	/// construction early, leaving the later parts unset.
	/// </summary>
	public class OtherTitlesTitle
	{
		public GameObject gameObject;
		private OtherTitleBlueprint bluePrint;
		private Texture2D texture;
		private GameObject icon;
		private TextMesh text;
		private Transform iconTransform;
		private BrowserOpener browserOpener;
		
		public OtherTitlesTitle(OtherTitleBlueprint bp, bool inactive = false)
		{
			bluePrint = bp;
			
			gameObject = GameObject.Instantiate(Resources.Load("OtherTitlesItem")) as GameObject;
			if(null == gameObject)
			{
				Debug.LogError("Failed to instantiate resource prefab named \"OtherTitlesItem\" !");
				return;
			}
			
			iconTransform = gameObject.transform.Find("Icon");
			if(null == iconTransform)
			{
				Debug.LogError("Failed find child named \"Icon\" in \"OtherTitlesItem\"-prefab !");
				return;
			}
			icon = iconTransform.gameObject;
			
			string imgPath = bluePrint.ImageURL;
			bool noErr = true;
			
			byte[] rawData = new byte[0];
			
			System.IO.Stream fs = null;
			try
			{
				fs = System.IO.File.Open (imgPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
				rawData = new byte[fs.Length];
				fs.Read (rawData, 0, (int)fs.Length);
			}
			catch(Exception ex)
			{
				noErr = false;
				Debug.LogError(string.Format("Error in OtherTitlesTitle:Ctor, Failed to open image at \"{0}\" ! Message:\n{1}", imgPath, ex.Message));
			}
			finally
			{
				if(null != fs)
					fs.Close();
			}

			if(noErr)
			{
				// LoadImage replaces the 128 by 128 placeholder size with the image's own
				// dimensions.
				texture = new Texture2D(128, 128, TextureFormat.RGBA32, false);
				texture.LoadImage(rawData);
				
				if(null != icon)
				{
					icon.renderer.material.SetTexture("_MainTex", texture);
					icon.SetActiveRecursively(true);
				}
			}
			
			
			Transform textTransform = gameObject.transform.Find("Text");
			if(null == textTransform)
			{
				Debug.LogError("Failed find child named \"Text\" in \"OtherTitlesItem\"-prefab !");
				return;
			}
			text = textTransform.gameObject.GetComponent<TextMesh>();
			if(null == text)
			{
				Debug.LogError("Child named \"Text\" did not contain TextMesh-component !");
				return;
			}
			text.text = bluePrint.ID.Trim();
			
			browserOpener = gameObject.GetComponent<BrowserOpener>();
			if(null == browserOpener)
			{
				Debug.LogError("Prefab has no BrowserOpener-component !");
				return;
			}
			browserOpener.URL = bluePrint.GetShopURLForCurrentPlattform ();
			
			// Spotlight items start inactive; activating ContentAnchor recursively later shows
			// them.
			if(inactive)
			{
				gameObject.SetActiveRecursively(false);
			}
		}

		[HideInInspector]
		public Texture2D Texture
		{
			get { return texture; }
		}
		
		public string ID
		{
			get { return bluePrint.ID; }
		}
		
		/// <summary>
		/// Resets the position before parenting, then applies position as a local offset from the
		/// parent.
		/// </summary>
		public void SetParentAndPosition(Transform parent, Vector3 position)
		{
			if(null == gameObject)
				return;
			
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.position = Vector3.zero;
			gameObject.transform.parent = parent;
			gameObject.transform.localPosition = position;
		}
	}
}
