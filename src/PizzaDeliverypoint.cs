/*
 * Marks a delivery spot: while an object tagged Truck stays in its trigger, a bar fills at 0.4 per
 * second, and leaving the trigger resets it. Once the fill reaches 0.97, about 2.4 seconds from
 * empty, it shows the customer objects, increments GamePlayScript.pizzaDelieverd, plays a voice
 * and destroys its own game object.
 */
using UnityEngine;

public class PizzaDeliverypoint : MonoBehaviour {

	public GameObject barfill;
	public GameObject barbg;
	private bool isInDestination;
	private bool isStopBus;

	public GameObject CustomerText; 
	public GameObject CustomerPizza;

	void Start () {
		isStopBus = false;
		isInDestination = false;	
	}
	
	void Update () {
		if(isInDestination  && !isStopBus){
			barfill.transform.localScale = new Vector3(barfill.transform.localScale.x+0.4f*Time.deltaTime,1,1);
		}
		
		if (!isStopBus) {
			if (barfill.transform.localScale.x >= 0.97f && isInDestination) {
				DelieverPizza();
				isStopBus = true;
				barfill.SetActive(false);
				barbg.SetActive(false);
			}
		}
	}
	
	void OnTriggerEnter(Collider other){
		
		if(other.collider.tag.Equals("Truck")){
			barbg.SetActive(true);
			barfill.SetActive(true);
			isInDestination = true;
		}
	}
	
	void OnTriggerExit(Collider other){

		if(other.collider.tag.Equals("Truck")){
			barbg.SetActive(false);
			barfill.SetActive(false);
			// Resetting to zero means a truck that leaves early must start the fill over.
			barfill.transform.localScale = new Vector3(0f,1,1);
			isInDestination = false;
		}
	}

	void DelieverPizza(){

		CustomerPizza.SetActive(true);
		CustomerText.SetActive(true);
		GamePlayScript.pizzaDelieverd++;

		FindObjectOfType<PizzaDelieverSound>().PlayVoice();
		barfill.transform.localScale = new Vector3(0f,1,1);
		Destroy(this.gameObject);
	}


}
