using UnityEngine;

public class KillRock : MonoBehaviour {

	public RockController _rockController;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider enter)
	{
		// Only the player triggers it, and the collider is turned off so StopRock runs once.
		if (enter.gameObject.tag != "Player")
			return;

		Debug.Log ("me " + gameObject.name);
		gameObject.GetComponent<BoxCollider> ().enabled = false;
		_rockController.StopRock ();
	}
}
