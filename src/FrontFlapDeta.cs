/*
 * Serializable front flap settings: limit angles, a flapAngleDown and startOpenSpeed, per-side
 * reverse flags and child objects, and hidden runtime angles and default rotations for each side.
 */
using UnityEngine;
using System;

using System.Xml.Serialization;

using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class FrontFlapDeta
{
	
	/// <summary>
	/// limitAngleUp has no initializer, so it starts at zero, unlike limitAngleDown, which starts
	/// at 30.
	/// </summary>
	[Range(0,60)]
    public float limitAngleUp;
    [Range(0,60)]
    public float limitAngleDown = 30;
    [Range(0, 60)]
    public float flapAngleDown = 30;
    public float startOpenSpeed = 350;
   
	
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
