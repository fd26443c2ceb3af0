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
			int score = attachFishPoint ? attachFishPoint.count : 0;
			stream.SendNext(score);
		}
		// recieve
		else
		{
			int recvScore = (int)stream.ReceiveNext ();
			if (attachFishPoint != null) {
				attachFishPoint.count = recvScore;
			}
		}
	}
}
