/*
 * Copies the input field's text onto the Text of the Ok object's first child when OkButtonClicked
 * is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputFieldTestScript : MonoBehaviour {

	public InputField inputfromuser;
	public GameObject Ok;

	void Start () {
	
	}
	
	public void OkButtonClicked(){
		Ok.transform.GetChild(0).GetComponent<Text>().text = inputfromuser.text;
	}

	void Update () {
	
	}
}
