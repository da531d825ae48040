/*
 * Serializable canard settings: roll, limit and pitch angle pairs, an AoAResponse switch, per-side
 * reverse flags, the two child objects, and hidden runtime angles and default rotations for each
 * side.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class CanardDeta
{
	
	/// <summary>
	/// These roll angles have no initializer, so they start at zero unless they are set in the
	/// inspector.
	/// </summary>
	[Range(0,60)]
	public float roolAngleUp;
	[Range(0,60)]
	public float roolAngleDown;
	[Range(0,60)]
	public float limitAngleUp = 20;
	[Range(0,60)]
	public float limitAngleDown = 60;
	[Range(0,60)]
	public float pitchAngleUp = 15;
	[Range(0,60)]
	public float pitchAngleDown = 20;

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
	
	[HideInInspector]
	public float angleL;
	[HideInInspector]
	public float angleR;

	[HideInInspector]
	public Vector3 defaultRotL;
	[HideInInspector]
	public Vector3 defaultRotR;
}
