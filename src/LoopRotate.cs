/*
 * Spins this object without end around z, adding 1080 degrees per loop.
 */
using UnityEngine;

public class LoopRotate : MonoBehaviour
{


	void Start ()
	{
		iTween.RotateAdd(this.gameObject,iTween.Hash("z",-1080f,"loopType",iTween.LoopType.loop,"speed",30f,"easeType",iTween.EaseType.linear));
	}
	

	void Update ()
	{
	
	}
}
