/*
 * Records the received index in the static ItemSelected, which starts at 0 so ChipsSelected shows
 * element 0 before any tap, then shows just that accessoryScrollerList entry.
 */
using UnityEngine;

public class ScrollerCategoryListener : MonoBehaviour {
	
	public static int ItemSelected = 0;
	public GameObject[] accessoryScrollerList;
	
	void Start () {
		
	}
	
	void Update () {
	
	}
	
	public void IndexRecieved(int index){
		
		print("Index Number Recieved from Main : " + index);
		Debug.Log(index);
		
		ItemSelected = index;
		
		foreach(GameObject go in accessoryScrollerList){
			go.SetActive(false);
		}
		
		accessoryScrollerList[index].SetActive(true);
	}
	
}
