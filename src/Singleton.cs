/*
 * Lazily finds the single scene object of type T and caches it in a static field shared per T.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;
    /// <summary>
    /// Returns the instance of this singleton.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                // Searches only while the cache is null, which includes a destroyed cached object
                // under Unity's null check.
                instance = (T)FindObjectOfType(typeof(T));

                // When none exists, logs and returns null.
                if (instance == null)
                {
                    Debug.Log("An instance of " + typeof(T) +
                       " is needed in the scene, but there is none.");
                }
            }

            return instance;
        }
    }
}
