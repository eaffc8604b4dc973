/*
 * Runs a single server call for cloud data as a short-lived GameObject. A static CreateRequest
 * overload makes the object under the OGCloudData singleton and fills in the callbacks and server
 * settings. Then exactly one of PutData, PutMultipleData, GetData or GetMultipleData starts
 * ServerCoroutine with an endpoint path. That path decides which form fields are posted and how
 * the response is handled. The coroutine calls the success or failure callback and then destroys
 * the object.
 */
using Firebase.Analytics;
using SimpleJSON;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OGCloudDataRequest : MonoBehaviour
{
    /// <summary>
    /// This counter is shared by all requests and is pre-incremented, so the first object is named
    /// OGCloudDataRequest00001. D5 pads it to at least five digits.
    /// </summary>
    private static int idx = 0;

    public OGCloudDataRequest()
    {

    }

    public string Key { get; set; }
    public string Value { get; set; }
    public string JsonStr { get; set; }
    public string ServerApiPath { get; set; }
    public string ServerApiKey { get; set; }

    public OGCloudDataReceiveDataDelegate OnReceiveData { get; set; }

    public OGCloudDataFailToReceiveDelegate OnFailToReceiveData { get; set; }

    /// <summary>
    /// Server path and key are copied now, so a later Init does not change requests already
    /// created.
    /// </summary>
    private static OGCloudDataRequest CreateRequest(OGCloudDataReceiveDataDelegate onReceiveData, OGCloudDataFailToReceiveDelegate onFailToReceiveData)
    {
        var go = new GameObject();
        go.name = typeof(OGCloudDataRequest).Name + string.Format("{0:D5}", ++idx);
        go.transform.parent = Singleton<OGCloudData>.Instance.gameObject.transform;
        var rs = go.AddComponent<OGCloudDataRequest>();
        rs.OnReceiveData = onReceiveData;
        rs.OnFailToReceiveData = onFailToReceiveData;
        rs.ServerApiPath = Singleton<OGCloudData>.Instance.ServerApiPath;
        rs.ServerApiKey = Singleton<OGCloudData>.Instance.ServerApiKey;
        return rs;
    }

    /// <summary>
    /// Used by single-key calls. Key and Value are posted as separate form fields.
    /// </summary>
    public static OGCloudDataRequest CreateRequest(string key, string value, OGCloudDataReceiveDataDelegate onReceiveData, OGCloudDataFailToReceiveDelegate onFailToReceiveData)
    {
        var rq = CreateRequest( onReceiveData, onFailToReceiveData);
        rq.Key = key;
        rq.Value = value;
        return rq;
    }

    /// <summary>
    /// Used by multi-key calls. JsonStr is posted as-is in the json_str field.
    /// </summary>
    public static OGCloudDataRequest CreateRequest(string jsonStr, OGCloudDataReceiveDataDelegate onReceiveData, OGCloudDataFailToReceiveDelegate onFailToReceiveData)
    {
        var rq = CreateRequest( onReceiveData, onFailToReceiveData);
        rq.JsonStr = jsonStr;
        return rq;
    }

    public void PutData()
    {
        // When the check fails, no coroutine starts and the object stays under the singleton.
        if (!IsValueTooLarge())
        {
            // The coroutine is started by name. The endpoint string is its argument and is
            // compared literally inside ServerCoroutine.
            StartCoroutine("ServerCoroutine", "/clound-data/put-user-data");
        }
    }

    public void PutMultipleData()
    {
        // Entries are checked by their "value" field, so JsonStr must be the key/value array from
        // Util.
        if (!IsValueTooLarge(true))
        {
            StartCoroutine("ServerCoroutine", "/clound-data/put-multiple-user-data");
        }
    }

    public void GetData()
    {
        StartCoroutine("ServerCoroutine", "/clound-data/get-user-data");
    }

    public void GetMultipleData()
    {
        StartCoroutine("ServerCoroutine", "/clound-data/get-multiple-user-data");
    }

    IEnumerator ServerCoroutine(string api)
    {
        string url = ServerApiPath + api;
        WWWForm form = new WWWForm();

        // The multi endpoints send one json_str field. The single ones send key, and the put
        // endpoint adds value.
        if (api == "/clound-data/get-multiple-user-data" || api == "/clound-data/put-multiple-user-data")
        {
            form.AddField("json_str", JsonStr);
        }
        else
        {
            form.AddField("key", Key);
            if (api == "/clound-data/put-user-data")
            {
                form.AddField("value", Value);
            }
        }
        // The form's own headers are kept and api_key is added alongside them.
        Dictionary<string, string> headers = new Dictionary<string, string>(form.headers);
        headers.Add("api_key", ServerApiKey);

        using (WWW www = new WWW(url, form.data, headers))
        {
            LogFormat("[OGCloudData] {0} request url [ {1} ]", gameObject.name, url);
            yield return www;
            // An empty error with an empty body still counts as a failure.
            if (string.IsNullOrEmpty(www.error))
            {
                if (string.IsNullOrEmpty(www.text))
                {
                    LogFormat("[OGCloudData] {0} response error [ {1} ]", gameObject.name, "Http Response text empty.");
                    if (OnFailToReceiveData != null)
                        OnFailToReceiveData("Http Response text empty.");
                }
                else
                {
                    var result = www.text;
                    if (api == "/clound-data/get-multiple-user-data")
                    {
                        // Example: request ["s:a","s:b"] and result_set has only an entry whose
                        // key is "s:a". Then fail_key becomes ["s:b"], and the re-serialized root
                        // carries both arrays.
                        var root = JSONNode.Parse(www.text);
                        var resultSet = root["result_set"] as JSONArray;
                        var reqData = JSONNode.Parse(JsonStr) as JSONArray;
                        var fail_key = new JSONArray();
                        for (int i = 0; i < reqData.Count; i++)
                        {
                            var key = reqData[i].Value;
                            // isMissing stays true only when no result_set entry has this key. Those
                            // keys go into fail_key.
                            bool isMissing = true;
                            // Matching uses the full prefixed key that was sent, compared exactly.
                            for (int j = 0; j < resultSet.Count; j++)
                            {
                                var item = resultSet[j];
                                if (item["key"].Value == key)
                                {
                                    isMissing = false;
                                    break;
                                }
                            }
                            if (isMissing)
                            {
                                fail_key.Add(new JSONData(key));
                            }
                        }
                        root["fail_key"] = fail_key;
                        result = root.ToString();
                    }

                    // For every other endpoint the raw response body is passed through unchanged.
                    if (OnReceiveData != null)
                        OnReceiveData(result);
                    LogFormat("[OGCloudData] {0} response [ {1} ]", gameObject.name, result);
                }
            }
            else
            {
                // If the body contains "404" anywhere, it is replaced by the fixed message in both
                // the log and the failure callback.
                LogFormat("[OGCloudData] {0} response error [ {1} ], text [ {2} ]", gameObject.name, www.error, www.text.Contains("404") ? "OGServer not ready." : www.text);

                if (OnFailToReceiveData != null)
                    OnFailToReceiveData(www.error + ". " + (www.text.Contains("404") ? "OGServer not ready." : www.text));
            }

        }
        // The object is destroyed after either branch, so each request object serves one call.
        Destroy(gameObject);

    }

    private void LogFormat(string format, params object[] args)
    {
        // Logging depends on the singleton's LogEnabled at the time each line is written.
        if (Singleton<OGCloudData>.Instance.LogEnabled)
        {
            Debug.LogFormat(format, args);
        }
    }

    /// <summary>
    /// The limit is 1,000,000 string characters per value. In JSON mode the first oversized entry
    /// returns true.
    /// </summary>
    private bool IsValueTooLarge(bool isJsonFormat = false)
    {
        if (isJsonFormat)
        {
            var jsonArray = JSONNode.Parse(JsonStr) as JSONArray;
            for (int i = 0; i < jsonArray.Count; i++)
            {
                var item = jsonArray[i];
                if (item["value"].Value.Length > 1000000)
                {
                    return true;
                }
            }
        }
        else if (Value.Length > 1000000)
        {
            // This message uses Debug.LogFormat directly, so it is logged even when LogEnabled is
            // false.
            Debug.LogFormat("[OGCloudData] {0} response error [ {1} ]", gameObject.name, "400 - The value was too large.");
            if (OnFailToReceiveData != null)
                OnFailToReceiveData("400 - The value was too large.");
            return true;
        }
        return false;
    }
}
