/*
 * On the first entry by an object named Colliders, g_name rotates to -50 degrees on x over two
 * seconds.
 */
using UnityEngine;

public class gateScript : MonoBehaviour
{
	public GameObject g_name;

	public Vector3 g_rot;

	private bool firstTime;

	private void Start()
	{
		firstTime = false;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.transform.name == "Colliders" && !firstTime)
		{
			iTween.RotateTo(g_name, iTween.Hash("x", -50f, "time", 2f, "easetype", iTween.EaseType.linear));
			firstTime = true;
		}
	}
}
