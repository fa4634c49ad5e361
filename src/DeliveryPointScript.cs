/*
 * Runs a level's staged delivery sequence each time the vehicle reaches a collider named
 * DeliveryPoint. Each arrival raises the shared GameManager.Instance.Counter. OnTriggerEnter picks
 * the stage from that count and PlayerPrefs "levelConditions": it freezes the player, starts a
 * fade, waits a second, shows a load or unload group and moves scene objects to that level's next
 * spots. army_In and half_army later hand control back and clear onetime so the next arrival
 * counts. army_Out and the levels 5 and 6 branch end the level through LevelDialogIn.
 */
using UnityEngine;
using System.Collections;

public class DeliveryPointScript : MonoBehaviour 
{
	/// <summary>
	/// Arrival guard, set as a stage begins so repeated trigger contacts are ignored. Only army_In
	/// and half_army clear it, so after a stage that ends the level it stays true.
	/// </summary>
	[HideInInspector]
	public bool onetime;
	
	public GameObject gamePlayScript;
	public GameObject fadeProcess;
	
	public GameObject load_army;
	public GameObject unload_army;
	
	public GameObject load_army1;
	public GameObject unload_army1;
	
	/// <summary>
	/// Only anims[0] and anims[1] are used here, each switched off on level 7, at its first and
	/// second stage.
	/// </summary>
	public GameObject[] anims;
	
	void Start()
	{
		onetime = false;
	}
	/// <summary>
	/// Counter is raised before any wait, so each arrival runs only the stage block matching the
	/// value it just set. For example, the third arrival on level 8 skips the first two blocks and
	/// runs the Counter == 3 one.
	/// </summary>
	IEnumerator OnTriggerEnter(Collider other) 
	{ 
		if(other.transform.name == "DeliveryPoint" && onetime == false && GameManager.Instance.gameover == false)
		{ 
			GameManager.Instance.Counter++;
			onetime = true;
			gamePlayScript.GetComponent<GamePlayScript>().ColorChangeToZero();
			// Levels 5 and 6 drive Player[1] and finish on the first arrival; the other levels
			// drive Player[0] through two or three stages.
			if(PlayerPrefs.GetInt("levelConditions") != 5 && PlayerPrefs.GetInt("levelConditions") != 6)
			{
				gamePlayScript.GetComponent<GamePlayScript>().Player[0].GetComponent<Rigidbody>().isKinematic = true;
				if(GameManager.Instance.Counter == 1)
				{
					fadeProcess.GetComponent<fade_script>().tranparancy = 0;
					fadeProcess.GetComponent<fade_script>().tranparancy1 = 1;
					StartCoroutine(fadeProcess.GetComponent<fade_script>().fadeOut());
					// Waits one second after the fade starts before groups are shown and objects
					// moved.
					yield return new WaitForSeconds(1.0f);
					load_army.SetActive(true);
					StartCoroutine(army_In());
					if(PlayerPrefs.GetInt("levelConditions") == 1)
					{
						moveDeliveryPoint("Load_army",new Vector3(-360.5f,66.7f,1276.5f),new Vector3(0,0,0));
						moveDeliveryPoint("DeliveryPoint",new Vector3(-218.5f,96.5f,856.5f),new Vector3(0,105,0));
					}
					else if(PlayerPrefs.GetInt("levelConditions") == 2 || PlayerPrefs.GetInt("levelConditions") == 8)
					{
						moveDeliveryPoint("Load_army",new Vector3(-360.5f,66.7f,1276.5f),new Vector3(0,0,0));
						moveDeliveryPoint("DeliveryPoint",new Vector3(542.17f,24.8f,1220.91f),new Vector3(0,120,0));
					}
					else if(PlayerPrefs.GetInt("levelConditions") == 3)
					{
						moveDeliveryPoint("Load_army",new Vector3(-355.4f,94.72f,806.57f),new Vector3(0,180,0));
						moveDeliveryPoint("DeliveryPoint",new Vector3(-470.8f,67.2f,1208.9f),new Vector3(0,90,0));
					}
					else if(PlayerPrefs.GetInt("levelConditions") == 4)
					{
						moveDeliveryPoint("Load_army",new Vector3(-226.0f,-2.36f,199.7f),new Vector3(0,180,0));
						moveDeliveryPoint("DeliveryPoint",new Vector3(552.1f,49.9f,592.5f),new Vector3(0,90,0));
					}
					else if(PlayerPrefs.GetInt("levelConditions") == 7)
					{
						anims[0].SetActive(false);
						moveDeliveryPoint("Load_army",new Vector3(156.75f,69.23f,760.2f),new Vector3(-4.2f,90,0));
						moveDeliveryPoint("DeliveryPoint",new Vector3(397.8f,64.3f,938.1f),new Vector3(0,222.6f,0));
					}
				}
				if(GameManager.Instance.Counter == 2)
				{
					gamePlayScript.GetComponent<GamePlayScript>().Player[0].GetComponent<Rigidbody>().isKinematic = true;
					fadeProcess.GetComponent<fade_script>().tranparancy = 0;
					fadeProcess.GetComponent<fade_script>().tranparancy1 = 1;
					StartCoroutine(fadeProcess.GetComponent<fade_script>().fadeOut());
					yield return new WaitForSeconds(1.0f);
					// On level 7, stage two is a second loading stop; the other levels show
					// unload_army here.
					if(PlayerPrefs.GetInt("levelConditions") != 7)
					{
						unload_army.SetActive(true);
						if(PlayerPrefs.GetInt("levelConditions") == 1)
						{
							moveDeliveryPoint("Unload_army",new Vector3(-218.4f,93.5f,862.1f),new Vector3(0,0,0));
						}
						else if(PlayerPrefs.GetInt("levelConditions") == 2)
						{
							moveDeliveryPoint("Unload_army",new Vector3(494.29f,21.02f,1230.9f),new Vector3(0,0,0));
						}
						else if(PlayerPrefs.GetInt("levelConditions") == 3)
						{
							moveDeliveryPoint("Unload_army",new Vector3(-466.9f,65.55f,1214.5f),new Vector3(0,0,0));
						}
						else if(PlayerPrefs.GetInt("levelConditions") == 4)
						{
							moveDeliveryPoint("Unload_army",new Vector3(543.7f,50.96f,596.0f),new Vector3(0,0,0));
						}
						else if(PlayerPrefs.GetInt("levelConditions") == 8)
						{
							moveDeliveryPoint("Unload_army",new Vector3(494.29f,21.02f,1230.9f),new Vector3(0,0,0));
							moveDeliveryPoint("DeliveryPoint",new Vector3(706.2f,63.15f,803.7f),new Vector3(0,23.1f,0));
							// Level 8 goes on after this unload, since half_army hands control
							// back; the other levels end through army_Out below.
							StartCoroutine(half_army());
						}
						if(PlayerPrefs.GetInt("levelConditions") != 8)
						{
							StartCoroutine(army_Out());
						}	
					}
					else
					{
						load_army1.SetActive(true);
						anims[1].SetActive(false);
						moveDeliveryPoint("Load_army1",new Vector3(368.0f,64.1f,917.9f),new Vector3(1.58f,0,0));
						moveDeliveryPoint("DeliveryPoint",new Vector3(-340.0f,67.2f,1256.5f),new Vector3(0,90,0));
						StartCoroutine(army_In());
					}
				}
				// Reached only on levels 7 and 8, whose stage two clears onetime. Level 8 shows
				// unload_army1, level 7 shows unload_army, and both then end the level.
				if(GameManager.Instance.Counter == 3)
				{
					gamePlayScript.GetComponent<GamePlayScript>().Player[0].GetComponent<Rigidbody>().isKinematic = true;
					fadeProcess.GetComponent<fade_script>().tranparancy = 0;
					fadeProcess.GetComponent<fade_script>().tranparancy1 = 1;
					StartCoroutine(fadeProcess.GetComponent<fade_script>().fadeOut());
					yield return new WaitForSeconds(1.0f);
					if(PlayerPrefs.GetInt("levelConditions") != 8)
					{
						unload_army.SetActive(true);
						moveDeliveryPoint("Unload_army",new Vector3(-466.9f,65.55f,1214.5f),new Vector3(0,0,0));
					}
					else
					{
						unload_army1.SetActive(true);
						moveDeliveryPoint("Unload_army1",new Vector3(543.19f,49.25f,595.93f),new Vector3(0,-6.229f,0));
					}
					StartCoroutine(army_Out());
				}
			
			}
			else if(PlayerPrefs.GetInt("levelConditions") == 5 || PlayerPrefs.GetInt("levelConditions") == 6)
			{
				// No fade or group: the vehicle is frozen and the completion panel shown at once.
				gamePlayScript.GetComponent<GamePlayScript>().Player[1].GetComponent<Rigidbody>().isKinematic = true;
				LevelDialogIn();
			}
		}
	}
	/// <summary>
	/// Level 8's mid-route unload: a second fade starts after 2.5 seconds, and one second later
	/// unload_army is hidden and the HUD, physics and onetime are restored.
	/// </summary>
	IEnumerator half_army()
	{
		yield return new WaitForSeconds(2.5f);
		fadeProcess.GetComponent<fade_script>().tranparancy = 0;
		fadeProcess.GetComponent<fade_script>().tranparancy1 = 1;
		StartCoroutine(fadeProcess.GetComponent<fade_script>().fadeOut());
		yield return new WaitForSeconds(1.0f);
		unload_army.SetActive(false);
		gamePlayScript.GetComponent<GamePlayScript>().ColorChangeToOne();
		gamePlayScript.GetComponent<GamePlayScript>().Player[0].GetComponent<Rigidbody>().isKinematic = false;
		onetime = false;
	}
	/// <summary>
	/// Ends a loading stop: after five seconds a fade starts, and one second later the group is
	/// hidden and the player regains control. On level 7's second stop load_army1 is hidden too,
	/// since that stage showed it.
	/// </summary>
	IEnumerator army_In()
	{
		yield return new WaitForSeconds(5.0f);
		fadeProcess.GetComponent<fade_script>().tranparancy = 0;
		fadeProcess.GetComponent<fade_script>().tranparancy1 = 1;
		StartCoroutine(fadeProcess.GetComponent<fade_script>().fadeOut());
		yield return new WaitForSeconds(1.0f);
		load_army.SetActive(false);
		if(PlayerPrefs.GetInt("levelConditions") == 7 && GameManager.Instance.Counter == 2)
		{
			load_army1.SetActive(false);
		}
		gamePlayScript.GetComponent<GamePlayScript>().ColorChangeToOne();
		gamePlayScript.GetComponent<GamePlayScript>().Player[0].GetComponent<Rigidbody>().isKinematic = false;
		onetime = false;
	}
	/// <summary>
	/// Ends the level after an unload; onetime stays set here, so no further arrival is handled.
	/// </summary>
	IEnumerator army_Out()
	{
		
		yield return new WaitForSeconds(3.5f);
		unload_army.SetActive(false);
		unload_army1.SetActive(false);
		LevelDialogIn();
	}
	/// <summary>
	/// GameObject.Find returns only active objects, so anything moved must already be active.
	/// Position is set in parent space, rotation in world space.
	/// </summary>
	void moveDeliveryPoint(string name,Vector3 pos,Vector3 rot)
	{
		GameObject.Find(name).transform.localPosition = pos;
		GameObject.Find(name).transform.eulerAngles = rot;
	}
	void LevelDialogIn()
	{
		// A level that was already lost or timed out gets no win flag, unlock or panel.
		if(GameManager.Instance.gameover == false && GameManager.Instance.timeover == false)
		{
			AudioListener.pause = true;
			GameManager.Instance.win = true;
			openLock();
			gamePlayScript.GetComponent<GamePlayScript>().ColorChangeToZero();
			// Level 8 slides the Win panel, the others the LevelComplete panel, to local (0,0)
			// over one second, then calls showChart on this object.
			if(PlayerPrefs.GetInt("levelConditions") == 8)
			{
				iTween.MoveTo(GameObject.Find("Win"),iTween.Hash(
								"x",0f,
								"y",0f,
								"time",1f,
								"islocal",true,
								"easetype",iTween.EaseType.easeInOutBack,
								"oncomplete","showChart",
								"oncompletetarget",this.gameObject));
			}
			else
			{
				iTween.MoveTo(GameObject.Find("LevelComplete"),iTween.Hash(
								"x",0f,
								"y",0f,
								"time",1f,
								"islocal",true,
								"easetype",iTween.EaseType.easeInOutBack,
								"oncomplete","showChart",
								"oncompletetarget",this.gameObject));
			}
		}
	}
	
	/// <summary>
	/// Unlocks the next level only when the level just won is the highest unlocked one. With Level
	/// 3 and levelConditions 3, Level becomes 4; winning level 2 again leaves it at 3. Level never
	/// goes past 8 here.
	/// </summary>
	public void openLock()
	{
		if(PlayerPrefs.GetInt("levelConditions") == PlayerPrefs.GetInt("Level"))
		{
			if(PlayerPrefs.GetInt("Level") == 1)
			{
				print("L1");
				PlayerPrefs.SetInt("Level",2);
			}
			else if(PlayerPrefs.GetInt("Level") == 2)
			{
				print("L2");
				PlayerPrefs.SetInt("Level",3);
			}
			else if(PlayerPrefs.GetInt("Level") == 3)
			{
				print("L3");
				PlayerPrefs.SetInt("Level",4);
			}
			else if(PlayerPrefs.GetInt("Level") == 4)
			{
				print("L4");
				PlayerPrefs.SetInt("Level",5);
			}
			else if(PlayerPrefs.GetInt("Level") == 5)
			{
				print("L5");
				PlayerPrefs.SetInt("Level",6);
			}
			else if(PlayerPrefs.GetInt("Level") == 6)
			{
				print("L6");
				PlayerPrefs.SetInt("Level",7);
			}
			else if(PlayerPrefs.GetInt("Level") == 7)
			{
				print("L7");
				PlayerPrefs.SetInt("Level",8);
			}
		}
	}
	void showChart()
	{
		TsAdsManager.ShowChartboost();
	}
	
}
