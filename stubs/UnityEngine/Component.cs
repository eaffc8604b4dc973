// Stand-in for Unity's Component and Behaviour, written for this project.

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started, enableSent;   // Awake ran; Start ran; OnEnable sent and no OnDisable since

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag => go.tag;

        public override string name
        {
            get => go != null ? go.name : base.name;
            set { if (go != null) go.name = value; else base.name = value; }
        }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        // Changing it sends OnEnable/OnDisable (to scripts) when the object is active.
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                EngineLoop.Reconcile(this);
            }
        }
    }
}
