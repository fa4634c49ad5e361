/*
 * Sets up and times one gameplay level. PlayerPrefs "levelConditions" picks the countdown length,
 * the start spots of the vehicle and delivery point, which LPlay objects appear and which vehicle
 * is driven: Player[1] on levels 5 and 6, Player[0] otherwise. Update counts down only while
 * onetime is false and, once the count drops below one, shows the TimeOver panel a single time and
 * stops game time a second later. ColorChangeToZero and ColorChangeToOne hide and restore the
 * driving HUD and pause and resume the countdown; DeliveryPointScript calls them around each
 * delivery stage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GamePlayScript : MonoBehaviour {

	/// <summary>
	/// Countdown pause flag: while true, Update leaves Count alone. ColorChangeToZero sets it and
	/// ColorChangeToOne clears it.
	/// </summary>
	[HideInInspector]
	public bool onetime;
	
	public GameObject[] LPlay;
	
	public GameObject[] army;
	
	public GameObject[] Player;
	
	public GameObject[] PlayerMap;
	
	public GameObject Map;
	/// <summary>
	/// Lets the time-over branch in Update run only once.
	/// </summary>
	bool twotime;
	
	public tk2dTextMesh timer;
	/// <summary>
	/// Seconds left, replaced per level in Start.
	/// </summary>
	float Count = 10;
	
	
	// Use this for initialization
	void Start () 
	{
		
		Time.timeScale = 1;
		// Resetting these means this level starts at delivery stage zero with no end state set.
		GameManager.Instance.Counter = 0;
		GameManager.Instance.gameover = false;
		GameManager.Instance.win = false;
		GameManager.Instance.timeover = false;
		onetime = true;
		twotime = false;
		
		timer = GameObject.Find("Timer").GetComponent<tk2dTextMesh>();
		// Clears onetime, so the countdown runs from the first Update.
		ColorChangeToOne();
		AudioListener.pause = false;
		if(PlayerPrefs.GetInt("levelConditions") == 1)
		{
			Count = 120;
			moveDeliveryPoint("Military_Bus",new Vector3(-476.2f,67.96f,1272.9f),new Vector3(0.0f,90f,0f));
			moveDeliveryPoint("DeliveryPoint",new Vector3(-334.8f,65.8f,1271.9f),new Vector3(0.0f,105,0f));
		    LPlay[0].SetActive(true);
		}
		else if(PlayerPrefs.GetInt("levelConditions") == 2)
		{
			Count = 130;
			moveDeliveryPoint("Military_Bus",new Vector3(-498.9f,67.96f,1159.5f),new Vector3(0.0f,90f,0f));
			moveDeliveryPoint("DeliveryPoint",new Vector3(-334.8f,65.8f,1271.9f),new Vector3(0.0f,105,0f));
			LPlay[0].SetActive(true);
			LPlay[1].SetActive(true);
		}
		else if(PlayerPrefs.GetInt("levelConditions") == 3)
		{
			Count = 180;
			moveDeliveryPoint("Military_Bus",new Vector3(212.4f,97.20f,982.10f),new Vector3(-1.50f,261.55f,0f));
			moveDeliveryPoint("DeliveryPoint",new Vector3(-368.6f,93.6f,835.1f),new Vector3(0.0f,90.0f,0.0f));
			LPlay[0].SetActive(true);
			LPlay[2].SetActive(true);
		}
		else if(PlayerPrefs.GetInt("levelConditions") == 4)
		{
			Count = 200;
			moveDeliveryPoint("Military_Bus",new Vector3(187.87f,30.6f,433.0f),new Vector3(4.76f,233.33f,0.0f));
			moveDeliveryPoint("DeliveryPoint",new Vector3(-238.1f,-1.87f,227.3f),new Vector3(0.0f,72.0f,0.0f));
			LPlay[3].SetActive(true);
		}
		else if(PlayerPrefs.GetInt("levelConditions") == 5)
		{
			Count = 320;
			moveDeliveryPoint("Missile_Truck",new Vector3(638.7f,66.1f,142.2f),new Vector3(0.0f,0.0f,0.0f));
			moveDeliveryPoint("DeliveryPoint",new Vector3(-470.8f,67.2f,1208.9f),new Vector3(0.0f,90,0f));
			LPlay[2].SetActive(true);
			LPlay[4].SetActive(true);
		}
		else if(PlayerPrefs.GetInt("levelConditions") == 6)
		{
			Count = 200;
			moveDeliveryPoint("Missile_Truck",new Vector3(-377.8f,95.99f,828.8f),new Vector3(0.0f,90f,0f));
			moveDeliveryPoint("DeliveryPoint",new Vector3(352.7f,65.31f,863.0f),new Vector3(0.0f,61.8f,0));
			LPlay[5].SetActive(true);
		}
		else if(PlayerPrefs.GetInt("levelConditions") == 7)
		{
			Count = 320;
			moveDeliveryPoint("Military_Bus",new Vector3(513.7f,45.91f,495.2f),new Vector3(0f,0.0f,0.0f));
			moveDeliveryPoint("DeliveryPoint",new Vector3(57.5f,57.6f,672.2f),new Vector3(0,132.3f,0));
			LPlay[2].SetActive(true);
			LPlay[6].SetActive(true);
		}
		else if(PlayerPrefs.GetInt("levelConditions") == 8)
		{
			Count = 290;
			moveDeliveryPoint("Military_Bus",new Vector3(-498.9f,67.96f,1159.5f),new Vector3(0.0f,90f,0f));
			moveDeliveryPoint("DeliveryPoint",new Vector3(-334.8f,65.8f,1271.9f),new Vector3(0.0f,105,0f));
			LPlay[0].SetActive(true);
			LPlay[1].SetActive(true);
			LPlay[7].SetActive(true);
		}
		
		// The driven vehicle gets the camera, the map target and its map marker; the other is made
		// kinematic so it stays put.
		if(PlayerPrefs.GetInt("levelConditions") != 5 && PlayerPrefs.GetInt("levelConditions") != 6)
		{
			GameObject.Find("RCCMainCamera").GetComponent<RCCCarCamera>().playerCar = Player[0].transform;
			GameObject.Find("KGFMapSystem").GetComponent<KGFMapSystem>().SetTarget(Player[0]);
			Player[1].GetComponent<Rigidbody>().isKinematic = true;
			PlayerMap[0].SetActive(true);
		}
		else
		{
			GameObject.Find("RCCMainCamera").GetComponent<RCCCarCamera>().playerCar = Player[1].transform;
			GameObject.Find("KGFMapSystem").GetComponent<KGFMapSystem>().SetTarget(Player[1]);
			Player[0].GetComponent<Rigidbody>().isKinematic = true;
			PlayerMap[1].SetActive(true);
		}
		
		
		TsAdsManager.InitializeAdmobInterstitial();
		TsAdsManager.HideAdmob();
	}
	
	// Update is called once per frame
	void Update () 
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		// Count below 1 already shows as 00:00; at 0.6 seconds left, both floors give 0. timeover
		// is set even after a win, but the panel slides in only when neither win nor gameover is
		// set. LevelDialogIn checks timeover, so the two end panels exclude each other.
		if(Count < 1 && twotime == false)
		{
			GameManager.Instance.timeover = true;
			AudioListener.pause = true;
			if(GameManager.Instance.gameover == false && GameManager.Instance.win == false)
			{
				ColorChangeToZero();

				iTween.MoveTo(GameObject.Find("TimeOver"),iTween.Hash(
				"x",0f,
				"y",0f,
				"time",1f,
				"islocal",true,
				"easetype",iTween.EaseType.easeInOutBack,
				"oncomplete","showUnityAd",
				"oncompletetarget",this.gameObject));
			}
			StartCoroutine(TimeZero());
			onetime = true;
			twotime = true;
		}
		if(onetime == false)
		{
			Count -= Time.deltaTime;
			float minutes;
			float seconds;
			// Example: Count 125.7 gives minutes 2 and seconds 5, shown as "02:05".
			minutes = Mathf.FloorToInt(Count / 60F);
			seconds = Mathf.FloorToInt(Count % 60F);
			timer.text = string.Format("{0:00}:{1:00}", minutes, seconds);
		}
	}
	void btnNextLevel()
	{
		// Selects the next level and returns to the level-select scene, which reads
		// levelConditions when it starts.
		int level = PlayerPrefs.GetInt("levelConditions");	
		level = level + 1;
		PlayerPrefs.SetInt("levelConditions",level);	
		Debug.Log(PlayerPrefs.GetInt("levelConditions"));
		Application.LoadLevel("1_Levels");
	}
	void btnPause()
	{
		AudioListener.pause = true;
		Player[0].GetComponent<Rigidbody>().isKinematic = true;
		Player[1].GetComponent<Rigidbody>().isKinematic = true;
		// Both vehicles freeze even if an end panel is already up, but the pause menu slides in
		// only during live play.
		if(GameManager.Instance.gameover == false && GameManager.Instance.timeover == false && GameManager.Instance.win == false)
		{
			ColorChangeToZero();
			iTween.MoveTo(GameObject.Find("Pause_menu"),iTween.Hash(
				"x",0f,
				"y",0f,
				"time",1f,
				"islocal",true,
				"easetype",iTween.EaseType.easeInOutBack));
		}
		
	}
	
	/// <summary>
	/// Waits one second, the length of the TimeOver slide, before freezing game time.
	/// Time.timeScale is global and stays 0 until btnMenu or btnReplay sets it back to 1.
	/// </summary>
	IEnumerator TimeZero()
	{
		yield return new WaitForSeconds(1.0f);
		Time.timeScale = 0;
	}
	
	void btnMenu()
	{
		Time.timeScale = 1;
		TsAdsManager.VisibleAdmob();
		TsAdsManager.ShowAdmobInterstitial();

		AudioListener.pause = false;
		
		Application.LoadLevel("0_MainMenu");
	}
	void btnReplay()
	{
		Time.timeScale = 1;
		AudioListener.pause = false;
		Application.LoadLevel("2_GamePlay");
	}
	void btnResume()
	{
		AudioListener.pause = false;
		// Only the vehicle this level drives is unfrozen; the HUD and countdown return once the
		// pause menu has slid off to x -10.
		if(PlayerPrefs.GetInt("levelConditions") != 5 && PlayerPrefs.GetInt("levelConditions") != 6)
		{
			Player[0].GetComponent<Rigidbody>().isKinematic = false;
		}
		else
		{
			Player[1].GetComponent<Rigidbody>().isKinematic = false;
		}
		iTween.MoveTo(GameObject.Find("Pause_menu"),iTween.Hash(
		"x",-10f,
		"y",0f,
		"time",0.7f,
		"islocal",true,
		"easetype",iTween.EaseType.easeInOutBack,
		"oncomplete","ColorChangeToOne",
		"oncompletetarget",this.gameObject));
	}
	
	/// <summary>
	/// Restores play: clears onetime so the countdown resumes, shows the map, makes the control
	/// images opaque and slides the timer and pause button back into view.
	/// </summary>
	public void ColorChangeToOne()
	{
		onetime = false;
		Map.SetActive(true);
		GameObject.Find("Gas").GetComponent<UnityEngine.UI.Image>().color = new Color(1.0f,1.0f,1.0f,1.0f);
		GameObject.Find("Brake").GetComponent<UnityEngine.UI.Image>().color = new Color(1.0f,1.0f,1.0f,1.0f);
		GameObject.Find("Steering Wheel").GetComponent<UnityEngine.UI.Image>().color = new Color(1.0f,1.0f,1.0f,1.0f);
		iTween.MoveTo(GameObject.Find("TimerBg"),iTween.Hash("y",2.41f,"time",0.6f,"easetype",iTween.EaseType.easeInOutBack));
		iTween.MoveTo(GameObject.Find("Pause"),iTween.Hash("y",1.63f,"time",0.6f,"easetype",iTween.EaseType.easeInOutBack));
	}
	/// <summary>
	/// Halts play: sets onetime so the countdown stops, hides the map, makes the control images
	/// fully transparent and slides the timer and pause button up to y 4.
	/// </summary>
	public void ColorChangeToZero()
	{
		onetime = true;
		Map.SetActive(false);
		GameObject.Find("Gas").GetComponent<UnityEngine.UI.Image>().color = new Color(1.0f,1.0f,1.0f,0);
		GameObject.Find("Brake").GetComponent<UnityEngine.UI.Image>().color = new Color(1.0f,1.0f,1.0f,0);
		GameObject.Find("Steering Wheel").GetComponent<UnityEngine.UI.Image>().color = new Color(1.0f,1.0f,1.0f,0);
		iTween.MoveTo(GameObject.Find("TimerBg"),iTween.Hash("y",4f,"time",1f,"easetype",iTween.EaseType.easeOutExpo));
		iTween.MoveTo(GameObject.Find("Pause"),iTween.Hash("y",4f,"time",1f,"easetype",iTween.EaseType.easeOutExpo));
	}
	
	void moveDeliveryPoint(string name,Vector3 pos,Vector3 rot)
	{
		GameObject.Find(name).transform.localPosition = pos;
		GameObject.Find(name).transform.eulerAngles = rot;
	}
	
	void showUnityAd()
	{
		TsAdsManager.ShowUnityAd();
	}
}
