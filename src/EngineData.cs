/*
 * Serializable engine settings: shared vertical and horizontal angle limits, a nozzle scale limit
 * and a throttleResponse switch sit beside the data array. Each array entry groups eight reverse
 * flags, the burner, glow and nozzle objects, eight paddle child objects, and its own hidden
 * runtime geometry, scales, angles and default rotations.
 */
using UnityEngine;
using System;

using System.Xml.Serialization;

using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class EngineData
{
	
	/// <summary>
	/// Range only limits the inspector slider to 0–45; code can still assign larger values.
	/// </summary>
	[Range(0,45)]
	public float limitAngleVertical = 15;
	[Range(0,45)]
	public float limitAngleHorizontal = 15;

	[Space]
	
	public float limitNozzleScale = 1.3f;
		
	public bool throttleResponse = false;

	[Space]
	
	public Data[] data;
	[Serializable]
	public class Data
	{
		/// <summary>
		/// The eight reverse flags match the eight paddle children one to one: over, under, left,
		/// right and the four diagonals.
		/// </summary>
		public Reverse reverse;
		[Serializable]
		public class Reverse
		{
			public bool wingOver;
			public bool wingUnder;
			public bool wingLeft;
			public bool wingRight;
			public bool wingOverLeft;
			public bool wingOverRight;
			public bool wingUnderLeft;
			public bool wingUnderRight;

		}

		[Space]

		public Childs childs;
		[Serializable]
		public class Childs
		{
			public GameObject	burnerInner;	 	 	   	 
			public GameObject	burner;	 	 	   	 
			public GameObject	innerRed;	 	 	   	 
			public GameObject	innerBlue;
			public GameObject	outsideRed;
			public GameObject	outsideBlue;
			public GameObject	nozzle;
			public GameObject	paddleOver;
			public GameObject	paddleUnder;
			public GameObject	paddleLeft;
			public GameObject	paddleRight;
			public GameObject	paddleOverLeft;
			public GameObject	paddleOverRight;
			public GameObject	paddleUnderLeft;
			public GameObject	paddleUnderRight;

			
		}
		
		[HideInInspector]
		public GameObject	turbineSEMaker;
		[HideInInspector]
		public GameObject	burnerSEMaker;

		[HideInInspector]
		public Vector3 nozzleCenterPos;
		[HideInInspector]
		public Vector3 nozzleCenterEndPos;
		[HideInInspector]
		public float nozzleRadius;

		[HideInInspector]
		public Vector3 defaultRotBurner;
		[HideInInspector]
		public Vector3 defaultScaleBurner;
		/// <summary>
		/// Both burner scales start at 1, while every other hidden number in an entry starts at 0.
		/// </summary>
		[HideInInspector]
		public float burnerScale = 1;
		[HideInInspector]
		public float burnerLengthScale = 1;

		[HideInInspector]
		public float angleBurnerX;
		[HideInInspector]
		public float angleBurnerY;

		/// <summary>
		/// There is one current angle per paddle, in the same order as the paddle children and
		/// their default rotations below.
		/// </summary>
		[HideInInspector]
		public float anglePaddleO;
		[HideInInspector]
		public float anglePaddleU;
		[HideInInspector]
		public float anglePaddleL;
		[HideInInspector]
		public float anglePaddleR;

		[HideInInspector]
		public float anglePaddleOL;
		[HideInInspector]
		public float anglePaddleOR;
		[HideInInspector]
		public float anglePaddleUL;
		[HideInInspector]
		public float anglePaddleUR;


		[Space]
		[HideInInspector]
		public Vector3 defaultRotPaddleO;
		[HideInInspector]
		public Vector3 defaultRotPaddleU;
		[HideInInspector]
		public Vector3 defaultRotPaddleL;
		[HideInInspector]
		public Vector3 defaultRotPaddleR;

		[HideInInspector]
		public Vector3 defaultRotPaddleOL;
		[HideInInspector]
		public Vector3 defaultRotPaddleOR;
		[HideInInspector]
		public Vector3 defaultRotPaddleUL;
		[HideInInspector]
		public Vector3 defaultRotPaddleUR;
	}
	
}
