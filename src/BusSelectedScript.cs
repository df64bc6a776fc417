using UnityEngine;

public class BusSelectedScript : MonoBehaviour {

	public GameObject Bus;

	// Lets the bus move again; it is frozen with isKinematic until the objective is confirmed.
	public void EnableMovingOfBus(){
		Bus.GetComponent<Rigidbody>().isKinematic = false;
	}
}
