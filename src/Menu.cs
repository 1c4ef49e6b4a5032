using UnityEngine;

public class Menu : MonoBehaviour {

	//variables for background settings.
	public Transform obj_to_scale1;//Background animation object
	public Transform obj_to_scale2;//Bottom Background animation object
	private float screen_ratio;

	//Background
	void Start () {
		// Height over width, so on a 1920 by 1080 screen the ratio is about 1.78.
		screen_ratio = (float)Screen.height / Screen.width;
		///Background
		Vector3 tempvector1 = obj_to_scale1.localScale;
		// Sets the x scale from the y scale times the screen ratio, so the background stretches to
		// match the screen's aspect ratio.
		tempvector1.x = tempvector1.y * screen_ratio;
		obj_to_scale1.localScale = tempvector1;

		Vector3 tempvector2 = obj_to_scale2.localScale;
		tempvector2.x = tempvector2.y * screen_ratio;
		obj_to_scale2.localScale = tempvector2;
	}
}
