/*
 * Gives each component type T one shared instance on demand. The Instance getter first searches
 * the loaded scenes for an active T. If none is found, it creates a GameObject carrying a new T
 * and parents it under a "Singletons" object beneath a "MiriRa" root. A static flag set in
 * OnDestroy makes the getter return null afterwards, so touching Instance during teardown does not
 * spawn a new object.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour
    where T : MonoBehaviour
{
    /// <summary>
    /// Static fields of a generic class exist once per closed type, so each T keeps its own
    /// instance, lock and quitting flag.
    /// </summary>
    private static T _instance; // Instance of the object
    static private object _lock = new object(); // Lock: for thread safety.

    static private bool applicationIsQuitting = false;

    public static T Instance
    {
        get
        {
            // If the instance has already been deleted by unity, just return null.
            if (applicationIsQuitting)
            {
                return null;
            }

            lock (_lock)
            {
                if (_instance == null)
                {
                    // find any active instances (could be already created)
                    _instance = (T) FindObjectOfType(typeof(T));

                    // When duplicates exist it logs and returns whichever one FindObjectOfType
                    // picked, creating nothing.
                    if (FindObjectsOfType(typeof(T)).Length > 1)
                    {
                        Debug.LogError("[Singleton] Something went really wrong " +
                                       " - there should never be more than 1 singleton!" +
                                       " Reopenning the scene might fix it.");
                        return _instance;
                    }

                    // No singleton instance found, create on
                    if (_instance == null)
                    {
                        GameObject singleton = new GameObject();
                        _instance = singleton.AddComponent<T>();
                        singleton.name = "~" + typeof(T);

                        var ogRoot = GameObject.Find("MiriRa");
                        if (ogRoot == null)
                        {
                            ogRoot = new GameObject();
                            ogRoot.name = "MiriRa";

                            // Only a root created here is marked to survive scene loads; the
                            // Singletons group and each singleton under it survive with it.
                            DontDestroyOnLoad(ogRoot);
                        }

                        var og_singletons = GameObject.Find("Singletons");
                        if(og_singletons == null)
                        {
                            og_singletons = new GameObject();
                            og_singletons.name = "Singletons";

                            og_singletons.transform.SetParent(ogRoot.transform);
                        }

                        singleton.transform.parent = og_singletons.transform; // Parent under the persistent root

                    }
                } 

                return _instance;
            }
        }
    }

    void OnDestroy()
    {
        // Destroying any instance of T, not only at quit, sets the flag, and from then on Instance
        // returns null for this T.
        applicationIsQuitting = true;
    }
}
