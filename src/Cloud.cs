/*
 * On start, an active object turns itself off when real-time shadows are off in MyAccount, unless
 * IsAlwaysUseCloud is set.
 */
using UnityEngine;

using System.Xml.Serialization;


public class Cloud : Common
{
    public bool	IsAlwaysUseCloud = false;

	#region = Start =
	void	Start ()
	{
		if(this.gameObject.activeSelf)
		{
			if(MyAccount.realTimeShadow == false && IsAlwaysUseCloud == false)
			{
				this.gameObject.SetActive(false);
			}

		}
	}
	#endregion
		
	#region = Update =
	void	Update ()
	{
		
	}
	#endregion
}
