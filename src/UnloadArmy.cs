/*
 * At start, slides this object 25 units toward higher x at speed 3.
 */
using UnityEngine;

public class UnloadArmy : MonoBehaviour {

	void Start () {

		iTween.MoveTo(this.gameObject,iTween.Hash("x", this.gameObject.transform.position.x + 25f, "speed",3f,"easetype",iTween.EaseType.linear));

	}
	
}
