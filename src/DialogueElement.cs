/*
 * Serializable data that pairs dialogue text with a voice clip, plus an array of such pairs.
 */
using UnityEngine;

[System.Serializable]
public class dialogueElement {
	public string content = "dialogue content";
	public AudioClip voiceClip;
}

[System.Serializable]
public class dialogueGroup {
	public dialogueElement[] elements;
}
