/*
 * Base for single-instance MonoBehaviour managers reached through Instance. Awake keeps the first
 * instance, destroys a later duplicate's GameObject before its AwakeManager can run, and by
 * default keeps the survivor across scene loads. OnDestroy clears Instance only when the surviving
 * instance goes.
 */
using UnityEngine;

namespace AlvoLor.Core
{
    public class Manager<T> : MonoBehaviour where T : Manager<T>
    {
        protected static T instance;

        public static T Instance
        {
            get { return instance; }
        }

        protected virtual void Awake()
        {
            if (instance != null && instance != this)
            {
                Destroy(gameObject);
                return;
            }

            instance = (T)this;
            if (IsPersistentManager())
            {
                DontDestroyOnLoad(gameObject);
            }
            AwakeManager();
        }

        protected virtual void Start()
        {
            StartManager();
        }

        protected virtual void AwakeManager()
        {
        }

        protected virtual void StartManager()
        {
        }

        protected virtual void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        /// <summary>
        /// Return false in a subclass to let the manager be unloaded with its scene.
        /// </summary>
        public virtual bool IsPersistentManager()
        {
            return true;
        }
    }
}
