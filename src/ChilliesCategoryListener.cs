/*
 * Saves an index sent by SendMessage into the static ItemSelected, which starts at -1, then
 * deactivates every accessoryScrollerList entry and activates only the indexed one.
 */
using UnityEngine;

public class ChilliesCategoryListener : MonoBehaviour {
	
	public static int ItemSelected = -1;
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
