/*
 * Rotates this object with a one-finger drag. A touch that begins inside the drag rectangle turns
 * rotation on until that touch ends. Each frame the finger's movement is scaled by a factor taken
 * from the gun's zoom level, so higher zoom turns slower. Start also launches a loop that removes
 * ad banners.
 */
using UnityEngine;
using System.Collections;

public class MoveAround : MonoBehaviour {

    public GameObject Gun;

    public float touchXDistance;
    public float touchYDistance;
    public GameObject target;
	public float RotationSpeed = 2;
	public float touchSpeed = 2;
	public float MinRotationSpeed = 2;
	public float CarDecrementSpeed = 10;
	public float MaxRotationSpeed = 500;
    public Vector2 touchDeltaPosition;
    public Vector2 touchDeltaPositionWindowPercentage;
    public Vector3 pos;
    public GameObject ParentGO;
    private Vector2 oldTouchVector;
    private float oldTouchDistance;
    public float Vertical_Multiple;
    /// <summary>
    /// Covers the screen except its rightmost 14 percent, starting one fifth up from the bottom and
    /// 1/1.65 of the screen high.
    /// </summary>
    private Rect DragArea = new Rect(0, Screen.height / 5, Screen.width - Screen.width * 0.14f, Screen.height / 1.65f);
    private Vector2?[] oldTouchPositions = { null, null };
	public bool TouchRotateArea;
	public float RotationSpeedFactor;

    IEnumerator DestroyBanners()
    {
        yield return new WaitForSeconds(10);
        GssAdSdk.MelrovikAds.destroyBanners();
        // Restarts itself, so banners are destroyed every 10 seconds for as long as this behaviour
        // runs.
        StartCoroutine(DestroyBanners());

    }
	// Use this for initialization
	void Start(){
        StartCoroutine(DestroyBanners());      


    }

    void OnGUI()
    {
    }


	// Update is called once per frame
	void Update () {


		if (Input.touchCount >0 )
		{
			Touch touch = Input.GetTouch(0);
			
			
			if (touch.phase == TouchPhase.Began)
			{

				if (DragArea.Contains(Input.GetTouch(0).position))
				{
					TouchRotateArea =true;
				}
			}
			if (touch.phase == TouchPhase.Ended)
			{
					TouchRotateArea =false;
			}
		}


        // For zoom 4 the chain below matches nothing, so 0.005 stays.
        if (Gun.GetComponent<Gun>().IndexZoom == 4)
            RotationSpeedFactor = 0.005f;

        if (Gun.GetComponent<Gun>().IndexZoom == 3)
            RotationSpeedFactor = 0.01f;
        else if (Gun.GetComponent<Gun>().IndexZoom == 2)
            RotationSpeedFactor = 0.04f;
        else if (Gun.GetComponent<Gun>().IndexZoom == 1)
            RotationSpeedFactor = 0.06f;
        else if (Gun.GetComponent<Gun>().IndexZoom == 0)
            RotationSpeedFactor = 0.1f;

        if (Input.touchCount > 0 && TouchRotateArea)
        {

            // The y delta is negated. At zoom 0 (factor 0.1), a delta of (10, -4) adds 0.4 degrees
            // of pitch and 1 degree of yaw.
            float verticalAngleOffset = Input.GetTouch(0).deltaPosition.y * -1 * RotationSpeedFactor;
            float horizontalAngleOffset = Input.GetTouch(0).deltaPosition.x * 1 * RotationSpeedFactor;

              transform.localEulerAngles = new Vector3(transform.localEulerAngles.x + verticalAngleOffset, transform.localEulerAngles.y + horizontalAngleOffset, transform.localEulerAngles.z);

        }

        
		// Roll is forced back to zero after the drag rotation, so the view never tilts sideways.
		gameObject.transform.eulerAngles = new Vector3(gameObject.transform.eulerAngles.x,gameObject.transform.eulerAngles.y, 0);
		
	}


}
