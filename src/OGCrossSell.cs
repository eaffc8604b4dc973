/*
 * Runs a cross-promotion full-screen ad that advertises other apps listed in a server-supplied XML
 * config. Init loads a persisted per-app record store (the db), reads the cached config file, and
 * merges the two into crossableCsApps, ordered by the priority list that matches this app's key.
 * On init, app resume and remote-config refresh, a coroutine re-downloads the config when it is
 * stale, detects which advertised apps are now installed, and downloads missing ad images. Showing
 * an ad picks the first ready app in priority order, counts an impression and rotates limits; the
 * prefab's tick and cross buttons call back to open the store or dismiss.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public class OGCrossSell : Singleton<OGCrossSell>, IOGCrossSell
{
	private static readonly string CrossSellConfigKey = "cross_sell";// Kindly double check with OGServer setting. Consult IT if any changes broke the CrossSell.

	// Environment switcher
	public const string EnvironmentStaging = "staging";
	public const string EnvironmentLive = "live";

	// Regular text keyword in xml file.
	private static readonly string DefaultPriorityKeyword = "*";

	/// <summary>
	/// Callbacks the host game may assign; each is invoked only when non-null, and OnAppInstalled
	/// receives only the apps newly detected as installed in that check.
	/// </summary>
	public delegate void OnAdPopupDelegate();
	public delegate void OnCrossButtonClickedDelegate();
	public delegate void OnTickButtonClickedDelegate();
	public delegate void OnAppInstalledDelegate(List<CsApp> newInstalledCsApps);

	public OnAdPopupDelegate						onAdPopupDelegate { get; set; }
	public OnCrossButtonClickedDelegate				onCrossButtonClickedDelegate { get; set; }
	public OnTickButtonClickedDelegate				onTickButtonClickedDelegate { get; set; }
	public OnAppInstalledDelegate					onAppInstalledDelegate { get; set; }

	/// <summary>
	/// Static paths are set at the start of Init, before the feature switches are checked, so the
	/// helpers that build file paths always have them once Init has run.
	/// </summary>
	private static string CrossSellFolderPath;
	private static string ConfigFilePath;
	public const string OGCrossSellShowTimingIdentifier = "OGCrossSellShowTimingId";

	/// <summary>
	/// Staging forces a config download on every resume (see OnAppResumeCoroutine), so live is the
	/// default when no environment is supplied.
	/// </summary>
	string					environment = EnvironmentLive;// default to live for security when setup wrongly.
	/// <summary>
	/// Minimum age of the cached config file, in hours, before a resume triggers a new download.
	/// </summary>
	int						downloadConfigOnlyAfterXHours = 4;

	private string	ourSku;
	private string	priorityKey;
	private OGCrossSellConfig config;
	private OGCrossSellDb	db;
	/// <summary>
	/// Built by MergeDbAndConfig in priority order; stays null until a config with a matching
	/// priority list has been merged.
	/// </summary>
	public List<CsApp>		crossableCsApps;
	
	private CsApp		selectedCsApp = null;
	private bool		initCompleted = false;
	/// <summary>
	/// cachedSprite and cachedSpriteHash move together: the hash is the sku joined with the image
	/// hash of the app whose texture is in cachedSprite.
	/// </summary>
	private Sprite		cachedSprite = null;
	private string		cachedSpriteHash = null;
	private string serverApiPath;

	private bool		m_logEnabled = false; public bool LogEnabled { get { return m_logEnabled; } set { m_logEnabled = value; } }

	private GameObject prefab;
	public OGCrossSellPrefabScript prefabController;
	/// <summary>
	/// Filled per call of CheckDeviceInstalledApps and passed to onAppInstalledDelegate.
	/// </summary>
	private List<CsApp> newInstallCsApps = null;

	/// <summary>
	/// Set while OnAppResumeCoroutine runs so that overlapping triggers (resume, refresh, failed
	/// show) do not start a second download pass.
	/// </summary>
	private bool AppResumeCoroutineLock = false;

	/// <summary>
	/// Parameters are kept in fields, and Reset leaves them untouched, so _Init can call Init again
	/// with the same values.
	/// </summary>
	public void Init(string sku, string priorityKey, string serverApiPath, string environment, int downloadConfigOnlyAfterXHours)
	{
		CrossSellFolderPath = Application.persistentDataPath + "/CrossSell";
		ConfigFilePath = CrossSellFolderPath + "/OGCrossSellConfig.xml";

		if (OGKey.EnableAllTech == false || OGKey.EnableOGCrossSell == false) return;

		try
		{
			// Clears the config, db, app list and sprite cache from any earlier Init before the
			// new values are stored.
			Reset();
			ourSku = sku;
			this.priorityKey = priorityKey;
			this.serverApiPath = serverApiPath;
			this.environment = environment;
			this.downloadConfigOnlyAfterXHours = downloadConfigOnlyAfterXHours;
			
			initCompleted = false;

			// The prefab's script provides the ad display and the button callbacks that return to
			// CrossButtonClicked and TickButtonClicked.
			prefab = Singleton<OGEngine>.Instance.InstantiateEnginePrefab("OGCrossSellAdPrefab");
			prefab.SetActive(true);
			prefabController = prefab.gameObject.GetComponentInChildren<OGCrossSellPrefabScript>();

			if (!Directory.Exists(CrossSellFolderPath))
			{
				Directory.CreateDirectory(CrossSellFolderPath);
				OGNativeHelper.Instance.ExcludeFilePathFromICloudBackup(CrossSellFolderPath);
			}
			
			// Order matters: the db must exist before MergeDbAndConfig can attach per-app records
			// to the config entries.
			LoadDb();
			LoadConfig();
			MergeDbAndConfig();
			
			// Marked complete before the coroutine starts, because OnAppResumeCoroutine does
			// nothing until initCompleted is true.
			initCompleted = true;

			if (m_logEnabled) Debug.Log("[OGCrossSell] Init Successful!.\nisPortrait = "+OGKey.isPortrait);

			StartCoroutine(OnAppResumeCoroutine());

			if (OGKey.IsDevMode)
			{
				_TestThisAppCrossSellDetection();
			}

			// Removing before adding keeps a single subscription when Init runs more than once,
			// for example from _ClearData.
			OGRemote.Instance.onRemoteConfigRefreshedDelegate -= OGCrossSell_OnRemoteConfigRefreshed;
			OGRemote.Instance.onRemoteConfigRefreshedDelegate += OGCrossSell_OnRemoteConfigRefreshed;
		}
		catch (Exception e)
		{
			if (m_logEnabled) Debug.LogError("[OGCrossSell] Exception caught: "+e);
		}
	}

	/// <summary>
	/// The timing stamp is written only when an ad was actually shown, so failed attempts do not
	/// restart the waiting interval.
	/// </summary>
	public bool ShowFullAdIfConditionsAndTimingOk()
	{
		if (OGKey.EnableAllTech == false || OGKey.EnableOGCrossSell == false) return false;

		if (ZenneRoUtil.CheckTimeInSecondsReached(OG.Remote.Config.OGCrossSellShowTimingString, OGCrossSellShowTimingIdentifier, false))
		{
			bool isAdShown = false;
			isAdShown = ShowFullAdIfConditionsOk();
			if (isAdShown)
				ZenneRoUtil.SetTimeInSecondsReached(OGCrossSellShowTimingIdentifier);
			
			return isAdShown;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Returns true only when an ad was displayed; when the config, app list or a ready image is
	/// missing it returns false and starts a background refresh so a later call can succeed.
	/// </summary>
	public bool ShowFullAdIfConditionsOk()
	{
		if (OGKey.EnableAllTech == false || OGKey.EnableOGCrossSell == false) return false;

		bool	showAds = true;
		
		try
		{
			if (initCompleted == false)
			{
				if (m_logEnabled) Debug.Log("[OGCrossSell] :: FullAdShow() :: FAILED :: Please call InitializeCrossSell() with your SKU first.");
				return false;
			}

			if (db.isDisableFullAd == true)
			{
				if (m_logEnabled) Debug.Log("[OGCrossSell] :: FullAdShow() :: FAILED :: Aleardy buy remove ad.");
				return false;
			}

			// Picks the first ReadyToServe app in priority order and loads its image into
			// cachedSprite as a side effect.
			selectedCsApp = LoadCachedImageFromDisk();

			string conditionsNotOkReason = string.Empty;
			// Every failing condition adds its reason, so the dev-mode log can list several causes
			// at once.
			if (config == null)	{ conditionsNotOkReason += "Cross Sell Config not loaded, probably not downloaded yet."; showAds = false; }
			if (crossableCsApps == null) { conditionsNotOkReason += "No available ad to display. Priority list is empty for [ "+priorityKey+" ]."; showAds = false; }
			if (selectedCsApp == null) { conditionsNotOkReason += "No available ad to display. Check Priority List in log."; showAds = false; }

			if (showAds == false)
			{
				if (OGKey.IsDevMode && m_logEnabled) Debug.Log("[OGCrossSell] :: FullAdShow() :: Failed to display ads, reasons:\n"+conditionsNotOkReason+"\n[ Priority List ]=\n"+GetAppStatusSummary());

				// Starts a download pass so the missing config or images may be ready on the next
				// attempt; the lock makes this a no-op if a pass is already running.
				StartCoroutine(OnAppResumeCoroutine());
			}
			else
			{
				if (cachedSprite == null) { if (m_logEnabled) Debug.LogError("[OGCrossSell] :: FullAdShow() :: FAILED :: Error = this.cachedSprite is null, probably a bug, check code."); return false; }

// == Increase Impression rotation here. Different from App Cross Promo Friend suggestion because in OG, display Ad only matters, we don't have Recommended Apps page.
				selectedCsApp.appData.impressionCount++;
				// Example: with currentRotationLimit 5, the fifth impression takes the count from
				// 4 to 5 and marks the app LimitReached, so later selections skip it until
				// rotation raises the limit.
				if (selectedCsApp.appData.impressionCount >= selectedCsApp.appData.currentRotationLimit)
				{
					selectedCsApp.appData.status = CsAppStatus.LimitReached;
				}
				// When this impression uses up the last remaining slot across all apps, the check
				// grants every eligible app a new round straight away.
				PerformAdRotationCheck();

// == Ad Display
				prefabController.SetAdImageSprite(cachedSprite);
				prefabController.ShowAd();

// == Send Callback to Parent Object
				if (onAdPopupDelegate != null)
				{
					if (m_logEnabled) Debug.Log("<<<<< [CALLBACK OGCrossSell] OnCrossSellAdPopup() :: This is the CallBack when ad is open.");
					onAdPopupDelegate();
				}

// == Track on go stats
				OG.GoogleAnalytics.BasicEvent("OGCrossSell", "Popup", selectedCsApp.appData.sku, OG.Stats.AppTimeInSeconds);

// == DEBUG
				if (m_logEnabled) Debug.Log("[OGCrossSell] :: FullAdShow() :: Ad Available. Displaying App [ "+selectedCsApp.appConfig.sku+" ]");
			}
		}
		catch (Exception e)
		{
			if (m_logEnabled) Debug.LogError("[OGCrossSell] Exception caught: "+e);
		}


		return showAds;
	}

	/// <summary>
	/// Saved to disk at once, so after this call every later ShowFullAdIfConditionsOk returns
	/// false, including across restarts.
	/// </summary>
	public void DisableFullAd()
	{
		if (OGKey.EnableAllTech == false || OGKey.EnableOGCrossSell == false) return;

		db.isDisableFullAd = true;
		OG.Datastore.SaveModelToDisk<OGCrossSellDb>();
	}

// OGCrossSellPrefab Callback
	public void CrossButtonClicked()
	{
		if (OGKey.EnableAllTech == false || OGKey.EnableOGCrossSell == false) return;
		
		try
		{
			if (onCrossButtonClickedDelegate != null)
			{
				if (m_logEnabled) Debug.Log("<<<<< [CALLBACK OGCrossSell] OnCrossSellCrossButtonClicked() :: This is the CallBack when user clicked the cross button.");
				onCrossButtonClickedDelegate();
			}

			OG.GoogleAnalytics.BasicEventSplitNTimes("OGCrossSell", "Popup", "No", OG.Stats.AppTimeInSeconds);
			// Logged with the sku of the ad that was on screen, before the selection is cleared.
			OG.GoogleAnalytics.BasicEvent("OGCrossSell", "No", selectedCsApp.appData.sku, OG.Stats.AppTimeInSeconds);

			// Clearing the selection makes a later TickButtonClicked do nothing until another ad
			// is shown.
			selectedCsApp=null;
		}
		catch (Exception e)
		{
			if (m_logEnabled) Debug.LogError("[OGCrossSell] Exception caught: "+e);
		}
	}

// OGCrossSellPrefab Callback
	public void TickButtonClicked()
	{
		if (OGKey.EnableAllTech == false || OGKey.EnableOGCrossSell == false) return;
		
		try
		{
			if (selectedCsApp != null)
			{
				// Counts a click on the ad for the selected app before the store is opened.
				selectedCsApp.appData.clickCount++;

				OGNativeHelper.Instance.OpenDeviceAppStore(selectedCsApp.appConfig.itunesAppId, selectedCsApp.appConfig.androidPackage); // This will launch itunes or playstore accordingly

				if (onTickButtonClickedDelegate != null)
				{
					if (m_logEnabled) Debug.Log("<<<<< [CALLBACK OGCrossSell] OnCrossSellTickButtonClicked() :: This is the CallBack when ad is clicked.\n");
					onTickButtonClickedDelegate();
				}

				OG.GoogleAnalytics.BasicEventSplitNTimes("OGCrossSell", "Popup", "Yes", OG.Stats.AppTimeInSeconds);
				OG.GoogleAnalytics.BasicEvent("OGCrossSell", "Yes", selectedCsApp.appData.sku, OG.Stats.AppTimeInSeconds);

				// Recorded so that a later install of this sku, found in CheckDeviceInstalledApps,
				// sends its one-time install event.
				SaveIsClickedYes(selectedCsApp.appData.sku);
			}
		}
		catch (Exception e)
		{
			if (m_logEnabled) Debug.LogError("[OGCrossSell] Exception caught: "+e);
		}
	}

	/// <summary>
	/// The stored list is a comma-separated string; matching is exact and case-sensitive, unlike
	/// the case-insensitive sku lookups used elsewhere.
	/// </summary>
	private bool IsClickedYes(string sku)
	{
		string[] skus = db.clickedYesStrings.Split(',');
		foreach(string skuInMem in skus)
		{
			if (skuInMem == sku)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Appends without duplicates: saving "a" and then "b" stores "a,b", and saving "a" again
	/// leaves it unchanged.
	/// </summary>
	private void SaveIsClickedYes(string sku)
	{
		if (IsClickedYes(sku)) return;

		if (string.IsNullOrEmpty(db.clickedYesStrings))
			db.clickedYesStrings = sku;
		else
			db.clickedYesStrings = string.Format("{0},{1}", db.clickedYesStrings, sku);
		
		OG.Datastore.SaveModelToDisk<OGCrossSellDb>();
	}

	

	/// <summary>
	/// Only a remote config with a new version starts a download pass; unchanged refreshes are
	/// ignored.
	/// </summary>
	private void OGCrossSell_OnRemoteConfigRefreshed (bool isNewVersion) 
	{
		if (OGKey.EnableAllTech == false) return;

		if (isNewVersion)
		{
			StartCoroutine(OnAppResumeCoroutine());
		}
	}

// = LOAD/SAVE DATA =================================================================================

	private void LoadDb()
	{
		db = OG.Datastore.GetModel<OGCrossSellDb>();

// = Perform Migration if needed
		while (db.dbCrossSellDsVersion < db.AppCrossSellDsVersion)
		{
			switch(db.dbCrossSellDsVersion)
			{
				case 0:
					break;
				case 1:
					break;
				// Moves the clicked-yes list from PlayerPrefs into the db; an absent key yields an
				// empty list.
				case 2: // Migrate PlayerPrefs to OGCrossSellDb which is saved to disk.
					db.clickedYesStrings = PlayerPrefs.GetString ("OGCrossSell_isClickedYes", string.Empty);
					break;
				
				// Any version without its own case is set to the target, which ends the loop after
				// the increment.
				default:
					db.dbCrossSellDsVersion = db.AppCrossSellDsVersion;
					break;
			}
			db.dbCrossSellDsVersion++;
			OG.Datastore.SaveModelToDisk<OGCrossSellDb>();
		}
	}

	/// <summary>
	/// Leaves config null when the file is missing or unreadable; the next download pass fills it
	/// in.
	/// </summary>
	private void LoadConfig()
	{
		string configString = null;

		if (File.Exists(ConfigFilePath))
		{
			try
			{
				configString = File.ReadAllText(ConfigFilePath);
				config = DeserializeXmlToConfig(configString);
			}
			catch(Exception exc)
			{
				Debug.LogError("[OGCrossSell] LoadConfig() :: Unable to serialize model [ "+ConfigFilePath+" ], error="+exc.Message);
			}
		}

		if (config != null)
		{
			if (m_logEnabled) Debug.LogFormat("[OGCrossSell] Config, Version: [ {0}-v{1} ] read from disk successfully!\n\n", config.configSource, config.configVersion);
		}
		else
		{
			if (m_logEnabled) Debug.Log("[OGCrossSell] LoadConfig :: Config file not downloaded yet. Waiting for downloading to complete before re-loading.");
		}
	}

	/// <summary>
	/// Does nothing unless both config and db are loaded, so it is safe to call after a failed
	/// download.
	/// </summary>
	void MergeDbAndConfig()
	{
		if (config != null && db != null)
		{
			crossableCsApps = null;
			// Returns null when the config has neither this app's key nor the wildcard entry,
			// which leaves crossableCsApps null.
			List<string> skuPriorityList = DetermineSkuPriorityFromConfig();

			if (skuPriorityList != null)
			{
			// == Populate AppData
				crossableCsApps = new List<CsApp>();
				foreach(string sku in skuPriorityList)
				{
					if (sku == ourSku) continue;// skip appData population for itself. Not needed.
					
					CsAppConfig csAppConfig = GetAppConfigFromConfig(sku);

					if (csAppConfig == null) // We need to get info of the app itself. If failed then we need to highlight this, probably the config is screwed up.
					{
						if (m_logEnabled) Debug.LogWarning("[OGCrossSell] There's a sku [ "+sku+" ] in our priority list but without an AppConfig defined in xml, let's skip this sku.");
						continue;
					}

					// Db records survive config changes, so impression and click counts carry over
					// for skus that stay in the priority list.
					CsAppData csAppData = GetAppDataFromDb(sku);

					if (csAppData == null)
					{
						csAppData = new CsAppData();
						csAppData.sku = sku;
						csAppData.currentRotationLimit = csAppConfig.rotationLimit;
						db.appData.Add(csAppData);
					}
					else
					{
						// The per-app limit is only ever raised here, never lowered, so
						// impressions already counted against a higher limit stay valid.
						if (csAppData.currentRotationLimit < csAppConfig.rotationLimit)
						{
							csAppData.currentRotationLimit = csAppConfig.rotationLimit; // Configurable .. when server tell us there's a change.
						}
					}

					CsApp csApp = new CsApp(csAppData, csAppConfig);
					crossableCsApps.Add(csApp);
				}
				// Run after the list is rebuilt, so a fresh config with no remaining slots starts
				// a new round immediately.
				PerformAdRotationCheck();
				OG.Datastore.SaveModelToDisk<OGCrossSellDb>();
			}
			
			if (crossableCsApps != null && crossableCsApps.Count > 0)
			{
				if (m_logEnabled) Debug.Log("[OGCrossSell] Config Loaded. \n[ "+crossableCsApps.Count+" ] crossable apps available!\n\n");
			}
			else
			{
				if (m_logEnabled) Debug.Log("[OGCrossSell] Config Loaded. \nNo available apps for crossing under [ "+ourSku+" ].\n");
			}
		}
	}

	/// <summary>
	/// Apps already marked Installed are not checked again, so each install is reported once.
	/// </summary>
	void CheckDeviceInstalledApps()
	{
		try
		{
			newInstallCsApps = null;

			if (crossableCsApps != null)
			{
				foreach(CsApp csApp in crossableCsApps)
				{
					if (csApp.appData.status != CsAppStatus.Installed)
					{
						// An app counts as installed if either its regular deep-link scheme or its
						// index scheme is detected.
						if (IsAppInstalled(csApp.appConfig.deepLinkScheme, csApp.appConfig.androidPackage)
							|| IsAppInstalledIndex(csApp.appConfig.deepLinkSchemeIOS9Index, csApp.appConfig.androidPackage))
						{
							csApp.appData.status = CsAppStatus.Installed;

							// The cached image of an installed app is deleted and its hash
							// cleared, since installed apps are never shown again.
							if (csApp.appData.fullAdFilename != null && File.Exists(Path.Combine(CrossSellFolderPath, csApp.appData.fullAdFilename))) // delete local images which is not used anymore. Save disk space.
								File.Delete(Path.Combine(CrossSellFolderPath, csApp.appData.fullAdFilename));

							csApp.appData.fullAdFilename = null;
							csApp.appData.fullAdHash = null;

							if (newInstallCsApps == null) newInstallCsApps = new List<CsApp>();
							newInstallCsApps.Add(csApp);
						}
					}
				}
				PerformAdRotationCheck();
			}

			if (newInstallCsApps != null && newInstallCsApps.Count > 0)
			{
				if (onAppInstalledDelegate != null)
				{
					if (m_logEnabled) Debug.Log("<<<<< [CALLBACK OGCrossSell] OnCrossSellAppInstalled() :: Number of Apps Installed = "+newInstallCsApps.Count);
					onAppInstalledDelegate(newInstallCsApps);
				}

				foreach(CsApp csApp in newInstallCsApps)
				{
					if (OG.CrossSell.LogEnabled) Debug.LogFormat("CrossSell App installed: [ {0} ({1}) ]\n", csApp.appConfig.appTitle, csApp.appConfig.sku);
					// The install event fires only for skus the user previously accepted, and only
					// once per sku.
					if (IsClickedYes(csApp.appConfig.sku))
					{
						OG.GoogleAnalytics.BasicEventOnlyOnce("OGCrossSell.InstalledApp."+csApp.appConfig.sku, "OGCrossSell", "InstalledApp", csApp.appConfig.sku, OG.Stats.AppTimeInSeconds);
					}
				}
			}
		}
		catch (Exception e)
		{
			if (m_logEnabled) Debug.LogError("[OGCrossSell] Exception caught: "+e);
		}
	}


	/// <summary>
	/// Returns the first ReadyToServe app in priority order whose image is in cachedSprite or can
	/// be loaded; returns null if none qualifies.
	/// </summary>
	CsApp LoadCachedImageFromDisk()
	{
		try
		{
			if (crossableCsApps != null)
			{
				foreach (CsApp csApp in crossableCsApps)
				{
					if (csApp.appData.status == CsAppStatus.ReadyToServe)
					{
						// A cache hit on sku plus hash avoids decoding the same file again; a new
						// image hash for the same sku forces a reload.
						if (cachedSpriteHash != null && cachedSpriteHash.Equals(csApp.appData.sku + csApp.appData.fullAdHash) && cachedSprite != null)
						{
							if (m_logEnabled) Debug.Log("[OGCrossSell] LoadAdImageFromDisk :: Image [ "+ csApp.appData.fullAdFilename  +" ] texture loaded previously. Returning previous texture.");
							return csApp;
						}

						string imgPath = null;

						if (csApp.appData.fullAdFilename != null)
							imgPath = Path.Combine(CrossSellFolderPath, csApp.appData.fullAdFilename);
						

						// A ready app with no file on disk is demoted to PreparingAd so the next
						// download pass fetches its image again, and the loop moves on to the next
						// app.
						if (imgPath == null || File.Exists(imgPath) == false)
						{
							if (m_logEnabled) Debug.LogWarningFormat("[OGCrossSell] PrepareFullAd :: [ {0} ] App Status = readyToServe but cannot find file in [ {1} ]. Resetting status to PreparingAd.", csApp.appData.sku, imgPath);
							csApp.appData.status = CsAppStatus.PreparingAd;
							csApp.appData.fullAdHash = null;
							csApp.appData.fullAdFilename = null;
						}
						else
						{
							try
							{
								byte[] ImageDataBytes = File.ReadAllBytes(imgPath);
								// The 2x2 size is only a starting value; LoadImage resizes the
								// texture to the decoded image.
								Texture2D fullAdTexture = new Texture2D(2, 2, TextureFormat.RGB24, false);
								fullAdTexture.LoadImage(ImageDataBytes);
								cachedSprite = Sprite.Create(fullAdTexture, new Rect(0, 0, fullAdTexture.width, fullAdTexture.height), new Vector2(0.5f, 0.5f));
								cachedSpriteHash = csApp.appData.sku + csApp.appData.fullAdHash;
								
								if (m_logEnabled) Debug.Log("[OGCrossSell] ProcessCsAppForFullPageAd :: Image [ "+ csApp.appData.fullAdFilename  +" ] texture loaded successfully!");
								return csApp;
							}
							catch (Exception e)
							{
								// A failed decode leaves the app ReadyToServe and moves on to the
								// next app in priority order.
								if (m_logEnabled) Debug.LogError("[OGCrossSell] Error during loading of texture [ "+ csApp.appData.fullAdFilename  +" ] : "+ e);
							}
						}
					}
				}
			}
		}
		catch (Exception e)
		{
			if (m_logEnabled) Debug.LogError("[OGCrossSell] Exception caught: "+e);
		}
		return null;
	}

	/// <summary>
	/// Downloads the config only when the cached file is older than the configured hours or the
	/// environment is staging; otherwise it only checks installs and fetches images.
	/// </summary>
	IEnumerator OnAppResumeCoroutine()
	{
		if (initCompleted && AppResumeCoroutineLock == false)
		{
			AppResumeCoroutineLock = true;

			if (IsConfigTooOld() || environment == EnvironmentStaging)
			{
				yield return StartCoroutine(DownloadConfig_MergeConfigAndDb_CheckInstall_DownloadImages());
			}
			else
			{
				yield return StartCoroutine(CheckInstall_DownloadImages());
			}

			// Released only after the nested coroutine finishes, so a second trigger while a
			// download is in flight returns without doing anything.
			AppResumeCoroutineLock = false;
		}
		
		yield return null;
	}

	/// <summary>
	/// Debug menu action; it also changes the environment used by later resume checks.
	/// </summary>
	void _DownloadLiveConfig()
	{
		environment = EnvironmentLive;
		StartCoroutine(_DownloadConfigCoroutine());
	}

	/// <summary>
	/// Switching to staging makes every later resume download the config until the environment is
	/// changed again.
	/// </summary>
	void _DownloadStagingConfig()
	{
		environment = EnvironmentStaging;
		StartCoroutine(_DownloadConfigCoroutine());
	}

	IEnumerator _DownloadConfigCoroutine()
	{
		yield return StartCoroutine(DownloadConfig_MergeConfigAndDb_CheckInstall_DownloadImages());
		OG.Backdoor.SetStatus("Cross Sell Config Downloaded");
	}

	/// <summary>
	/// Merge must follow the download so the new priorities are used, and install detection must
	/// run before image downloads so newly installed apps are not fetched.
	/// </summary>
	IEnumerator DownloadConfig_MergeConfigAndDb_CheckInstall_DownloadImages()
	{
		yield return StartCoroutine(DownloadAndLoadConfig());
		MergeDbAndConfig();
		CheckDeviceInstalledApps();
		yield return StartCoroutine(DownloadAdImagesIfNeeded());
		yield return null;
	}

	/// <summary>
	/// On any failure the previous config stays in memory and on disk.
	/// </summary>
	IEnumerator DownloadAndLoadConfig()
	{
		if (m_logEnabled) Debug.Log("[OGCrossSell] :: DownloadAndLoadConfig () :: Downloading Config ... [ START ]");

		if (serverApiPath == null)
		{
			if (m_logEnabled) Debug.LogError("[OGCrossSell] :: DownloadAndLoadConfig () :: Downloading Config ... FAILED. ServerHost is null.");
			yield break;
		}

		string url = serverApiPath + "/config";
		WWWForm form = new WWWForm();
		// Posts the config key and environment as form fields; the API key is sent as an extra
		// header next to the form's own headers.
		form.AddField("key", CrossSellConfigKey);
		form.AddField("environment", environment);

		Dictionary<string, string> headers = new Dictionary<string, string>(form.headers);
		headers.Add("api_key", OGKey.OGServerApiKey);

		if (m_logEnabled) Debug.Log("[OGCrossSell] Downloading config.\nURL=[ "+url+" ]\n\n");

		using (WWW www = new WWW(url, form.data, headers))
		{
			yield return www;
			
			if (!string.IsNullOrEmpty(www.error))
			{
				if (m_logEnabled) Debug.LogWarning("[OGCrossSell] :: DownloadAndLoadConfig - www.error = "+www.error);
				yield break;
			}

			// The config is replaced and written to disk only after the response deserializes, so
			// a malformed reply leaves the cached file unchanged.
			OGCrossSellConfig tempConfig = DeserializeXmlToConfig(www.text);
			if (tempConfig == null)
			{
				if (m_logEnabled) Debug.LogWarning("[OGCrossSell] :: DownloadAndLoadConfig() - Unable to deserialize cross sell config: \n\n"+www.text);
				yield break;
			}

			config = tempConfig;
			string configString = www.text;
			File.WriteAllText(ConfigFilePath, configString);
		}

		if (config != null && m_logEnabled && m_logEnabled) Debug.Log("[OGCrossSell] :: Download Config from OGServer successful.\n");
	
		yield return null;
	}

	IEnumerator CheckInstall_DownloadImages()
	{
		CheckDeviceInstalledApps();
		yield return StartCoroutine(DownloadAdImagesIfNeeded());
		yield return null;
	}

	/// <summary>
	/// Downloads one image at a time for each listed app whose stored hash differs from the
	/// config's hash for the current orientation.
	/// </summary>
	IEnumerator DownloadAdImagesIfNeeded()
	{
		if (crossableCsApps == null || crossableCsApps.Count == 0)
		{
			if (m_logEnabled) Debug.Log("[OGCrossSell] No priority found in config or Config is not downloaded yet.\nSkip Download Image routine.");
			yield break;
		}

		if (!Directory.Exists(CrossSellFolderPath))
		{
			Directory.CreateDirectory(CrossSellFolderPath);
		}

		int downloadCount = 0;
		foreach(CsApp app in crossableCsApps)
		{
			// Orientation picks the URL and hash pair, so switching orientation changes the
			// expected hash and triggers new downloads.
			string imageUrl = OGKey.isPortrait ? app.appConfig.fullAdPortraitUrl : app.appConfig.fullAdLandscapeUrl;
			string imageHash = OGKey.isPortrait ? app.appConfig.fullAdPortraitHash : app.appConfig.fullAdLandscapeHash;

			if (imageUrl == null || imageUrl.Length == 0)
			{
				if (m_logEnabled) Debug.LogWarningFormat("[OGCrossSell] :: DownloadAdImagesIfNeeded() - imageUrl of [ {0} ] is empty in config.\nVerify OGServer cross sell config.", app.appConfig.sku);
				continue;
			}
			if (imageHash == null || imageHash.Length == 0)
			{
				if (m_logEnabled) Debug.LogWarningFormat("[OGCrossSell] :: DownloadAdImagesIfNeeded() - imageHash of [ {0} ] is empty in config.\nVerify OGServer cross sell config.", app.appConfig.sku);
				continue;
			}

			// A matching stored hash means the image is current; a null stored hash, as after a
			// reset or demotion, always downloads.
			if (app.appData.fullAdHash == null || !app.appData.fullAdHash.Equals(imageHash))
			{
				if (app.appData.status != CsAppStatus.Installed)
				{
					if (m_logEnabled) Debug.Log("[OGCrossSell] :: DownloadAdImagesIfNeeded () :: Downloading [ "+imageUrl+" ]...");
						
					using (WWW www = new WWW(imageUrl))
					{
						yield return www;
			
						try
						{
							if (!string.IsNullOrEmpty(www.error))
							{
								if (m_logEnabled) Debug.LogWarning("[OGCrossSell] :: DownloadAdImagesIfNeeded() - www.error = "+www.error);
								// A failed request skips to the next app, leaving this app's
								// status and hash unchanged so a later pass retries.
								continue;
							}

							// The file is named after the last segment of the URL, so two apps
							// whose URLs end in the same file name write the same file.
							string imageFilename = Path.GetFileName(imageUrl);
							string fullPath = Path.Combine(CrossSellFolderPath, imageFilename);
		
							File.WriteAllBytes(fullPath, www.bytes);

							app.appData.fullAdHash = imageHash;
							app.appData.fullAdFilename = imageFilename;
							// The app becomes ReadyToServe only after its bytes are written to
							// disk.
							app.appData.status = CsAppStatus.ReadyToServe;

							downloadCount++;
							if (m_logEnabled) Debug.Log("[OGCrossSell] Image [ "+imageUrl+" ] downloaded successfully. File size = "+Mathf.RoundToInt(www.bytesDownloaded/1024f)+" kb");
						}
						catch (Exception e)
						{
							if (m_logEnabled) Debug.LogError("[OGCrossSell] Exception caught: "+e);
						}
					}
				}
			}
		}

		if (m_logEnabled) Debug.Log("[OGCrossSell] :: Download Images rountine completed! Downloaded [ "+downloadCount+" ] images.\n");
		yield return null;
	}

// = Helper Methods ==========================================================================


	void Reset()
	{
		config = null;
		db = null;
		crossableCsApps = null;
		selectedCsApp = null;
		cachedSprite = null;
		cachedSpriteHash = null;
		initCompleted = false;
	}

// = Experiment ==============================================================================

	void _TestThisAppCrossSellDetection()
	{
		if (Application.isEditor) return;

		bool nativeWrapperResult1 = OGNativeHelper.Instance.DetectApp(OGKey.DeepLinkScheme, OGKey.AndroidPackageName);
		if (nativeWrapperResult1)
		{
			if (LogEnabled) Debug.Log("========= > PackageName Found [ "+OGKey.AndroidPackageName+" ].\n");
			OG.Backdoor.SetStatus("Android PackageName FOUND: "+OGKey.AndroidPackageName);
		}
		else
		{
			Debug.LogError("========= > Deeplink Install Test :: Deeplink setup [ "+OGKey.DeepLinkScheme+" ] FAILED. Please verify settings.");
			OG.Backdoor.SetStatus("Deeplink FAILED. Scheme "+OGKey.DeepLinkScheme+" not found in app.");
		}
	}

	/// <summary>
	/// Same check as above, using this app's index scheme instead of the regular deep-link scheme.
	/// </summary>
	void _TestThisAppCrossSellDetectionIndex()
	{
		if (Application.isEditor) return;

		bool nativeWrapperResult1 = OGNativeHelper.Instance.DetectApp(OGKey.DeepLinkSchemeIOS9Index, OGKey.AndroidPackageName);
		if (nativeWrapperResult1)
		{
			if (LogEnabled) Debug.Log("========= > PackageName Found [ "+OGKey.AndroidPackageName+" ].\n");
			OG.Backdoor.SetStatus("Android PackageName FOUND: "+OGKey.AndroidPackageName);
		}
		else
		{
			Debug.LogError("========= > Deeplink Install Test :: Deeplink setup [ "+OGKey.DeepLinkSchemeIOS9Index+" ] FAILED. Please verify settings.");
			OG.Backdoor.SetStatus("Deeplink FAILED. Scheme "+OGKey.DeepLinkSchemeIOS9Index+" not found in app.");
		}
	}

	void _OpenThisAppDeepLink()
	{
		Application.OpenURL("http://www.deeplinktest.example/testdeeplink.html?deeplink="+OGKey.DeepLinkScheme);
	}

// = Debugging and Backdoor ==========================================================================

	string GetAppStatusSummary()
	{
		if (config == null) return string.Format("[OGCrossSell] 0 available app, config not found!");
		List<string> skuPriority = DetermineSkuPriorityFromConfig();
		if (skuPriority == null) return string.Format("[OGCrossSell] 0 available app, Priority not found or not available for this sku {0}!", ourSku);

		int totalAppCount = 0;
		int readyAppCount = 0;
		string summary = string.Empty;
		foreach (string sku in skuPriority)
		{
			if (sku == ourSku) continue; // skip itself. Crosssell itself has no meaning though.

			CsAppData csAppData = GetAppDataFromDb(sku);
			CsAppConfig csAppConfig = GetAppConfigFromConfig(sku);
			if (csAppData != null && csAppConfig != null)
			{
				summary += string.Format("[{0}]: {1} \t[{2}, impression={3}/{4}]", ++totalAppCount, sku, csAppData.status, csAppData.impressionCount, csAppData.currentRotationLimit);
				if (csAppData.status == CsAppStatus.ReadyToServe) readyAppCount++;

				if (selectedCsApp != null && csAppData.sku == selectedCsApp.appConfig.sku) summary += " <- CURRENTLY SHOWING THIS AD";
				summary += "\n";
			}
		}

		summary = string.Format("[OGCrossSell] Ads Summary: {0} of {1} available apps. Priority:\n{2}\n\n", readyAppCount, totalAppCount, summary);
		return summary;
	}
	
// = Utilities ===============================================================================

	OGCrossSellConfig DeserializeXmlToConfig(string xmlStr)
	{
		OGCrossSellConfig config = null;

		if (xmlStr != null)
		{
			try
			{
				XmlSerializer xs = new XmlSerializer(typeof(OGCrossSellConfig));
				XmlReader xmlReader = XmlReader.Create(new StringReader(xmlStr));
				config = (OGCrossSellConfig)xs.Deserialize(xmlReader);
			}
			catch(Exception exc)
			{
				Debug.LogError("[OGCrossSell] :: DeserializeXmlToObject() - exception: "+exc.StackTrace+"\n\nFailed to serialize this xml:\n"+xmlStr);
			}
		}

		return config;
	}

	/// <summary>
	/// A missing file counts as the minimum date, so it is always too old; with 4 hours, a file
	/// written 2 hours ago is still fresh.
	/// </summary>
	bool IsConfigTooOld()
	{
		DateTime localConfigTime = DateTime.MinValue;
		if (File.Exists(ConfigFilePath))
		{
			localConfigTime = File.GetLastWriteTime(ConfigFilePath);
		}

		if (DateTime.Now >= localConfigTime.AddHours(downloadConfigOnlyAfterXHours))
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Sku matching is case-insensitive, so "ABC" finds the record stored as "abc".
	/// </summary>
	CsAppData GetAppDataFromDb(string sku)
	{
		if (db == null || db.appData == null) return null;

		foreach(CsAppData appData in db.appData)
		{
			if (string.Equals(sku, appData.sku, StringComparison.OrdinalIgnoreCase))
			{
				return appData;
			}
		}
		return null;
	}

	CsAppConfig GetAppConfigFromConfig(string sku)
	{
		if (config == null || config.appConfigs == null) return null;

		foreach(CsAppConfig appConfig in config.appConfigs)
		{
			if (string.Equals(sku, appConfig.sku, StringComparison.OrdinalIgnoreCase))
			{
				return appConfig;
			}
		}
		return null;
	}

	/// <summary>
	/// Entries look like "key:sku1,sku2"; spaces are removed first, so "key : a, b" becomes
	/// "key:a,b". Entries with more or fewer than one colon are ignored. This app's key wins over
	/// the "*" entry; if both repeat, the last of each is used.
	/// </summary>
	List<string> DetermineSkuPriorityFromConfig()
	{
		List<string> priorities = null;

		try
		{
// == Get array of priority from Config
			if (config == null || config.crossPriorities == null) return null;

// == Get Priority List for this App. [key]:[sku1,sku2,sku3,sku4]
			string defaultSkuList = null;
			string appSkuList = null;
			foreach(string cp in config.crossPriorities)
			{
				string cpNoSpace = cp.Replace(" ", string.Empty);
				string[] cpPair = cpNoSpace.Split(new char[]{':'});

				if (cpPair != null && cpPair.Length == 2)
				{
					string key = cpPair[0].Trim();
					string val = cpPair[1].Trim();

					if (string.Equals(key, DefaultPriorityKeyword, StringComparison.OrdinalIgnoreCase))
					{
						defaultSkuList = val;
					}
					else if (string.Equals(key, priorityKey, StringComparison.OrdinalIgnoreCase))
					{
						appSkuList = val;
					}
				}
			}

			string rawPriority = defaultSkuList;
			if (appSkuList != null) rawPriority = appSkuList;

			if (rawPriority == null)
			{
				if (m_logEnabled) Debug.LogError("[OGCrossSell] :: GetPriorityList() :: ERROR - Config file doesn't contain any priority list including wildcard *. Kindly check config file.");
				return null;
			}

			priorities = new List<string>();
			
			// Splits the chosen list on commas, keeping every entry in its order; empty entries
			// stay in the list and later fail the config lookup.
			string[] skus = rawPriority.Split(new char[]{','});
			foreach(string skuRaw in skus)
			{
				priorities.Add(skuRaw.Trim());
			}
		}
		catch (Exception e)
		{
			if (m_logEnabled) Debug.LogError("[OGCrossSell] Exception caught: "+e);
		}

		return priorities;
	}

	public bool IsAppInstalled(string iOSDeepLink, string androidPackage)
	{
		return OGNativeHelper.Instance.DetectApp(iOSDeepLink, androidPackage);
	}

	public bool IsAppInstalledIndex(string iOSDeepLinkDetect, string androidPackage)
	{
		return OGNativeHelper.Instance.DetectApp(iOSDeepLinkDetect, androidPackage);
	}

	

	/// <summary>
	/// Example: two available apps with rotationLimit 5, both at 5 of 5 impressions, leave 0 slots,
	/// so both limits rise to 10 and LimitReached apps return to ReadyToServe.
	/// </summary>
	private void PerformAdRotationCheck()
	{
		try
		{
			if (crossableCsApps != null)
			{
// = Check if inventory full
				int remainingInventory = 0;
				foreach (CsApp csApp in crossableCsApps)
				{
					if (csApp.appData.status != CsAppStatus.Installed)
					{
						// Installed apps are left out, so they never hold back a new round.
						int appRemainingInventory = (csApp.appData.currentRotationLimit - csApp.appData.impressionCount); // returns surplus left under this rotation
						if (appRemainingInventory < 0) appRemainingInventory = 0;  // There was a surplus, but false because of previous impressionCount > currentRotationCount.
						remainingInventory += appRemainingInventory;
					}
				}
	
// = If inventory is full, time to give everyone a turn
				if (remainingInventory <= 0)
				{
					foreach(CsApp csApp in crossableCsApps)
					{
						// Apps still PreparingAd and Installed apps keep their limits; only apps
						// that can show or have shown get a new round.
						if (csApp.appData.status == CsAppStatus.NotAvailable || csApp.appData.status == CsAppStatus.ReadyToServe || csApp.appData.status == CsAppStatus.LimitReached) // No Installed App Rotation, rotating only for apps that are prepared.
						{
							csApp.appData.currentRotationLimit += csApp.appConfig.rotationLimit;

							if (csApp.appData.status == CsAppStatus.LimitReached) csApp.appData.status = CsAppStatus.ReadyToServe;
						}
					}
				}
			// else, do nothing, carry on as normal.
			}
		}
		catch (Exception e)
		{
			if (m_logEnabled) Debug.LogError("[OGCrossSell] Exception caught: "+e);
		}
	}

	/// <summary>
	/// Re-runs Init with the stored parameters; used by the debug menu after clearing data.
	/// </summary>
	void _Init()
	{
		Init(ourSku, priorityKey, serverApiPath, environment, downloadConfigOnlyAfterXHours);
	}

	void _ShowFullAd()
	{
		ShowFullAdIfConditionsOk();
		OG.Backdoor.SetStatus("[OGCrossSell] Ad Popped up");
	}

	void _ShowFullAdIfConditionsAndTimingOk()
	{
		ShowFullAdIfConditionsAndTimingOk();
	}

	/// <summary>
	/// Prints a config entry template for this app built from its own keys, with fixed example
	/// limits, for pasting into the server config.
	/// </summary>
	void _PrintMyCsConfig()
	{
		Debug.LogFormat(@"[OGCrossSell] Copy and Paste the following to OGServer Cross Sell Config
===================================================

  <csAppConfig>
    <sku>"+OGKey.Sku+@"</sku>
    <appTitle>"+OGKey.AppStoreTitle+@"</appTitle>
    <shortAppTitle>"+OGKey.AppShortNameOnDevice+@"</shortAppTitle>
    <itunesAppId>"+OGKey.IOSAppId+@"</itunesAppId>
    <androidPackage>"+OGKey.AndroidPackageName+@"</androidPackage>
    <deepLinkScheme>"+OGKey.DeepLinkScheme+@"</deepLinkScheme>
    <deepLinkSchemeIOS9Index>"+OGKey.DeepLinkSchemeIOS9Index+@"</deepLinkSchemeIOS9Index>
    <impressionLimit>10000</impressionLimit>
    <rotationLimit>5</rotationLimit>
    <fullAdPortraitUrl></fullAdPortraitUrl>
    <fullAdPortraitHash></fullAdPortraitHash>
  </csAppConfig>

");
	}

	private void _PrintPriority()
	{
		Debug.LogFormat("[ OGCrossSell Priority List ]\n{0}\n", GetAppStatusSummary());
	}

	private void _PrintPriorityConfig()
	{
		Debug.LogFormat("[ OGCrossSell Priority Config ]\n{0}\n", ZenneRoUtil.ConvertObjectToXmlString(crossableCsApps, "List of Crossable Apps (Prioritized)", false));
	}

	private void _PrintCrossSellConfig()
	{
		Debug.LogFormat("[ OGCrossSell ] Current Config: serverApiPath={0}\n============={1}\n", serverApiPath, ZenneRoUtil.ConvertObjectToXmlString(config, "CrossSell Config", false));
	}

	/// <summary>
	/// Deletes the image folder and the stored db, then re-initializes, which recreates the folder
	/// and starts a fresh download pass.
	/// </summary>
	void _ClearData()
	{
		if (Directory.Exists(CrossSellFolderPath))
		{
			Directory.Delete(CrossSellFolderPath, true);
		}

		OG.Datastore.__DeleteModelFromDisk<OGCrossSellDb>();
		Reset();
		OG.Backdoor.SetStatus("[OGCrossSell] Data Reset.");
		_Init();
	}

	/// <summary>
	/// Registers debug menu buttons; nothing is added when the feature is switched off.
	/// </summary>
	public void _RegisterBackdoor()
	{
		if (OGKey.EnableAllTech == false || OGKey.EnableOGCrossSell == false) return;

		OG.Backdoor.AddTitle("[ OGCrossSell ]");

		OG.Backdoor.AddButton("Enable/Disable Logs", delegate
		{
			OG.CrossSell.LogEnabled = !OG.CrossSell.LogEnabled;
			OG.Backdoor.SetStatus("CrossSell Log Enabled = "+OG.CrossSell.LogEnabled);
		});
		OG.Backdoor.AddButton("Show CrossSell Ad", _ShowFullAd);
		OG.Backdoor.AddButton("Show CrossSell Ad (Timed)", _ShowFullAdIfConditionsAndTimingOk);
		OG.Backdoor.AddSpacing();
		OG.Backdoor.AddButton("Download Staging Config", _DownloadStagingConfig);
		OG.Backdoor.AddButton("Download Live Config", _DownloadLiveConfig);
		OG.Backdoor.AddSpacing();
		OG.Backdoor.AddButton("Copy CrossSell Config for Upload", _PrintMyCsConfig);
		OG.Backdoor.AddSpacing();
		OG.Backdoor.AddButton("Print Priority Summary", _PrintPriority);
		OG.Backdoor.AddButton("Print Priority Config", _PrintPriorityConfig);
		OG.Backdoor.AddButton("Print Current CrossSell Config", _PrintCrossSellConfig);
		OG.Backdoor.AddSpacing();
		OG.Backdoor.AddButton("Test CrossSell App Installed Detection", _TestThisAppCrossSellDetection);
		OG.Backdoor.AddButton("Test URL Schemes Dectect Index in ios", _TestThisAppCrossSellDetectionIndex);
		OG.Backdoor.AddButton("Open Deeplink in Browser", _OpenThisAppDeepLink);
		OG.Backdoor.AddSpacing();
		OG.Backdoor.AddSpacing();
		OG.Backdoor.AddButton("Re-Initialize Data", _ClearData);
	}
	
	/// <summary>
	/// Only resuming triggers work; the pause side does nothing.
	/// </summary>
	public void _OnApplicationPause(bool pauseStatus)
	{
		if (OGKey.EnableAllTech == false || OGKey.EnableOGCrossSell == false) return;

		if (pauseStatus)
		{
		}
		else
		{
			StartCoroutine(OnAppResumeCoroutine());
		}
	}
}
