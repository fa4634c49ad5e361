/*
 * Any collider entering this trigger activates pathar, whatever its tag or name.
 */
using UnityEngine;

public class stones : MonoBehaviour
{
	public GameObject pathar;

	private void Start()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		pathar.SetActive(true);
	}
}
