/*
 * Mutes the AudioSource on its own object when flg is false and unmutes it when flg is true.
 */
using UnityEngine;

public class BgScroll : MonoBehaviour {

	// BGMのミュート切り替え
	public void ChangeSound (bool flg) {
		GetComponent<AudioSource> ().mute = !flg;
	}
}
