/*
 * Keeps one global sound switch, and PlaySe plays a clip loaded from Resources/Sounds by name only
 * while that switch is on.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static bool isSound = true;

	public static void PlaySe (string name) {
		if (isSound) {
			AudioSource.PlayClipAtPoint (Resources.Load ("Sounds/" + name) as AudioClip, Vector3.zero);
		}
	}

	public static void IsSoundChange (bool flg) {
		isSound = flg;
	}
}
