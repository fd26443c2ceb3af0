/*
 * Keeps the fish count of the first child's AttachFishPoint in step over Photon: the owner writes
 * it on each serialization pass, and other clients overwrite their local count with the value they
 * receive.
 */
using UnityEngine;

public class FishSerealizer : Photon.MonoBehaviour {

	AttachFishPoint attachFishPoint;

	// Use this for initialization
	void Start () {
		attachFishPoint = transform.GetChild (0).GetComponent<AttachFishPoint> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (attachFishPoint == null) {
			attachFishPoint = transform.GetChild (0).GetComponent<AttachFishPoint> ();
		}
	}

	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		// write
		if (stream.isWriting)
		{
			// Sends 0 while the point is missing, so readers still get one int.
			stream.SendNext(attachFishPoint ? attachFishPoint.count : 0);
		}
		// recieve
		else
		{
			int recvFishCount = (int)stream.ReceiveNext ();
			if (attachFishPoint != null) {
				attachFishPoint.count = recvFishCount;
			}
		}
	}
}
