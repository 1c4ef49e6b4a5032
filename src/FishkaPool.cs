/*
 * Keeps a static pool of inactive copies of one prefab: Start fills the first hor_count*vert_count
 * slots, getChild and getChildSilent take the first filled slot, then position and activate it,
 * and putBack fills the first empty slot.
 */
using UnityEngine;



public class FishkaPool{


	public static int hor_count;
	public static int vert_count;
	static int full_amount;
	public static Transform[] fishka = new Transform[200];
	
	public static void Start(Transform cubePrefab){
		// Set both counts before calling; a product above 200 runs past the end of the array.
		full_amount = hor_count * vert_count;
		for (int i=0;i<full_amount;i++) {
			
			if (fishka[i] == null) {
			fishka [i] = (Transform)GameObject.Instantiate (cubePrefab);
			fishka [i].gameObject.SetActive(false);
			}
			
		}
	}
	public static void putBack(Transform fishka_child){
		
		// If no slot is empty, the object is neither stored nor deactivated.
		for (int i=0;i<full_amount;i++) {
		if(fishka[i]==null){
			fishka[i]=fishka_child;
			fishka[i].gameObject.SetActive(false);
			break;
		}
		
	}
		
		
		
	}
	
	public static Transform getChild(Vector3 pos){
		for (int i=0;i<full_amount;i++) {
			
			if (fishka[i] != null) {
				Transform temp=fishka[i];
				fishka[i]=null;
				temp.position=pos;
				temp.gameObject.SetActive(true);
				// Unlike getChildSilent, this also sends StartLife to the object.
				temp.SendMessage("StartLife");
				return temp;
			}
			
		}
		return null;
		
	}
	public static Transform getChildSilent(Vector3 pos){
		for (int i=0;i<full_amount;i++) {
			
			if (fishka[i] != null) {
				Transform temp=fishka[i];
				fishka[i]=null;
				temp.position=pos;
				temp.gameObject.SetActive(true);
				return temp;
			}
			
		}
		return null;
		
	}
}
