/*
 * Gives this object an elastic squash. It plays a quick 0.3-second ping-pong scale to 0.8 by 0.9,
 * and its oncomplete callback starts a slower 0.9 by 0.8 ping-pong.
 */
using UnityEngine;

public class jellyeffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		iTween.ScaleTo(this.gameObject,iTween.Hash("x",0.8f, "y",0.9f, "time",0.3f,"easetype",iTween.EaseType.easeOutElastic,"loopType",iTween.LoopType.pingPong , "oncomplete","scaleeffect","oncompletetarget",this.gameObject));
	}

	/// <summary>
	/// iTween calls this by name through oncomplete. Only the x and y scale change.
	/// </summary>
	void scaleeffect()
	{
		iTween.ScaleTo(this.gameObject,iTween.Hash("x",0.9f, "y",0.8f, "time",0.8f,"easetype",iTween.EaseType.easeOutElastic,"loopType",iTween.LoopType.pingPong));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
