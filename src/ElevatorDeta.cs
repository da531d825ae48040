/*
 * Serializable elevator settings for a left and right surface: limit, pitch and roll angle pairs
 * with defaults, an AoAResponse switch, per-side reverse flags and child objects, and hidden
 * runtime angles and default rotations for each side.
 */
using UnityEngine;
using System;

using System.Xml.Serialization;

using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class ElevatorDeta
{
	
	[Range(0,60)]
	public float limitAngleUp = 20;
	[Range(0,60)]
	public float limitAngleDown = 20;

	[Space]

	[Range(0,60)]
	public float pitchAngleUp = 15;
	[Range(0,60)]
	public float pitchAngleDown = 15;

	[Space]

	[Range(0,60)]
	public float roolAngleUp = 15;
	[Range(0,60)]
	public float roolAngleDown = 15;

	[Space]

	public bool AoAResponse = true;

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
	
	/// <summary>
	/// These are hidden from the inspector, but they are public and still serialized, and they hold
	/// per-side state rather than designer settings.
	/// </summary>
	[HideInInspector]
	public float angleL;
	[HideInInspector]
	public float angleR;

	[HideInInspector]
	public Vector3 defaultRotL;
	[HideInInspector]
	public Vector3 defaultRotR;
}
