/*
 * Serializable air-brake settings: one shared upper angle limit and an array of entries, each with
 * its own reverse switch, child object, and hidden runtime angle and default rotation.
 */
using UnityEngine;
using System;

using System.Xml.Serialization;

using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class AirBrakeDeta
{
	
	[Range(0,90)]
	public float limitAngleUp = 45;

	[Space]
	
	public Data[] data;
	[Serializable]
	public class Data
	{
		public Reverse reverse;
		[Serializable]
		public class Reverse
		{
			public bool wing;

		}

		[Space]

		public Childs childs;
		[Serializable]
		public class Childs
		{
			public GameObject	wing;

			
		}
		
		[HideInInspector]
		public float angle;

		[HideInInspector]
		public Vector3 defaultRot;
	}
	
}
