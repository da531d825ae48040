using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The radio lines of a mission, filled in the Inspector and read by index.
/// </summary>
public class VoiceMessagePool : ScriptableObject
{
	[System.Serializable]
	public class VoiceMessageData
	{
		public Color color;		// window colour (clear by default)
		public string speaker;
		public string message;	// a literal "\n" becomes one line break
		public AudioClip voice;	// null: the window time follows the message length
	}

	public List<VoiceMessageData> voiceMessages;

	public VoiceMessageData GetVoiceMessageAtIndex(int index)
	{
		return voiceMessages[index];
	}
}
