/*
 * Keeps the screens created under this object, loading each from a prefab on first request and
 * reusing it afterwards. GetScene finds a screen by exact runtime type or loads it. GoToScene
 * hides all screens before showing one, while PopUpScene shows one over the others. Closing hides
 * a screen and, unless it asks to be kept, destroys it and drops it from the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneMgr : MonoBehaviour
{
    private List<BaseScene> m_scenes = new List<BaseScene>();

    /// <summary>
    /// Destroy takes effect at the end of the frame, but the list is cleared now, so later requests
    /// load fresh prefabs.
    /// </summary>
    public void Init()
    {
        foreach (Transform child in this.transform)
        {
            Destroy(child.gameObject);
        }

        m_scenes.Clear();
    }

    public void GoToScene<T>(Camera camera) where T : BaseScene
    {
        // Runs before the lookup, so a screen that is not kept is destroyed here and then loaded
        // anew by GetScene.
        CloseAllScene();

        BaseScene scene = GetScene<T>();
        if (scene == null)
        {
            return;
        }

        scene.SetViewActive(true);
        scene.m_canvas.GetComponent<Canvas>().worldCamera = camera;
    }

    public void PopUpScene<T>(Camera camera) where T : BaseScene
    {
        BaseScene scene = GetScene<T>();
        if (scene == null)
        {
            return;
        }

        scene.SetViewActive(true);
        scene.m_canvas.GetComponent<Canvas>().worldCamera = camera;
    }

    public void CloseScene<T>() where T : BaseScene
    {
        BaseScene scene = GetScene<T>();
        if (scene == null)
        {
            return;
        }

        scene.SetViewActive(false);
        if (!scene.IsKeepInscene())
        {
            // The BaseScene sits on a child, so the parent, the instantiated prefab root, is what
            // gets destroyed.
            Destroy(scene.transform.parent.gameObject);
            m_scenes.Remove(scene);
        }
    }

    private void CloseAllScene()
    {
        // Walks backwards so that removing an entry does not skip the one after it.
        for (int i = m_scenes.Count - 1; i >= 0; --i)
        {
            m_scenes[i].SetViewActive(false);

            if (!m_scenes[i].IsKeepInscene())
            {
                Destroy(m_scenes[i].transform.parent.gameObject);
                m_scenes.Remove(m_scenes[i]);
            }
        }
    }

    public T GetScene<T>() where T : BaseScene
    {
        // Exact type match, so a subclass of T is not found and a new T is loaded instead.
        BaseScene scene = m_scenes.Find(x => x.GetType() == typeof(T));
        if (scene == null)
        {
            return LoadScene<T>();
        }

        return scene as T;
    }

    /// <summary>
    /// The last loaded scene that matches; a screen loaded later is shown above earlier ones.
    /// </summary>
    public BaseScene FindLastScene(System.Predicate<BaseScene> match)
    {
        return m_scenes.FindLast(match);
    }

    private T LoadScene<T>() where T : BaseScene
    {
        GameObject scene = GameObject.Instantiate(Resources.Load("Prefabs/Scenes/" + typeof(T).Name), this.transform, true) as GameObject;
        scene.name = typeof(T).Name;
        // Main camera is only a default; GoToScene and PopUpScene replace it with the camera they
        // are given.
        scene.GetComponentInChildren<Canvas>(true).worldCamera = Camera.main;

        BaseScene baseScene = scene.GetComponentInChildren<BaseScene>();
        baseScene.m_canvas.SetActive(false);
        m_scenes.Add(baseScene);
        return baseScene as T;
    }
}
