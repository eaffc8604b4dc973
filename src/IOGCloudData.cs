/*
 * Contract for per-user string values kept on a server under string keys, configured by Init with
 * a SKU, API path and key. Reads answer through a delegate taking the value or one taking an error
 * string.
 */
using System.Collections.Generic;

public delegate void OGCloudDataReceiveDataDelegate(string value);
public delegate void OGCloudDataFailToReceiveDelegate(string error);

public interface IOGCloudData {

	bool LogEnabled { get; set; }

	void Init(string sku, string serverApiPath, string serverApiKey);

	// Put user data into server
	void PutUserData(string key, string value);

	// Get user data from server, with callback
	void GetUserData(string key, OGCloudDataReceiveDataDelegate onReceiveData, OGCloudDataFailToReceiveDelegate onFailToReceiveData);

	/// <summary>
	/// Batch read; results come back through the same pair of value and error delegates as a single
	/// read.
	/// </summary>
	void GetMultipleUserData(List<string> keys, OGCloudDataReceiveDataDelegate onReceiveData, OGCloudDataFailToReceiveDelegate onFailToReceiveData);

	void PutMultipleUserData(Dictionary<string, string> data);

	void _RegisterBackdoor();

}
