/*
 * On the first collision with an object tagged "gameover", sets the shared gameover flag. If the
 * round was neither won nor timed out, it resets the timer and slides the GameOver panel in, then
 * shows an ad. Two seconds later it pauses audio and game time.
 */
using UnityEngine;
using System.Collections;

public class CollisionScript : MonoBehaviour {

	private bool onetime;
	
	void Start () 
	{
		onetime = false;
	}

	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "gameover" && !onetime)
		{
			// Set first so that later collisions with gameover objects are ignored for the life of
			// this component.
			onetime = true;
			GameManager.Instance.gameover = true;
			if (!GameManager.Instance.win && !GameManager.Instance.timeover)
			{
				GameObject.Find ("TimerBg").GetComponent<GamePlayScript> ().ColorChangeToZero ();
				iTween.MoveTo(GameObject.Find("GameOver"),iTween.Hash("x",0f, "y" ,0f , "time",1f, "islocal",true,"easetype",iTween.EaseType.linear,"oncomplete","showUnityAd","oncompletetarget",this.gameObject));
			}
			// The wait counts scaled seconds, so the freeze comes after the 1-second panel slide
			// has had time to finish.
			StartCoroutine(TimeZero());
		}
	}

	IEnumerator TimeZero()
	{
		yield return new WaitForSeconds(2f);
		AudioListener.pause = true;
		Time.timeScale =0f;
	}

	void showUnityAd()
	{
		TsAdsManager.ShowUnityAd ();
	}
	

}
