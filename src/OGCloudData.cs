/*
 * Stores user data on a remote server under keys prefixed with the Sku and a colon, and reads it
 * back. Each public call builds the prefixed key or keys and hands them to an OGCloudDataRequest,
 * which runs the HTTP call on its own. Init must run first, because every request copies
 * ServerApiPath and ServerApiKey from this singleton when it is created. Util turns key lists and
 * key/value dictionaries into JSON arrays for the multi-key endpoints. _RegisterBackdoor adds
 * debug buttons that drive these same calls.
 */
using Firebase.Analytics;
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;

public class OGCloudData : Singleton<OGCloudData> , IOGCloudData
{

    /// <summary>
    /// Prefixed to every key sent to the server, so "score" under Sku "abc" is stored as
    /// "abc:score". It stays empty until Init runs.
    /// </summary>
    public string Sku = string.Empty;
    public string ServerApiPath = string.Empty;
    public string ServerApiKey = string.Empty;

    public OGCloudData()
    {

    }

    /// <summary>
    /// Read by OGCloudDataRequest.LogFormat to decide whether request and response lines are
    /// logged. The backdoor toggles it.
    /// </summary>
    public bool LogEnabled
    {
        get;
        set;
    }

    /// <summary>
    /// Requests copy these values when they are created, so a request made before Init sends to a
    /// URL that is only the endpoint path.
    /// </summary>
    public void Init(string sku, string serverApiPath, string serverApiKey)
    {
        Sku = sku;
        ServerApiPath = serverApiPath;
        ServerApiKey = serverApiKey;
    }

    /// <summary>
    /// Saves the specified key and value to Server. (key $sku:$key)
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="value">Value.</param>
    public  void PutUserData(string key, string value)
    {
        var customKey = string.Format("{0}:{1}", Sku, key);
        // The callbacks are null here, so the outcome is visible only through logging.
        var req = OGCloudDataRequest.CreateRequest(customKey, value, null, null);
        req.PutData();
    }

    public  void PutMultipleUserData(Dictionary<string, string> data)
    {
        var customData = new Dictionary<string, string>();
        // The input keys are distinct, so the prefixed keys are distinct too and Add cannot throw
        // on a duplicate.
        foreach (KeyValuePair<string, string> item in data)
        {
            customData.Add(string.Format("{0}:{1}", Sku, item.Key), item.Value);
        }
        // The JSON string becomes the request's JsonStr, shaped as [{"key":"abc:k","value":"v"},
        // ...].
        var req = OGCloudDataRequest.CreateRequest(Util.ToJson(customData), null, null);
        req.PutMultipleData();
    }

    /// <summary>
    /// Loads the Data associated to the specified key asynchronous. (key $sku:$key)
    /// </summary>
    /// <param name="key">Key to query the data.</param>
    /// <param name="onReceiveData">On receive data.</param>
    /// <param name="onFailToReceiveData">On fail to receive data.</param>
    public  void GetUserData(string key, OGCloudDataReceiveDataDelegate onReceiveData, OGCloudDataFailToReceiveDelegate onFailToReceiveData)
    {
        var customKey = string.Format("{0}:{1}", Sku, key);
        // The value is empty because the get endpoint sends only the key field.
        var req = OGCloudDataRequest.CreateRequest(customKey, string.Empty, onReceiveData, onFailToReceiveData);
        req.GetData();
    }

    public  void GetMultipleUserData(List<string> keys, OGCloudDataReceiveDataDelegate onReceiveData, OGCloudDataFailToReceiveDelegate onFailToReceiveData)
    {
        var customKeys = new List<string>();
        for (int i = 0; i < keys.Count; i++)
        {
            customKeys.Add(string.Format("{0}:{1}", Sku, keys[i]));
        }

        // The keys are sent as a JSON string array. The response handed to onReceiveData also gets
        // a fail_key array listing the requested keys that did not come back.
        var req = OGCloudDataRequest.CreateRequest(Util.ToJson(customKeys), onReceiveData, onFailToReceiveData);
        req.GetMultipleData();
    }

    public void _RegisterBackdoor()
    {
        // These locals are captured by the button closures and keep the last entered text, so each
        // keyboard opens prefilled with it.
        string key = "key";
        string value = "value";

        OG.Backdoor.AddTitle("[ OGCloudData ]");
        OG.Backdoor.AddButton("Enable/Disable Logs", delegate ()
        {
            Singleton<OGCloudData>.Instance.LogEnabled = !Singleton<OGCloudData>.Instance.LogEnabled;
            OG.Backdoor.SetStatus("OGCloudData Log Enabled = " + Singleton<OGCloudData>.Instance.LogEnabled);
        });
        OG.Backdoor.AddButton("Put Data to Server", delegate ()
        {
            Singleton<OGNativeHelper>.Instance.OpenKeyboard(key, delegate (string text)
            {
                key = text;
                // The value keyboard opens half a second after the key has been entered.
                LeanTween.delayedCall(0.5f, () =>
                {
                    Singleton<OGNativeHelper>.Instance.OpenKeyboard(value, delegate (string valueText)
                    {
                        value = valueText;
                        Singleton<OGCloudData>.Instance.PutUserData(key, value);
                    }, TouchScreenKeyboardType.Default, true, false, false, false, string.Empty);
                });
            }, TouchScreenKeyboardType.Default, true, false, false, false, string.Empty);
        });
        OG.Backdoor.AddButton("Get Data from Server", delegate ()
        {
            Singleton<OGNativeHelper>.Instance.OpenKeyboard(key, delegate (string keyText)
            {
                key = keyText;
                Singleton<OGCloudData>.Instance.GetUserData(key, null, null);
            }, TouchScreenKeyboardType.Default, true, false, false, false, string.Empty);
        });
        OG.Backdoor.AddButton("Put Multiple Data from Server", delegate ()
        {
            // Fixed sample pairs. They are stored under the current Sku prefix like any other
            // data.
            Dictionary<string, string> data = new Dictionary<string, string>()
            {
                { "key2", "319"},
                { "key", "Hello Jason !!"},
            };
            PutMultipleUserData(data);
        });

        OG.Backdoor.AddButton("Get Multiple Data from Server", delegate ()
        {
            // key3 and key4 are not written by the Put Multiple button, so unless they were stored
            // some other way they show up in fail_key.
            List<string> data = new List<string>()
            {
                {"key4" },
                {"key2" },
                {"key3" },
                {"key" },
            };
            GetMultipleUserData(data, null, null);
        });


    }
}

static class Util
{
    /// <summary>
    /// A null or empty list gives "[]". Otherwise each string becomes one array element, so
    /// ["a:x","a:y"] keeps its order.
    /// </summary>
    public static string ToJson(this List<string> keys)
    {
        string myJson = "[]";
        if (keys != null && keys.Count > 0)
        {
            JSONArray json = new JSONArray();
            foreach (string key in keys)
            {
                json.Add(new JSONData(key));
            }
            return json.ToString();
        }
        return myJson;

    }

    /// <summary>
    /// Each pair becomes an object with "key" and "value" fields. A null or empty dictionary gives
    /// "[]".
    /// </summary>
    public static string ToJson(this Dictionary<string, string> data)
    {
        string myJson = "[]";
        if (data != null && data.Keys.Count > 0)
        {
            JSONArray json = new JSONArray();
            foreach (KeyValuePair<string, string> item in data)
            {
                JSONNode entry = new JSONClass();
                entry.Add(key: "key", new JSONData(item.Key));
                entry.Add(key: "value", new JSONData(item.Value));
                json.Add(entry);
            }
            myJson = json.ToString();
        }
        return myJson;
    }
}
