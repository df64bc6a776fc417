using UnityEngine;

public class RotateWheel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// rpm/360*60 degrees per frame; this is not scaled by deltaTime, so the visual spin
		// depends on the frame rate.
		this.transform.Rotate(new Vector3(GetComponent<WheelCollider>().rpm/360*60,0 , 0));
	}

}
