/*
 * Plays the order cutscene as a timed coroutine: chat bubbles alternate, the carried item appears,
 * and the boy turns and starts his spline run while the cutscene camera's Animator starts.
 * MoveToCar then hands over to driving by enabling the main camera, car UI and map, hiding the
 * cutscene objects, setting GamePlayScript.isGameStarted so the level timer runs, and swapping
 * chat audio for gameplay music. SkipButtonPressed stops the coroutine first, so it cannot
 * re-enable dialogs after the handover.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PizzaOrderSceneScript : MonoBehaviour {

	public GameObject Pizza;
	public GameObject PizzaBoyChatDialog;
	public GameObject ShopKeeperChatDialog;

	public Text pizzaboytext;
	public Text shopkeepertext;

	public GameObject FakePizza ;
	public GameObject pizzaBoy;
	public GameObject PizzaOrderCamera;

	public GameObject MainCamera;
	public GameObject Main;
	public GameObject CarCanvas;
	public GameObject OrderCanvas;
	public GameObject Map;
	// Use this for initialization
	void Start () {
		Pizza.SetActive(false);
		StartCoroutine(startconversation());
	}

	/// <summary>
	/// The waits are 1 s and then four steps of 1.5 s, so the run begins about 7 seconds after
	/// Start.
	/// </summary>
	IEnumerator startconversation(){
		yield return new WaitForSeconds(1);
		
		// Enable Pizzaboys chat
		PizzaBoyChatDialog.SetActive(true);

		yield return new WaitForSeconds(1.5f);

		PizzaBoyChatDialog.SetActive(false);
		ShopKeeperChatDialog.SetActive(true);

		yield return new WaitForSeconds(1.5f);
		
		shopkeepertext.text = "Take this IceCream and deliver it!!";
		FakePizza.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		pizzaboytext.text = "Ok, I will Deliver it!!";
		PizzaBoyChatDialog.SetActive(true);
		ShopKeeperChatDialog.SetActive(false);
		FakePizza.SetActive(false);
		Pizza.SetActive(true);
		pizzaBoy.GetComponent<Animator>().SetBool("TakePizza",true);
		yield return new WaitForSeconds(1.5f);
		// Adds 180 degrees to the local Y angle so the boy faces the other way, keeping X and Z.
		pizzaBoy.transform.localEulerAngles = new Vector3(pizzaBoy.transform.localEulerAngles.x,pizzaBoy.transform.localEulerAngles.y+180f,pizzaBoy.transform.localEulerAngles.z);
		pizzaBoy.GetComponent<Animator>().SetBool("TakePizza",false);
		pizzaBoy.GetComponent<Animator>().SetBool("Run",true);
		PizzaOrderCamera.GetComponent<Animator>().enabled  =true;
		pizzaBoy.GetComponent<SWS.splineMove>().enabled = true;
		PizzaBoyChatDialog.SetActive(false);
		
	}

	public void MoveToCar(){
		
		MainCamera.SetActive(true);
		Main.SetActive(true);
		PizzaOrderCamera.SetActive(false);
		CarCanvas.SetActive(true);
		pizzaBoy.SetActive(false);
		PizzaBoyChatDialog.SetActive(false);
		ShopKeeperChatDialog.SetActive(false);
		FakePizza.SetActive(false);
		OrderCanvas.SetActive(false);
		Map.SetActive(true);
		GamePlayScript.isGameStarted   = true;
		// ChatSound Sound
		GameObject.Find("ChatSound").audio.Stop(); 
		// GamePlay Sound 
		GameObject.Find("GPSound").audio.Play();
	}

	public void SkipButtonPressed(){
		StopAllCoroutines();
		MoveToCar();
	}

	
	// Update is called once per frame
	void Update () {
	
	}
}
