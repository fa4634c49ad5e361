/*
 * When a Player-tagged collider enters this trigger before a win, the game ends: the camera stops
 * following, the GameOver panel slides in and shows an ad when the slide completes, and time
 * freezes a second later.
 */
using System.Collections;
using UnityEngine;

public class WaterGameOver : MonoBehaviour
{
	public RCCCarCamera cam;
	public GameObject water_effect;

	private void Start()
	{
	}

	private void OnTriggerEnter(Collider other)
	{
		if (!GameManager.Instance.win && other.transform.tag == "Player")
		{
			GameManager.Instance.gameover = true;
			cam.playerCar = null;
			GameObject.Find("TimerBg").GetComponent<GamePlayScript>().ColorChangeToZero();
			iTween.MoveTo(GameObject.Find("GameOver"), iTween.Hash("x", 0f, "y", 0f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "showUnityAd", "oncompletetarget", this.gameObject));
			StartCoroutine(TimeZero());
		}
	}

	private IEnumerator TimeZero()
	{
		// The one-second wait lets the half-second slide finish before time stops.
		yield return new WaitForSeconds(1f);
		AudioListener.pause = true;
		Time.timeScale = 0f;
	}

	private void showUnityAd()
	{
		TsAdsManager.ShowUnityAd();
	}
}
