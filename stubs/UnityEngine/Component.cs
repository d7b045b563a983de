// Stand-in for the Unity engine (a host, not rebuilt): Component, Behaviour, MonoBehaviour, Transform.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObject_;
        internal bool awoken_;
        internal bool started_;

        public GameObject gameObject { get { return gameObject_; } }
        public Transform transform { get { return gameObject_.transform; } }
        public string tag { get { return gameObject_.tag; } set { gameObject_.tag = value; } }
        public override string name { get { return gameObject_.name; } set { gameObject_.name = value; } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public T GetComponent<T>()
        {
            return gameObject_.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject_.GetComponentsInChildren<T>();
        }

        internal void DestroyComponent()
        {
            if (destroyed_) return;
            if (awoken_ && gameObject_.activeInHierarchy && this is Behaviour && ((Behaviour)this).enabled) Host.Call(this, "OnDisable", null);
            if (awoken_) Host.Call(this, "OnDestroy", null);
            destroyed_ = true;
            gameObject_.components_.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string method, float time)
        {
            Host.invokes_.Add(new Host.Invocation { target = this, method = method, due = Time.time + time, rate = -1f });
        }

        public void InvokeRepeating(string method, float time, float rate)
        {
            Host.invokes_.Add(new Host.Invocation { target = this, method = method, due = Time.time + time, rate = rate });
        }

        public bool IsInvoking(string method)
        {
            return Host.invokes_.Exists(invocation => invocation.target == this && invocation.method == method);
        }

        public void CancelInvoke(string method)
        {
            Host.invokes_.RemoveAll(invocation => invocation.target == this && invocation.method == method);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children_ = new List<Transform>();
        private Transform parent_;

        // World position only: a child does not follow its parent.
        public Vector3 position { get; set; }

        public Transform parent
        {
            get { return parent_; }
            set
            {
                if (parent_ != null) parent_.children_.Remove(this);
                parent_ = value;
                if (value != null) value.children_.Add(this);
            }
        }

        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }
    }
}
