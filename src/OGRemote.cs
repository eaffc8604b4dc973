/*
 * Keeps a remote config in memory, backed by an XML copy on disk, and refreshes it from a server
 * once that copy is older than a set number of hours. Init fixes the file paths, loads the disk
 * copy or defaults, chooses the refresh interval and calls DownloadLiveConfigIfNeeded, which needs
 * m_initCompleted and the file's last write time. DownloadAndLoadConfig posts the key and
 * environment and accepts the reply only if it parses. It then saves the reply over the file and
 * reports to onRemoteConfigRefreshedDelegate. The underscore methods are debug tools registered as
 * buttons on OG.Backdoor.
 */
using System.Collections;
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OGRemote : Singleton<OGRemote>, IOGRemote
{
    // Public Constants
    public const string ConfigSourceLocal = "local";
    public const string ConfigSourceStaging = "staging";
    public const string ConfigSourceLive = "live";

    /// <summary>
    /// Receives true when the downloaded config differs from the one it replaced in source or
    /// version, or when it replaced a local one.
    /// </summary>
    public delegate void OnRemoteConfigRefreshedDelegate(bool isNewVersion);

    // Private Constants
    private static readonly string RemoteConfigKeyPrefix = "cc_";
    /// <summary>
    /// Static and unset until Init fills them, so the disk methods rely on Init having run.
    /// </summary>
    private static string PersistentPath;
    private static string ConfigFilePath;

    private bool m_logEnabled;
    private RemoteConfig m_config;
    private string m_key;
    private string m_serverApiPath;
    /// <summary>
    /// Gate checked by both download entry points; it stays false if Init throws before setting it.
    /// </summary>
    private bool m_initCompleted = false;
    /// <summary>
    /// Hours a saved config stays fresh; 0 makes every check download.
    /// </summary>
    private int m_downloadConfigOnlyAfterXHours = 4;
    /// <summary>
    /// Stops a second download coroutine from proceeding while one waits on the server.
    /// </summary>
    private bool m_isDownloading = false;

    // =========================================
    // Public Getter / Setters
    // =========================================

    public bool LogEnabled
    {
        get { return m_logEnabled; }
        set { m_logEnabled = value; }
    }

    public RemoteConfig Config
    {
        get { return m_config; }
    }

    /// <summary>
    /// Paths are set before anything touches the disk. m_initCompleted is set before the download
    /// check because that check refuses to run without it. Any exception is only logged and leaves
    /// the instance uninitialized.
    /// </summary>
    public void Init(string remoteKey, string serverApiPath)
    {
        PersistentPath = Application.persistentDataPath + "/OGRemote";
        ConfigFilePath = PersistentPath + "/RemoteConfig.xml";

        try
        {
            m_key = remoteKey;
            m_serverApiPath = serverApiPath;
            m_initCompleted = false;

            // load config when app starts, will be overridden if needed
            m_config = LoadConfigFromDiskOrCreateNew();

            // Dev mode uses 0 hours, so each launch and resume fetches again; otherwise the
            // interval comes from the loaded config itself.
            m_downloadConfigOnlyAfterXHours = OGKey.IsDevMode ? 0 : m_config.OGRemoteConfigRefreshRateInHours;

            m_initCompleted = true;

            if (m_logEnabled)
                Debug.Log("[OGRemote] :: Init Successful! InReview=[ " + m_config.InReview + " ]\n");

            DownloadLiveConfigIfNeeded();
        }
        catch (Exception e)
        {
            Debug.LogError("[OGRemote] :: Exception caught: " + e);
        }
    }

    /// <summary>
    /// Returns true only when a live download coroutine was started, though that coroutine may exit
    /// at once if another download is running. False means tech is disabled, Init has not
    /// completed, the config is still fresh, or an exception occurred.
    /// </summary>
    public bool DownloadLiveConfigIfNeeded()
    {
        if (OGKey.EnableAllTech == false)
            return false;

        if (m_initCompleted == false)
        {
            Debug.LogWarning("[OGRemote] :: Please call OGRemote.Instance.init() first before using.");
            return false;
        }

        try
        {
            if (IsConfigTooOld())
            {
                StartCoroutine(DownloadAndLoadConfig(true));
                return true;
            }
        }
        catch (Exception e)
        {
            Debug.LogError("[OGRemote] :: Exception caught: " + e);
        }

        return false;
    }

    public OnRemoteConfigRefreshedDelegate onRemoteConfigRefreshedDelegate { get; set; }

    // =========================================
    // Private Methods
    // =========================================

    RemoteConfig LoadConfigFromDiskOrCreateNew()
    {
        RemoteConfig conf = null;
        String configXmlStr = null;

        if (File.Exists(OGRemote.ConfigFilePath))
        {
            try
            {
                configXmlStr = File.ReadAllText(OGRemote.ConfigFilePath);
                conf = DeserializeXmlToConfig(configXmlStr);
            }
            catch (Exception e)
            {
                Debug.LogError("[OGRemote] LoadConfigFromDiskOrCreateNew() :: Unable to serialize model [ " + OGRemote.ConfigFilePath + " ], error=" + e.Message);
            }
        }

        if (conf == null)
        {
            conf = new RemoteConfig();

            if (m_logEnabled)
                Debug.LogFormat("[OGRemote] :: Config not downloaded yet.\nSKU: [ {0} ], VERSION: [ {1}-v{2} ], InReview=[ " + conf.InReview + " ]\n\n",
                    m_key,
                    conf.ConfigSource,
                    conf.ConfigVersion);
        }
        else
        {
            if (m_logEnabled)
                Debug.LogFormat("[OGRemote] :: Config file read from disk!\nSKU: [ {0} ], VERSION: [ {1}-v{2} ], InReview=[ " + conf.InReview + " ]\n\n",
                    m_key,
                    conf.ConfigSource,
                    conf.ConfigVersion);
        }

        return conf;
    }

    /// <summary>
    /// Returns null for null input or for XML that does not parse as RemoteConfig, logging the text
    /// in the second case. Callers test for null rather than catching.
    /// </summary>
    RemoteConfig DeserializeXmlToConfig(string xmlStr)
    {
        RemoteConfig conf = null;
        if (xmlStr != null)
        {
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(RemoteConfig));
                XmlReader xmlReader = XmlReader.Create(new StringReader(xmlStr));
                conf = (RemoteConfig)xmlSerializer.Deserialize(xmlReader);
            }
            catch (Exception e)
            {
                Debug.LogError("[OGRemote] :: DeserializeXmlToObject() - exception: " + e.StackTrace + "\n\nFailed to serialize this xml:\n==========\n" + xmlStr + "\n==========\n");
            }
        }

        return conf;
    }

    /// <summary>
    /// Three checks must pass: no HTTP error, a body not starting with "Error:", and a body that
    /// deserializes. Only then is the config replaced, written to disk and the delegate called. A
    /// failed attempt writes nothing, so the file keeps its old timestamp and the next staleness
    /// check tries again.
    /// </summary>
    IEnumerator DownloadAndLoadConfig(bool isLive)
    {
        // A concurrent call ends without doing anything. The flag is cleared once the response
        // arrives and again at the end.
        if (m_isDownloading)
            yield break;

        m_isDownloading = true;

        if (m_serverApiPath == null && m_logEnabled)
        {
            Debug.Log("[OGRemote] :: Downloading Config ... FAILED. ServerHost is null.");
        }

        string environment = OGRemote.ConfigSourceLive;
        if (!isLive)
            environment = OGRemote.ConfigSourceStaging;

        string url = m_serverApiPath + "/config";

        if (m_logEnabled)
            Debug.Log("[OGRemote] :: Starting to download config.\nURL=[ " + url + " ]\n");

        bool isSuccess = true;

        WWWForm form = new WWWForm();
        form.AddField("key", RemoteConfigKeyPrefix + m_key);
        form.AddField("environment", environment);

        // Copies the form's own headers, such as its content type, so the api_key header can be
        // added alongside them.
        Dictionary<string,string> headers = new Dictionary<string, string>(form.headers);

        headers.Add("api_key", OGKey.OGServerApiKey);

        // Passing form data makes WWW send a POST; the using block disposes it after the response
        // is handled.
        using (WWW www = new WWW(url, form.data, headers))
        {
            yield return www;

            m_isDownloading = false;

            try
            {
                // check with http status
                if (!String.IsNullOrEmpty(www.error))
                {
                    isSuccess = false;
                    if (m_logEnabled)
                        Debug.LogWarning("[OGRemote] :: DownloadAndLoadConfig - HTTP www.error = " + www.error);
                }

                // check if can find the key
                if (isSuccess && (www.text != null) && www.text.StartsWith("Error:"))
                {
                    isSuccess = false;

                    Debug.LogWarningFormat(
                        "[OGRemote] :: DownloadAndLoadConfig() :: Download Failed :: Remote Config with Key [ {0} ] not found in OGServer. Error message=[ {1} ]\n\n",
                        m_key, www.text);
                }

                bool isNewVersion = false;
                if (isSuccess)
                {
                    RemoteConfig newConfig = DeserializeXmlToConfig(www.text);
                    if (newConfig == null)
                    {
                        Debug.LogWarning("[OGRemote] :: DownloadAndLoadConfig() :: Download Failed :: Unable to deserialize remote config: \n\n" + www.text);
                        isSuccess = false;
                    }
                    else
                    {
                        // Example: a current staging v3 and a downloaded live v3 differ in source,
                        // so isNewVersion is true. Matching source and version give false.
                        if (m_config != null)
                        {
                            if (m_config.ConfigSource == ConfigSourceLocal)
                                isNewVersion = true;
                            else if (m_config.ConfigVersion != newConfig.ConfigVersion)
                                isNewVersion = true;
                            else if (m_config.ConfigSource != newConfig.ConfigSource)
                                isNewVersion = true;
                        }

                        m_config = newConfig;

                        if (!Directory.Exists(PersistentPath))
                            Directory.CreateDirectory(PersistentPath);

                        string configFileText = www.text;

                        // Writing the raw reply also sets the file's last write time, which
                        // IsConfigTooOld reads, so a successful download restarts the refresh
                        // window. A staging download does the same, and its XML is what the next
                        // Init loads.
                        File.WriteAllText(ConfigFilePath, configFileText);

                        if (m_config != null)
                            if (m_logEnabled)
                                Debug.Log("[OGRemote] :: Download Config from OGServer successful!\n");
                    }
                }

                if (isSuccess && onRemoteConfigRefreshedDelegate != null)
                {
                    if (isNewVersion)
                    {
                        if (Singleton<OGRemote>.Instance.LogEnabled)
                        {
                            Debug.LogFormat("<<<<< [CALLBACK OGRemote] OnRemoteConfigRefreshed :: New Version Available:\nOG.remote.configSource=[ {0}-v{1} ], inReview=[ {2} ]\n\n",
                                OG.Remote.Config.ConfigSource, OG.Remote.Config.ConfigVersion, OG.Remote.Config.InReview);
                        }
                    }
                    else
                    {
                        if (Singleton<OGRemote>.Instance.LogEnabled)
                        {
                            Debug.LogFormat("<<<<< [CALLBACK OGRemote] OnRemoteConfigRefreshed :: No new config version.\n");
                        }
                    }


                    // Called inside the try, so an exception thrown by the listener is logged here
                    // and does not stop the coroutine.
                    onRemoteConfigRefreshedDelegate(isNewVersion);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("[OGRemote] :: Exception caught: " + e);
            }
        }

        m_isDownloading = false;
        yield return null;
    }

    /// <summary>
    /// With no file, MinValue makes the config count as stale. Otherwise it is stale once the write
    /// time plus the interval is reached: a file written at 10:00 with a 4-hour interval is stale
    /// from 14:00 on. Both times are local.
    /// </summary>
    bool IsConfigTooOld()
    {
        DateTime lastDownloadDate = DateTime.MinValue;

        if (File.Exists(ConfigFilePath))
        {
            lastDownloadDate = File.GetLastWriteTime(ConfigFilePath);
        }

        if (DateTime.Now >= lastDownloadDate.AddHours(m_downloadConfigOnlyAfterXHours))
            return true;

        return false;
    }

    // =========================================
    // Backdoor Methods
    // =========================================

    public void _LoadLocalConfig()
    {
        try
        {
            m_config = new RemoteConfig();

            if (m_logEnabled)
                Debug.LogFormat("[OGRemote] :: Local Remote Config read from disk: Version: [ {0}-v{1} ], InReview=[ " + m_config.InReview + " ]\n",
                    m_config.ConfigSource, m_config.ConfigVersion);

            OG.Backdoor.SetStatus("Config loaded from disk.");
        }
        catch (Exception e)
        {
            Debug.LogError("[OGRemote] :: Exception caught: " + e);
        }
    }

    /// <summary>
    /// Deleting the folder removes the saved file, so the next staleness check finds no file and
    /// downloads.
    /// </summary>
    public void _ClearData()
    {
        if (Directory.Exists(PersistentPath))
            Directory.Delete(PersistentPath, true);

        _LoadLocalConfig();

        if (m_logEnabled)
            Debug.Log("[OGRemote] :: ClearData() :: Completed!");

        OG.Backdoor.SetStatus("OGRemote Data Reset!");
    }

    /// <summary>
    /// This and the staging variant skip both the EnableAllTech check and the staleness check, but
    /// still need Init.
    /// </summary>
    public void _DownloadLiveConfig()
    {
        try
        {
            _DownloadConfig(true);
        }
        catch (Exception e)
        {
            Debug.LogError("[OGRemote] :: Exception caught: " + e);
        }
    }

    public void _DownloadStagingConfig()
    {
        try
        {
            _DownloadConfig(false);
        }
        catch (Exception e)
        {
            Debug.LogError("[OGRemote] :: Exception caught: " + e);
        }
    }

    public void _PrintConfig()
    {
        try
        {
            string setString = ZenneRoUtil.ConvertObjectToXmlString(m_config, null, false);
            // {1} is used twice, once in the version field and once in the CONFIG FROM label.
            Debug.LogFormat(
                "[OGRemote] :: Current Config: server=[ {0} ], version=[ {1}-{2} ], inReview=[ {3} ]\nCONFIG FROM [ {1} ]:{4}",
                m_serverApiPath, Config.ConfigSource, Config.ConfigVersion, Config.InReview, setString);

            OG.Backdoor.SetStatus("See log for remote config.");
        }
        catch (Exception e)
        {
            Debug.LogError("[OGRemote] :: Exception caught: " + e);
        }
    }

    public void _PrintDiskConfig()
    {
        try
        {
            // Serializes a newly built RemoteConfig, so the output is the built-in defaults, not
            // the file on disk.
            RemoteConfig defaultRemoteConfig = new RemoteConfig();

            string xmlStr = ZenneRoUtil.ConvertObjectToXmlString(defaultRemoteConfig, null, false);
            Debug.LogFormat(
                "[OGRemote] Copy and Paste following Remote Config XML to OGServer AddConfig:\n==================================\n{0}\n\n==================================\n\n",
                xmlStr);

            OG.Backdoor.SetStatus("Copy and Paste to OGServer.");
        }
        catch (Exception e)
        {
            Debug.LogError("[OGRemote] :: Exception caught: " + e);
        }
    }

    void _DownloadConfig(bool isLive)
    {
        if (m_initCompleted == false)
        {
            Debug.LogWarning("[OGRemote] :: Please call OGRemote.Instance.init() first before using.");
            return;
        }

        StartCoroutine(_DownloadConfigCoroutine(isLive));
    }

    IEnumerator _DownloadConfigCoroutine(bool isLive)
    {
        yield return StartCoroutine(DownloadAndLoadConfig(isLive));

        // Set once the nested download finishes, whether it succeeded or not.
        OG.Backdoor.SetStatus("[OGRemote] :: Config downloaded.");
    }

    /// <summary>
    /// Resuming (pauseStatus false) runs the same staleness-gated live download as Init; pausing
    /// does nothing.
    /// </summary>
    public void _OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == true)
        {
        }
        else
        {
            DownloadLiveConfigIfNeeded();
        }
    }

    public void _RegisterBackdoor()
    {
        OG.Backdoor.AddTitle("[ OGRemoteConfig ]");
        OG.Backdoor.AddButton("Enable/Disable Logs", delegate ()
        {
            OG.Remote.LogEnabled = !OG.Remote.LogEnabled;
            OG.Backdoor.SetStatus("Remote Log Enabled = " + OG.Remote.LogEnabled);
        });

        OG.Backdoor.AddButton("Load Local", OG.Remote._LoadLocalConfig);
        OG.Backdoor.AddButton("Download Staging", OG.Remote._DownloadStagingConfig);
        OG.Backdoor.AddButton("Download Live", OG.Remote._DownloadLiveConfig);
        OG.Backdoor.AddSpacing();
        OG.Backdoor.AddButton("Copy Remote Config for Upload", OG.Remote._PrintDiskConfig);
        OG.Backdoor.AddButton("Print Current Remote Config", OG.Remote._PrintConfig);
        OG.Backdoor.AddSpacing();
        OG.Backdoor.AddButton("Reset Data", OG.Remote._ClearData);
        OG.Backdoor.AddSpacing();
    }
}
