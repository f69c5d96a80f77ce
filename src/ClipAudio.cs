/*
 * Serializable pairing of an id with the clips it selects.
 */
using UnityEngine;

[System.Serializable]
public class ClipAudio {

	public string							id;
	public AudioClip[]				audioClips;

	public override string ToString ()
	{
		return "ClipAudio [" + id + "] " + audioClips.Length;
	}
}
