/*
 * Blows up a barrel when an object whose root is tagged Bullet enters its trigger, either on its
 * own or together with the truck it sits on. Start caches the parent as Truck unless isAlone is
 * set. OnTriggerEnter and ExplosionAction then spawn explosion prefabs, play the audio on the
 * object found by the name Explosion, and deactivate the barrel.
 */
using UnityEngine;

public class BarrelHitScript : MonoBehaviour 
{

    public GameObject Explosion;
    public GameObject Truck;
    public GameObject ExplosionTruck;
    public bool isHit;
    public bool isAlone;
	// Use this for initialization
	void Start () 
    {
        if (!isAlone)
        {
            // When isAlone is false the barrel must be a child of the truck, because its parent is
            // used as Truck.
            Truck = gameObject.transform.parent.gameObject;
        }
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnTriggerEnter(Collider other)
    {
	    // Tests the tag of the hierarchy root, so a hit on any child collider of a bullet also
	    // counts.
	    if (other.collider.transform.root.tag=="Bullet")
        {
            print("Bullet Hit Inside");
            if (isAlone)
            {
                Instantiate(Explosion, gameObject.transform.position, gameObject.transform.rotation);
                GameObject.Find("Explosion").GetComponent<AudioSource>().Play();
                gameObject.SetActive(false);
            }
            else
            {
                Instantiate(Explosion, transform.position, transform.rotation);
                Instantiate(ExplosionTruck, Truck.transform.position, Truck.transform.rotation);
                Instantiate(Explosion, Truck.transform.position, Truck.transform.rotation);
                GameObject.Find("Explosion").GetComponent<AudioSource>().Play();
                Truck.SetActive(false);
                Destroy(Truck);
                gameObject.SetActive(false);
            }
        }
        
    }

    /// <summary>
    /// Runs the same truck explosion without a bullet hit, so Truck must already be set by Start.
    /// </summary>
    public void ExplosionAction()
    {
        Instantiate(Explosion, transform.position, transform.rotation);
        Instantiate(ExplosionTruck, Truck.transform.position, Truck.transform.rotation);
        Vector3 truckPosition = Truck.transform.position;
        // Raises the second explosion one unit above the truck's origin.
        Instantiate(Explosion, new Vector3(truckPosition.x, truckPosition.y + 1f, truckPosition.z), Truck.transform.rotation);
        Destroy(Truck);
        GameObject.Find("Explosion").GetComponent<AudioSource>().Play();
        gameObject.SetActive(false);
    }
}
