/*
 * Serializable gear state. Each call sets the GearDown animator bool, shows or hides the gear
 * object, and records the result in isOpen. The Immediate variants first jump the animator
 * straight to a named state, while the plain variants only change the bool.
 */
using UnityEngine;
using System;

using System.Xml.Serialization;

using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class GearData
{
	public GameObject gear;
	public Animator gearAnimator;

    /// <summary>
    /// This field is serialized for the inspector but is read-only to other code through IsOpen,
    /// and only the four methods below change it.
    /// </summary>
    [SerializeField]
    private bool isOpen;
    
    public bool IsOpen
    {
        get
        {
            return isOpen;
        }
    }

    public void DownImmediate()
    {
        if (gearAnimator != null)
        {
            gearAnimator.Play("GearOpend");
            gearAnimator.SetBool("GearDown", true);
        }

        // The null checks let each method still run when the gear object or the animator is
        // unassigned.
        if (gear != null && gear.activeSelf == false)
        {
            gear.SetActive(true);
        }

        isOpen = true;
    }

    public void Down()
    {
        if (gearAnimator != null)
        {
            gearAnimator.SetBool("GearDown", true);
        }

        if (gear != null && gear.activeSelf == false)
        {
            gear.SetActive(true);
        }

        isOpen = true;
    }
    public void UpImmediate()
    {
        if (gearAnimator != null)
        {
            gearAnimator.Play("GearClosed");
            gearAnimator.SetBool("GearDown", false);
        }

        if (gear != null && gear.activeSelf == true)
        {
            gear.SetActive(false);
        }
        isOpen = false;
    }

    public void Up()
    {
        if (gearAnimator != null)
        {
            gearAnimator.SetBool("GearDown", false);
        }

        if (gear != null && gear.activeSelf == true)
        {
            gear.SetActive(false);
        }
        isOpen = false;
    }
}
