/*
 * Fades an image to opaque and back with coroutines that restart themselves. fadeOut raises alpha
 * by 0.1 every 0.07 seconds until it reaches 1, waits 0.3 seconds, then fadeIn lowers it every
 * 0.15 seconds until 0. Audio stays paused and onetime stays true throughout.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class fade_script : MonoBehaviour
{
	[HideInInspector]
	public float tranparancy;

	public GameObject fadeImg;

	public GameObject gamePlayScript;

	[HideInInspector]
	public float tranparancy1 = 1f;

	private void Start()
	{
	}

	public IEnumerator fadeOut()
	{
		fadeImg.SetActive(true);
		gamePlayScript.GetComponent<GamePlayScript>().onetime = true;
		AudioListener.pause = true;
		yield return new WaitForSeconds(0.07f);
		Color color = fadeImg.GetComponent<Image>().color;
		tranparancy += 0.1f;
		color.a = tranparancy;
		fadeImg.GetComponent<Image>().color = color;
		if (fadeImg.GetComponent<Image>().color.a < 1f)
		{
			// Each step starts a new coroutine and ends this one, so the caller's handle finishes
			// after the first step.
			StartCoroutine(fadeOut());
			yield break;
		}
		yield return new WaitForSeconds(0.3f);
		StartCoroutine(fadeIn());
	}

	private IEnumerator fadeIn()
	{
		yield return new WaitForSeconds(0.15f);
		Color color = fadeImg.GetComponent<Image>().color;
		tranparancy1 -= 0.1f;
		color.a = tranparancy1;
		fadeImg.GetComponent<Image>().color = color;
		if (fadeImg.GetComponent<Image>().color.a > 0f)
		{
			StartCoroutine(fadeIn());
			yield break;
		}
		if (!GameManager.Instance.FadeProcess)
		{
			GameManager.Instance.FadeProcess = true;
			// The counters are reset only when FadeProcess was false; otherwise they keep their
			// end values for the next fade.
			tranparancy = 0f;
			tranparancy1 = 1f;
		}
		fadeImg.SetActive(false);
		gamePlayScript.GetComponent<GamePlayScript>().onetime = false;
		AudioListener.pause = false;
	}
}
