/*
 * When a Player-tagged collider enters this trigger, it disables the trigger and starts a
 * coroutine. The coroutine shows every rock for 7 seconds, hides them, and returns each rock to
 * the position it had at Start. It repeats this while isRockStop holds. StopRock flips that flag
 * and stops the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RockController : MonoBehaviour
{
    public GameObject[] rocks;
    /// <summary>
    /// Filled in Start with each rock's starting position, index-matched to rocks. The reset loop
    /// reads positions[i] for every rock.
    /// </summary>
    public List<Vector3> positions;
    public GameObject ShakeObj;
    public bool isRockStop;
    private IEnumerator spawner;

    void Start()
    {
        positions = new List<Vector3>();
        foreach (GameObject rock in rocks)
            positions.Add(rock.transform.position);
    }

    void Update()
    {
    }

    private void OnTriggerEnter(Collider enter)
    {
        Debug.Log(enter.gameObject.tag);
        if (enter.gameObject.tag == "Player")
        {
            // With the trigger turned off, later entries cannot start a second spawner.
            gameObject.GetComponent<Collider>().enabled = false;
            isRockStop = true;
            Debug.Log("Start");
            StartCoroutine(spawner = RockSpawner());
        }
    }

    private Hashtable getHash()
    {
        Hashtable hash = new Hashtable();
        hash.Add("time", 0.5f);
        hash.Add("x", 5);
        return hash;
    }


    private IEnumerator RockSpawner()
    {
        // The flag is read once per 7-second cycle, after the rocks have been reset.
        while (isRockStop)
        {
            foreach (GameObject rock in rocks)
                rock.SetActive(true);
            yield return new WaitForSeconds(7f);
            foreach (GameObject rock in rocks)
                rock.SetActive(false);

            for (int i = 0; i < rocks.Length; i++)
                rocks[i].transform.position = positions[i];
        }
    }

    private void RockSpawnerLoop()
    {
        Debug.Log("Thard is running");
        foreach (GameObject rock in rocks)
            rock.SetActive(false);

        for (int i = 0; i < rocks.Length; i++)
            rocks[i].transform.position = positions[i];

        foreach (GameObject rock in rocks)
            rock.SetActive(true);
    }

    public void StopRock()
    {
        isRockStop = !isRockStop;
        Debug.Log("Rock Stoped");
        StopCoroutine(spawner);
    }
}
