/*
 * Keeps the level's Extras hidden while the objective dialog is up. Confirming the dialog sets
 * isGameStarted, and only when isAnimalInBus is set does it reveal the Extras and call
 * EnableMovingOfBus on the BusSelectedScript in the scene.
 */
using UnityEngine;

public class ObjectiveDialogScript : MonoBehaviour {

	public GameObject ObjectiveDialog;
	public GameObject[] Extras ;
	public bool isGameStarted;
	public bool isAnimalInBus ;

	void Start () {
		isGameStarted = false;
		HideAll();
	}

	private void HideAll(){
		foreach(GameObject g in Extras){
			g.SetActive(false);
		}
	}

	private void ShowAll(){
		foreach(GameObject g in Extras){
			g.SetActive(true);
		}
	}

	public void OkButtonClicked(){
		isGameStarted = true;
		ObjectiveDialog.SetActive(false);
		if(isAnimalInBus){
			ShowAll();
			FindObjectOfType<BusSelectedScript>().EnableMovingOfBus();
		}
	}

	public void ShowObjectiveDialog(){
		ObjectiveDialog.SetActive(true);
		HideAll();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
