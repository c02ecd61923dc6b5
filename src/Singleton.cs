/*
 * Returns a cached instance of T, creating it on first use as a component on a new GameObject
 * named after the type.
 */
using UnityEngine;

namespace Utils
{
    /// <summary>
    /// 单例组件：第一次取用时创建挂着该组件的GameObject，Update等由引擎调用
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        private static T _instance;

        public static T getInstance()
        {
            // Unity's null check is also true for a destroyed component, so a destroyed instance
            // gets replaced.
            if (_instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                _instance = go.AddComponent<T>();
            }
            return _instance;
        }
    }
}
