/*
 * Cycles four images, showing one at a time and switching every six seconds, starting immediately
 * through InvokeRepeating.
 */
using UnityEngine;

public class MainMenuAnimationScript : MonoBehaviour {

	public GameObject img1;
	public GameObject img2;
	public GameObject img3;
	public GameObject img4;

	private int currentImg ; 

	void Start () {
		currentImg = 1;
		InvokeRepeating("playAnimation",0f,6f);

	}

	void playAnimation(){
		HideAll();
		if(currentImg == 1){
			img1.SetActive(true);
		}else if(currentImg == 2) {
			img2.SetActive(true);
		}else if(currentImg == 3) {
			img3.SetActive(true);
		}else if(currentImg == 4){
			img4.SetActive(true);
		}
		// Wraps 4 back to 1, so the order runs 1, 2, 3, 4, 1 and so on.
		currentImg++;
		if(currentImg>4){
			currentImg = 1;
		}
	}

	void HideAll(){
		img1.SetActive(false);
		img2.SetActive(false);
		img3.SetActive(false);
		img4.SetActive(false);
	}

	
	void Update () {
	
	}
}
