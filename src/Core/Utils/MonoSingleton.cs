using UnityEngine;

namespace Core.Utils
{
    /// <summary>
    /// Holds the one instance of T, made on a new GameObject at the first call.
    /// </summary>
    public static class MonoSingleton<T> where T : MonoBehaviour
    {
        private static T s_instance;

        public static U GetTypedInstance<U>() where U : T, new()
        {
            if (s_instance == null)
            {
                s_instance = new GameObject(typeof(U).Name).AddComponent<U>();
            }
            return (U)s_instance;
        }
    }
}
