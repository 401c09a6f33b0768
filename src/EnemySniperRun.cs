/*
 * Turns this trigger into an ambush spot: an enemy entering it stops, faces Player and runs
 * ShootPlayer. ShootPlayer pauses the enemy's spline movement, plays a shooting animation and
 * lowers HealthBar by Damage. It then resumes running.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EnemySniperRun : MonoBehaviour 
{

    public GameObject Player;
    public GameObject Enemy;
    public Image HealthBar;
    public float Damage;

    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.collider.transform.root.tag == "Enemy")
        {
            Enemy = other.collider.transform.root.gameObject;
            Enemy.animation.Stop();
            Enemy.transform.LookAt(Player.transform.position);
            // Keeps only the yaw, so the enemy does not tilt toward a player standing higher or
            // lower.
            Enemy.transform.eulerAngles = new Vector3(0, Enemy.transform.eulerAngles.y, Enemy.transform.eulerAngles.z);
            StartCoroutine(ShootPlayer(Enemy));
        }
    }
    IEnumerator ShootPlayer(GameObject Enemy)
    {
        Enemy.GetComponent<SWS.splineMove>().Pause();
        Enemy.animation.Play("ShootStraight");
        // Waits two lengths of the ShootStraight clip before damage lands, for example 0.8 s for a
        // 0.4 s clip.
        yield return new WaitForSeconds(Enemy.animation["ShootStraight"].length * 2);
        // A destroyed enemy tests false, so it deals no damage if it died during the wait.
        if (Enemy)
            HealthBar.fillAmount -= Damage;
        yield return new WaitForSeconds(3);
        if (Enemy)
        {
            Enemy.animation.Stop();
            Enemy.GetComponent<SWS.splineMove>().Resume();
            Enemy.animation.Play("RunForward");
        }
    }
}
