/*
 * Serializable rudder settings for a left and right surface: limit, pitch, roll and yaw angle
 * pairs, a single brakeAngleDown, per-side reverse flags and child objects, and hidden runtime
 * angles and default rotations for each side.
 */
using UnityEngine;
using System;

using System.Xml.Serialization;

using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class RudderDeta
{
	[Range(0,60)]
	public float limitAngleUp = 30;
	[Range(0, 60)]
	public float limitAngleDown = 20;

	/// <summary>
	/// The pitch and roll pairs have no initializers and start at zero, while the limit, yaw and
	/// brake angles have defaults.
	/// </summary>
	[Space]

	[Range(0,60)]
	public float pitchAngleUp;
	[Range(0,60)]
	public float pitchAngleDown;

	[Space]

	[Range(0, 60)]
	public float roolAngleUp;
	[Range(0, 60)]
	public float roolAngleDown;

	[Space]

	[Range(0, 60)]
	public float yawAngleUp = 20;
	[Range(0, 60)]
	public float yawAngleDown = 20;

	[Space]

	[Range(0,60)]
	public float brakeAngleDown = 30;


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
