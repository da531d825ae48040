/*
 * Serializable settings for a left and right control surface pair. It holds inspector-edited
 * limit, roll and pitch angle pairs, per-side reverse switches and the two child objects, plus
 * hidden runtime angles and default rotations for each side.
 */
using UnityEngine;
using System;

using System.Xml.Serialization;

using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class AileronDeta
{
	
	
	/// <summary>
	/// Range only clamps the inspector slider to 0–60; values assigned from code are not clamped.
	/// </summary>
	[Range(0,60)]
	public float limitAngleUp = 20;
	[Range(0,60)]
	public float limitAngleDown = 20;

	[Space]

	[Range(0,60)]
	public float roolAngleUp = 20;
	[Range(0,60)]
	public float roolAngleDown = 20;
	

	[Space]

	[Range(0,60)]
	public float pitchAngleUp;
	[Range(0,60)]
	public float pitchAngleDown;
   
	
	[Space]
	
	public Reverse reverse;
	[Serializable]
	public class Reverse
	{
		public bool wingLeft;
		public bool wingRight;
	}

	[Space]

	public Childs childs;
	[Serializable]
	public class Childs
	{
		public GameObject	wingLeft;	 	 	   	 
		public GameObject	wingRight;



		
	}
	
	[HideInInspector]
	public float angleL;
	[HideInInspector]
	public float angleR;

	[HideInInspector]
	public Vector3 defaultRotL;
	[HideInInspector]
	public Vector3 defaultRotR;
}
