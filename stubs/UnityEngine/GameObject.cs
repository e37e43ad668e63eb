// Stands in for Unity's GameObject: components, tag/layer, SetActive cascade, look-ups.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool self = true, keep, template, templateActive;
        internal readonly long id;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            id = ++Engine.ids;
            transform = rect ? new RectTransform() : new Transform();
            transform.go = this;
            comps.Add(transform);
            Engine.all.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => template ? templateActive : self;
        public bool activeInHierarchy => self && !destroyed && (transform.par == null || transform.par.go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (template) { templateActive = value; return; }
            if (self == value || destroyed) return;
            bool was = activeInHierarchy;
            self = value;
            if (was != activeInHierarchy) Engine.Propagate(this, !was);
        }

        public bool CompareTag(string t) => tag == t;

        public T GetComponent<T>()
        {
            foreach (var c in comps) if (c is T t && !c.destroyed) return t;
            return default;
        }
        public T[] GetComponents<T>() => comps.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            void Walk(GameObject g)
            {
                if (!includeInactive && !g.activeInHierarchy) return;
                list.AddRange(g.GetComponents<T>());
                foreach (var k in g.transform.kids) Walk(k.go);
            }
            Walk(this);
            return list.ToArray();
        }
        /// <summary>
        /// Parents are checked whether they are active or not, unlike Unity, whose
        /// GetComponentInParent without includeInactive skips components on inactive GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.par)
            {
                var c = t.go.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transform is RectTransform)) ToRect();
                return transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            if (c is MonoBehaviour mb && !Engine.loading && activeInHierarchy) Engine.Wake(mb);
            return c;
        }

        // Adding a RectTransform replaces the Transform, as in Unity.
        void ToRect()
        {
            var old = transform;
            var rt = new RectTransform { go = this, lp = old.lp, lr = old.lr, ls = old.ls, par = old.par, kids = old.kids };
            if (old.par != null) old.par.kids[old.par.kids.IndexOf(old)] = rt;
            foreach (var k in rt.kids) k.par = rt;
            comps[0] = transform = rt;
            old.destroyed = true;
        }

        public static GameObject Find(string name) => Engine.Find(name);
        /// <summary>
        /// A tag that was never defined just gives null here, and an empty array from
        /// FindGameObjectsWithTag, unlike Unity, which throws a UnityException for an undefined
        /// tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }
}
