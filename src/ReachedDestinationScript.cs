/*
 * Parks a vehicle at a destination trigger: while an object tagged Truck stays inside, a bar fills
 * at 0.4 per second and resets on exit. At 0.97 it moves the Truck collider's parent to this
 * spot's X, Z and rotation while keeping its height, removes the "parking path" child, and makes
 * the vehicle's rigidbody kinematic. It also swaps the main and dashboard cameras for
 * ParkingCamera and calls ShowGameComplete. EnableCameraAgain undoes the freeze and the camera
 * swap and untags this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReachedDestinationScript : MonoBehaviour {

	private GameObject Bus;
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
			if (barfill.transform.localScale.x >= 0.97f && isInDestination) {
				StopBusAtParking();
				// Set once the park runs, so the bar stops filling and the park is not repeated
				// while the vehicle stays inside.
				isStopBus = true;
				barfill.SetActive(false);
				barbg.SetActive(false);
			}
		}
	}
	
	void OnTriggerEnter(Collider other){
		
		if(other.collider.tag.Equals("Truck")){
			// The parent is stored because StopBusAtParking and EnableCameraAgain move and freeze
			// that object rather than the tagged collider's own one.
			Bus = other.transform.parent.gameObject;
			barbg.SetActive(true);
			barfill.SetActive(true);
			isInDestination = true;
		}
	}
	
	void OnTriggerExit(Collider other){

		if(other.collider.tag.Equals("Truck")){
			barbg.SetActive(false);
			barfill.SetActive(false);
			barfill.transform.localScale = new Vector3(0f,1,1);
			isInDestination = false;
		}
	}
	
	void StopBusAtParking(){
		ActivateParkingCamera();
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
		FindObjectOfType<GamePlayScript>().ShowGameComplete();
	}
	
	private void MoveCharacterstoDoor(){
		GameObject.Find("doorOpen").GetComponent<Image>().enabled = false;
	}
	
	public void EnableCameraAgain(){
		Bus.GetComponent<Rigidbody>().isKinematic = false;
		ParkingCamera.SetActive(false);
		MainCamera.SetActive(true);
		this.transform.tag = "Untagged";
	}
}
