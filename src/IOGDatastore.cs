/// <summary>
/// This is responsible for saving and loading persistent data, including user profile,
/// game data, app settings for the duration betwen plays and runs of the game.
/// </summary>
/// <remarks>
/// <para>
///	Instead of saving individual data directly to disk, this system allows one to
/// define data objects (plain old classes) which will be saved to a single file.
/// </para>
/// <para>
///	The OGDatastore uses the serializable MemoryData class instead of primitive xml or json text files,
/// as it provides extra type safety, easier initialization & direct access for manipulating in-memory data,
/// even natively synced with XML. Think of it as an in-memory database backed by actual files on disk.
/// </para>
/// </remarks>
public interface IOGDatastore {

	bool LogEnabled { get; set; }

	/// <summary>
	///	Initialize all objects' data directories and reads the xml files of all corresponding objects.
	/// </summary>
	void Init();

	/// <summary>
	/// Holds every model in memory; changes made here stay in memory until one of the save methods
	/// writes them out.
	/// </summary>
	GameDb GameDb { get; }

	/// <summary>
	/// Persists the whole GameDb in one go; SaveModelToDisk&lt;T&gt; writes just one model type.
	/// </summary>
	void SaveGameDbToDisk();

	/// <summary>
	///	Get an instance of deserialized T object. T is an arbitrary class type
	///	The object instance, e.g. GAME_SETTING, would have already been instantiated into GameDb
	///	by GetObjectTypeList(), regardless of whether the respective data file physically
	///	exist in the dats dir. If the respecitve file exists, it will read the data in
	///	and push the deseriailized object instance into the GameDb, else nothing.
	/// </summary>
	/// <typeparam name="T">The type of the data object being E.g. GameSetting, GameStats, User etc.</typeparam>
	/// <returns>The deserialized data object. The reference T does not need to be maintained, as subsequent data
	///	activities are performed directly on in-memory 'cloned' data in GameDb. If one modifies GameDb data
	///	directly, remember to also do OGDatastore.SaveXXXXX to persist into disk.
	/// </returns>
	T GetModel<T>() where T : class, new();

	/// <summary>
	///	Saves an 'object T' changes made into GameDb to disk.
	/// </summary>
	/// <typeparam name="T">The type of the data object to be saved to disk E.g. GameSetting, GameStats, User etc.</typeparam>
	void SaveModelToDisk<T>();

	/// <summary>
	///	Saves all data 'ObjectType' currently stored in GameDb to disk.
	/// </summary>
	void SaveAllModelsToDisk();

	/// <summary>
	/// Returns the saved data of one model type as XML text; here T only needs to be a class,
	/// unlike GetModel.
	/// </summary>
	string __ReadModelFromDiskAsXmlString<T>() where T : class;

	/// <summary>
	/// Same as above for every saved model, returned as one string.
	/// </summary>
	string _ReadAllModelsFromDiskAsXmlString();

	/// <summary>
	///	Deletes all saved 'ObjectType' data from disk.
	/// </summary>
	void __DeleteAllModelsFromDisk();

	/// <summary>
	///	Deletes an 'object T' data from disk. (single)
	/// </summary>
	/// <typeparam name="T">The type of the data object to be deleted E.g. GameSetting, GameStats, User etc.</typeparam>
	void __DeleteModelFromDisk<T>() where T : class;

}
