/*
 * Lets code without its own MonoBehaviour run coroutines. On first use it creates a GameObject
 * carrying this component, keeps it across scene loads, and starts routines on it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Coroutine manager.
/// </summary>
public class CoroutineManager : MonoBehaviour
{
    #region Instance
    static CoroutineManager instance;
    public static CoroutineManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject ("CoroutineManager").AddComponent<CoroutineManager> ();
                DontDestroyOnLoad (instance.gameObject);
            }

            return instance;
        }
    }
    #endregion

    #region public static Coroutine Start (IEnumerator routine)
    /// <summary>
    /// Start the specified routine.
    /// </summary>
    public static Coroutine Start (IEnumerator routine)
    {
        return (Instance.StartCoroutine (routine));
    }
    #endregion

    #region public static void Stop(IEnumerator routine)
    /// <summary>
    /// Stop the specified routine.
    /// </summary>
    public static void Stop (IEnumerator routine)
    {
        // Reads the field rather than Instance, so Start must have run before Stop. Pass the same
        // IEnumerator object that was given to Start.
        instance.StopCoroutine (routine);
    }
    #endregion
}
