/*
 * Each frame copies ScrollerCategoryListener.ItemSelected and activates the matching element of
 * ObjectsItemsArray for indexes 0 to 7; other values do nothing.
 */
using UnityEngine;

public class ChipsSelected : MonoBehaviour {
	
	public GameObject[] ObjectsItemsArray;
	private int select = -1;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		select = ScrollerCategoryListener.ItemSelected;
		
		// This class only activates elements; none is deactivated here.
		if(select == 0){
			ObjectsItemsArray[0].SetActive(true);
		}
		else if(select == 1){
			ObjectsItemsArray[1].SetActive(true);
		}
		else if(select == 2){
			ObjectsItemsArray[2].SetActive(true);
		}
		else if(select == 3){
			ObjectsItemsArray[3].SetActive(true);
		}
		else if(select == 4){
			ObjectsItemsArray[4].SetActive(true);
		}
		else if(select == 5){
			ObjectsItemsArray[5].SetActive(true);
		}
		else if(select == 6){
			ObjectsItemsArray[6].SetActive(true);
		}
		else if(select == 7){
			ObjectsItemsArray[7].SetActive(true);
		}
	
	}
}
