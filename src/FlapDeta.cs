/*
 * Serializable flap settings for a left and right surface: limit, pitch and roll angle pairs, a
 * separate flapAngleDown with a startOpenSpeed value, per-side reverse flags and child objects,
 * and hidden runtime angles and default rotations for each side.
 */
using UnityEngine;
using System;

using System.Xml.Serialization;

using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class FlapDeta
{
	
	
	[Range(0,60)]
	public float limitAngleUp = 20;
	[Range(0,60)]
	public float limitAngleDown = 30;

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
    [Range(0, 60)]
    public float flapAngleDown = 30;
    /// <summary>
    /// startOpenSpeed has no Range attribute, so the inspector accepts any value, including a
    /// negative one.
    /// </summary>
    public float startOpenSpeed = 350;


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
