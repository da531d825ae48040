/*
 * Applies the MyAccount real-time shadow and light settings to an attached Light. Start caches its
 * authored shadow mode, and Update reapplies both settings every frame, so later changes to
 * MyAccount take effect.
 */
using UnityEngine;

using System.Xml.Serialization;


public class LightSetting : Common
{
    public bool IsAlwaysUseLight = false;
    public bool IsAlwaysUseShadow = false;
	
   private LightShadows lightShadows;

	#region = Start =
	void	Start ()
	{
		// Without a Light component, both Start and Update do nothing.
		if(this.GetComponent<Light>() != null)
		{
			// The shadow mode is cached before any change, so Update can restore the authored
			// shadows once real-time shadows are back on.
			lightShadows = this.GetComponent<Light>().shadows;

			if(MyAccount.realTimeShadow == false && IsAlwaysUseShadow == false)
			{
				this.GetComponent<Light>().shadows = LightShadows.None;	
			}

			if(MyAccount.realTimeLight == false && IsAlwaysUseLight == false)
			{

				this.GetComponent<Light>().enabled = false;

			}
		}
	}
	#endregion
		
	#region = Update =
	void	Update ()
	{
		if(this.GetComponent<Light>() != null)
		{
			if(MyAccount.realTimeShadow == false && IsAlwaysUseShadow == false)
			{
				this.GetComponent<Light>().shadows = LightShadows.None;	
			}
			else
			{
				this.GetComponent<Light>().shadows = lightShadows;
			}

			if(MyAccount.realTimeLight == false && IsAlwaysUseLight == false)
			{

				this.GetComponent<Light>().enabled = false;

			}
		}
	}
	#endregion
}
