/*
 * Keeps one cached instance per model type and writes each to its own XML file under
 * persistentDataPath. GetModel loads a model from its file on first request, or makes a new one
 * when the file is missing or unreadable, and every later call returns that same object, so
 * callers change it in place and then ask for a save. GameDb is also saved on a delay that merges
 * close calls, and all cached models are written when the app goes to the background.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Keeps one instance per model type in memory and writes each to its own XML file,
/// persistentDataPath/OGDatastore/&lt;TypeName&gt;.xml. GetModel returns the cached instance, so
/// callers change it and then call a save.
/// </summary>
public class OGDatastore : Singleton<OGDatastore>, IOGDatastore
{
	private const string FolderName = "OGDatastore";

	private bool m_logEnabled = false;
	public bool LogEnabled { get { return m_logEnabled; } set { m_logEnabled = value; } }

	private string m_folderPath;
	private readonly Dictionary<Type, object> m_models = new Dictionary<Type, object>();
	private readonly Dictionary<Type, XmlSerializer> m_serializers = new Dictionary<Type, XmlSerializer>();
	/// <summary>
	/// True while DelayToSaveGameDb is waiting; every path that stops that coroutine also clears
	/// it, or no later delayed save would start.
	/// </summary>
	private bool m_isGameDbSavePending = false;

	#region init

	/// <summary>
	/// Forgets every cached model and reads GameDb again from the current persistentDataPath, so a
	/// second Init in another data folder starts from that folder's files.
	/// </summary>
	public void Init()
	{
		// Stopped by name, which only works because SaveGameDbToDisk starts it by the same string.
		StopCoroutine("DelayToSaveGameDb");
		m_isGameDbSavePending = false;
		m_models.Clear();
		// Cleared so FolderPath is worked out again from the current persistentDataPath.
		m_folderPath = null;

		Directory.CreateDirectory(FolderPath);
		// Reads GameDb at once, which also points GameDb.instance at the cached object.
		GetModel<GameDb>();

		if (m_logEnabled) Debug.Log("[OGDatastore] Init Successful! Folder = [ " + FolderPath + " ]");
	}

	private string FolderPath
	{
		get
		{
			if (m_folderPath == null) m_folderPath = Path.Combine(Application.persistentDataPath, FolderName);
			return m_folderPath;
		}
	}

	private string FilePath(Type type)
	{
		return Path.Combine(FolderPath, type.Name + ".xml");
	}

	#endregion

	#region GameDb

	public GameDb GameDb
	{
		get { return GetModel<GameDb>(); }
	}

	/// <summary>
	/// Saves GameDb after OGKey.SaveGameDBToDiskDelayBySecond; calls made while a save is pending
	/// are written by that save.
	/// </summary>
	public void SaveGameDbToDisk()
	{
		// With a delay of 3 seconds, calls at 0 s and 1 s start one coroutine, and a single write
		// at 3 s holds both changes.
		if (m_isGameDbSavePending) return;
		m_isGameDbSavePending = true;
		StartCoroutine("DelayToSaveGameDb");
	}

	private IEnumerator DelayToSaveGameDb()
	{
		yield return new WaitForSeconds(OGKey.SaveGameDBToDiskDelayBySecond);
		m_isGameDbSavePending = false;
		SaveModelToDisk<GameDb>();
	}

	public void SaveGameDbToDiskImmediately()
	{
		// Cancels any pending delayed save, so GameDb is not written a second time a few seconds
		// later.
		StopCoroutine("DelayToSaveGameDb");
		m_isGameDbSavePending = false;
		SaveModelToDisk<GameDb>();
	}

	#endregion

	#region models

	public T GetModel<T>() where T : class, new()
	{
		object model;
		if (!m_models.TryGetValue(typeof(T), out model))
		{
			// A missing or unreadable file gives new T(), which is cached but not written until
			// some save runs.
			model = ReadModelFromDisk<T>() ?? new T();
			m_models[typeof(T)] = model;
			if (model is GameDb) GameDb.instance = (GameDb)model;
		}
		return (T)model;
	}

	/// <summary>
	/// Writes only a model already in the cache; a type never fetched since Init or a delete writes
	/// nothing.
	/// </summary>
	public void SaveModelToDisk<T>()
	{
		object model;
		if (m_models.TryGetValue(typeof(T), out model))
		{
			WriteModelToDisk(typeof(T), model);
		}
	}

	public void SaveAllModelsToDisk()
	{
		foreach (KeyValuePair<Type, object> pair in m_models)
		{
			WriteModelToDisk(pair.Key, pair.Value);
		}
	}

	public string __ReadModelFromDiskAsXmlString<T>() where T : class
	{
		string path = FilePath(typeof(T));
		return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
	}

	public string _ReadAllModelsFromDiskAsXmlString()
	{
		StringBuilder sb = new StringBuilder();
		if (Directory.Exists(FolderPath))
		{
			foreach (string path in Directory.GetFiles(FolderPath, "*.xml"))
			{
				sb.AppendFormat("[ {0} ]\n{1}\n\n", Path.GetFileName(path), File.ReadAllText(path));
			}
		}
		return sb.ToString();
	}

	/// <summary>
	/// Deletes the files and drops the cached models, so the next GetModel gives new ones.
	/// </summary>
	public void __DeleteAllModelsFromDisk()
	{
		if (Directory.Exists(FolderPath))
		{
			foreach (string path in Directory.GetFiles(FolderPath, "*.xml"))
			{
				File.Delete(path);
			}
		}
		// GameDb.instance still holds the dropped object until GetModel<GameDb> runs again.
		m_models.Clear();
	}

	public void __DeleteModelFromDisk<T>() where T : class
	{
		string path = FilePath(typeof(T));
		if (File.Exists(path)) File.Delete(path);
		m_models.Remove(typeof(T));
	}

	private T ReadModelFromDisk<T>() where T : class
	{
		string path = FilePath(typeof(T));
		if (!File.Exists(path)) return null;

		try
		{
			using (FileStream stream = File.OpenRead(path))
			{
				// Any read or XML error is caught below, logged and answered with null; the file
				// is left as it is until the next save overwrites it.
				return (T)Serializer(typeof(T)).Deserialize(stream);
			}
		}
		catch (Exception e)
		{
			Debug.LogError("[OGDatastore] Unable to read model [ " + path + " ], a new one is used. error=" + e.Message);
			return null;
		}
	}

	private void WriteModelToDisk(Type type, object model)
	{
		string path = FilePath(type);
		try
		{
			// Does nothing when the folder exists, and makes it again if it was removed.
			Directory.CreateDirectory(FolderPath);
			using (FileStream stream = File.Create(path))
			{
				Serializer(type).Serialize(stream, model);
			}

			if (m_logEnabled) Debug.Log("[OGDatastore] Saved [ " + path + " ]");
		}
		catch (Exception e)
		{
			Debug.LogError("[OGDatastore] Unable to save model [ " + path + " ], error=" + e.Message);
		}
	}

	private XmlSerializer Serializer(Type type)
	{
		XmlSerializer serializer;
		// Building an XmlSerializer is costly, so one per type is kept for the life of this
		// object.
		if (!m_serializers.TryGetValue(type, out serializer))
		{
			serializer = new XmlSerializer(type);
			m_serializers[type] = serializer;
		}
		return serializer;
	}

	#endregion

	#region app events

	/// <summary>
	/// Going to the background writes every model, a pending GameDb save included.
	/// </summary>
	public void _OnApplicationPause(bool pauseStatus)
	{
		// Only going to the background saves; a resume does nothing.
		if (!pauseStatus) return;

		StopCoroutine("DelayToSaveGameDb");
		m_isGameDbSavePending = false;
		SaveAllModelsToDisk();
	}

	#endregion

	#region backdoor

	public void _RegisterBackdoor()
	{
		OG.Backdoor.AddTitle("[ OGDatastore ]");
		OG.Backdoor.AddButton("Enable/Disable Logs", delegate
		{
			OG.Datastore.LogEnabled = !OG.Datastore.LogEnabled;
			OG.Backdoor.SetStatus("Datastore Log Enabled = " + OG.Datastore.LogEnabled);
		});
		OG.Backdoor.AddButton("Print All Models", delegate
		{
			Debug.Log("[OGDatastore] Models on disk\n" + OG.Datastore._ReadAllModelsFromDiskAsXmlString());
		});
		OG.Backdoor.AddButton("Save All Models", delegate
		{
			OG.Datastore.SaveAllModelsToDisk();
			OG.Backdoor.SetStatus("[OGDatastore] All models saved.");
		});
		OG.Backdoor.AddButton("Delete All Models", delegate
		{
			OG.Datastore.__DeleteAllModelsFromDisk();
			OG.Backdoor.SetStatus("[OGDatastore] All models deleted.");
		});
		OG.Backdoor.AddSpacing();
	}

	#endregion
}
