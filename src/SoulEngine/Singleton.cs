using UnityEngine;

namespace SoulEngine
{
    /// <summary>
    /// One instance of a plain class, made on first use.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static T instance;
        public static T Instance => instance ??= new T();
    }

    /// <summary>
    /// One instance of a component, on its own GameObject that is kept across scenes.
    /// </summary>
    public class UnitySingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<T>();
                }
                return instance;
            }
        }
    }
}
