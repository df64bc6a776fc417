/*
 * Pressing F saves a screenshot named Image plus a counter kept in PlayerPrefs, at resolutionX
 * times the screen size.
 */
using UnityEngine;

public class ScreenShotScript : MonoBehaviour {

	public int resolutionX = 2;
	private int imageName;
	void Start () {
		imageName = PlayerPrefs.GetInt("ImageName");
	}
	
	void Update () {
	
		if(Input.GetKeyDown(KeyCode.F)){
			imageName += 1;
			PlayerPrefs.SetInt("ImageName",imageName);
			print("meknvlkefnvldknv");
			Application.CaptureScreenshot("Image"+imageName+".png", resolutionX); 
		}
	}


	void OnMouseDown(){

	}

   
}
