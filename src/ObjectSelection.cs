/*
 * Shows one object of the Objects array at a time and cycles forward or back, wrapping at both
 * ends.
 */
using UnityEngine;

public class ObjectSelection : MonoBehaviour {

	public GameObject[] Objects;
	private int selectedObject ;

	// Use this for initialization
	void Start () {
		selectedObject = 0;
		for (int i = 0; i < Objects.Length; i++) {
			Objects[i].SetActive(false);
		}
		SelectObject();
	}

	void SelectObject(){
		Objects[selectedObject].SetActive(true);
	}

	public void SelectNextObject(){
		Objects[selectedObject].SetActive(false);
		selectedObject +=1 ;
		// With three objects, index 2 steps to 3, which wraps to 0; SelectPreviousObject wraps -1
		// to 2 the same way.
		if(selectedObject == Objects.Length){
			selectedObject = 0;
		}
		SelectObject();
	}

	public void SelectPreviousObject(){
		Objects[selectedObject].SetActive(false);
		selectedObject -=1 ;
		if(selectedObject == -1){
			selectedObject = Objects.Length - 1;
		}
		SelectObject();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
