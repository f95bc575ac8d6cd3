using UnityEngine;

namespace CommonFramework.Runtime
{
    /// <summary>
    /// One live instance of T: the one placed in the loaded scene when there is one, else a new one.
    /// What CreateInstance makes is kept across scene loads; a destroyed instance is never handed out.
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                }
                if (instance == null)
                {
                    CreateInstance();
                }
                return instance;
            }
        }

        public static void CreateInstance()
        {
            if (instance != null)
            {
                return;
            }
            var go = new GameObject(typeof(T).Name);
            instance = go.AddComponent<T>();
            DontDestroyOnLoad(go);
        }
    }
}
