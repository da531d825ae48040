/*
 * Persists across scenes and calls Controller.AxisStateUpdate once every frame.
 */
using UnityEngine;

public class InputSpecialAxisState : Common
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

	
    void Update()
    {
        Controller.AxisStateUpdate();
    }

}
