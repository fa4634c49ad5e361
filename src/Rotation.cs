using UnityEngine;

public class Rotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Three full turns on y, restarting from the start rotation each loop.
		iTween.RotateAdd(this.gameObject,iTween.Hash("y",-1080f,"loopType",iTween.LoopType.loop,"speed",60f,"easeType",iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
