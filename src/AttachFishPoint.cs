/*
 * Holds a fish count, starting at zero, which Program.Fish reads from a player's first child.
 */
using UnityEngine;

public class AttachFishPoint : MonoBehaviour {

	public int count = 0;
}
