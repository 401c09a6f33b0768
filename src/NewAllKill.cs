/*
 * Watches a list of enemies and completes the level once all of them are gone. It fails the level
 * when an object whose root is tagged Enemy or Truck enters this trigger. GameOver lets only the
 * first outcome run.
 */
using UnityEngine;
using System.Collections;

public class NewAllKill : MonoBehaviour {

    public GameObject[] Enemy;
    public bool allKilled, GameOver = false;
    public GameObject FailObj;
	void Start () 
    {
	
	}

	// Update is called once per frame
	void Update () 
    {
        // allKilled ends true only if every slot is null, which includes destroyed objects; an
        // empty array leaves its previous value.
        for (int i = 0; i < Enemy.Length; i++)
        {
            if (Enemy[i] == null)
                allKilled = true;
            else
            {
                allKilled = false;
                break;
            }
        }
        if (allKilled && !GameOver)
        {
            GameOver = true;
            StartCoroutine(GameComplete());
        }
	}
    IEnumerator GameComplete()
    {
        GameObject.Find("Controls").SetActive(true);
        yield return new WaitForSeconds(2);
        GameObject.Find("LevelComplete").GetComponent<LevelCompleteScript>().CompleteCall();

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.collider.transform.root.tag == "Enemy" && !GameOver)
                StartCoroutine(GameFail());

        if (other.collider.transform.root.tag == "Truck" && !GameOver)
                StartCoroutine(GameFail());
         
    }
    IEnumerator GameFail()
    {
        FailObj.SetActive(true);
        GameOver = true;
        if (GameObject.Find("Controls"))
            GameObject.Find("Controls").SetActive(false);

        if (GameObject.Find("Scope"))
            GameObject.Find("Scope").SetActive(false);

        // Waits 3 seconds after hiding the controls and scope, then calls the fail screen.
        yield return new WaitForSeconds(3);
        GameObject.Find("LevelFail").GetComponent<FailScript>().FailClick();
    }
}
