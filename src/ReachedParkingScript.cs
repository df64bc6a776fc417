/*
 * Handles parking spots where the vehicle is the grandparent of a Player-tagged collider. Staying
 * inside fills a bar at 0.4 per second; at 0.97 the vehicle is placed on the spot, frozen and
 * shown through ParkingCamera, and a doorOpen image is enabled. MoveCharacterstoDoor hides that
 * image and starts spline movement and a walk animation on the spot's first three children.
 * EnableCameraAgain restores the camera, unfreezes the vehicle, resets this component's fill state
 * and destroys the spot.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReachedParkingScript : MonoBehaviour {

	/// <summary>
	/// Bus and ParkingArea are static, so every instance shares them: the spot entered last wins,
	/// and MoveCharacterstoDoor and EnableCameraAgain act on that spot whichever instance receives
	/// the call.
	/// </summary>
	public static GameObject Bus;
	public GameObject MainCamera;
	public GameObject DashBoardCamera1;
	public GameObject DashBoardCamera2;
	public GameObject DashBoardCamera3;
	public GameObject DashBoardCamera4;
	public GameObject DashBoard;
	public GameObject ParkingCamera;

	int currentBus ; 
	private bool isInDestination;
	private bool isStopBus;

	public GameObject barfill;
	public GameObject barbg;

	private static GameObject ParkingArea;
	
	void Start () {
		isStopBus = false;
		isInDestination = false;	
		currentBus = PlayerPrefs.GetInt("SelectedBus",1);
	}

	void Update () {

		if(isInDestination  && !isStopBus){
			barfill.transform.localScale = new Vector3(barfill.transform.localScale.x+0.4f*Time.deltaTime,1,1);
		}

		if (!isStopBus) {
			if (barfill.transform.localScale.x >= 0.97f && isInDestination && ParkingArea != null) {
				StopBusAtParking();
				isStopBus = true;
				barfill.SetActive(false);
				barbg.SetActive(false);
			}
		}
	}

	void OnTriggerEnter(Collider other){

		if(other.collider.tag.Equals("Player")){
			Bus = other.transform.parent.parent.gameObject;
			barbg.SetActive(true);
			barfill.SetActive(true);
			ParkingArea = this.transform.gameObject;
			isInDestination = true;
		}
	}

	void OnTriggerExit(Collider other){
		
		if(other.collider.tag.Equals("Player")){
			barbg.SetActive(false);
			barfill.SetActive(false);
			barfill.transform.localScale = new Vector3(0f,1,1);
			isInDestination = false;
		}
	}

	void StopBusAtParking(){
		if(ParkingArea != null){
			ActivateParkingCamera();	
		}
		Bus.transform.position = new Vector3(this.transform.position.x,Bus.transform.position.y,this.transform.position.z);
		Bus.transform.localEulerAngles = this.transform.localEulerAngles;

		Destroy(this.transform.FindChild("parking path").gameObject);
		Bus.GetComponent<Rigidbody>().isKinematic =true;

	}

	void ActivateParkingCamera(){
		MainCamera.SetActive(false);
		DashBoard.SetActive(false);
		DashBoardCamera1.SetActive(false);
		DashBoardCamera2.SetActive(false);
		DashBoardCamera3.SetActive(false);
		DashBoardCamera4.SetActive(false);
		ParkingCamera.SetActive(true);
		 ParkingArea.transform.tag = "Untagged";
		GameObject.Find("doorOpen").GetComponent<Image>().enabled = true;
	}

	public void MoveCharacterstoDoor(){

		GameObject.Find("doorOpen").GetComponent<Image>().enabled = false;
		
		// Expects at least three children on the spot, each with a splineMove and a legacy
		// Animation that has a walk clip.
		ParkingArea.transform.GetChild(0).GetComponent<SWS.splineMove>().enabled = true;
		ParkingArea.transform.GetChild(0).animation.Play("walk");
		ParkingArea.transform.GetChild(1).GetComponent<SWS.splineMove>().enabled = true;
		ParkingArea.transform.GetChild(1).animation.Play("walk");
		ParkingArea.transform.GetChild(2).GetComponent<SWS.splineMove>().enabled = true;
		ParkingArea.transform.GetChild(2).animation.Play("walk");
		
	}
	
	public void EnableCameraAgain(){
		Bus.GetComponent<Rigidbody>().isKinematic = false;
		ParkingCamera.SetActive(false);
		MainCamera.SetActive(true);
		// Resetting isStopBus and the bar lets this instance park again, while Destroy removes the
		// shared ParkingArea, which can be a spot other than this component's own.
		isStopBus = false;
		barfill.transform.localScale = new Vector3(0f,1,1);
		isInDestination = false;	
		Destroy(ParkingArea);
	}



}
