using UnityEngine;
using UnityEngine.UI;

public class ScoreBord : MonoBehaviour {

	Text text;

	public string score_pref = "YOUR SCORE\n";

	// Use this for initialization
	void Awake () {
		text = GetComponent<Text> ();
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		// Stays 0 when no locally owned player with a PlayerController exists.
		int food = 0;

		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		foreach (GameObject p in players) {
			PhotonView photonView = p.GetComponent<PhotonView> ();
			// Other clients' players are tagged Player too; only the one owned here is scored.
			if (photonView && photonView.isMine)
			{
				PlayerController playerController = p.GetComponent<PlayerController>();
				if (playerController) {
					food = playerController.Food;
				}
			}
		}
		text.text = score_pref + " " + food;
	}
}
