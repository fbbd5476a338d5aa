using UnityEngine;

public class PlatesItemArray : MonoBehaviour {
	
	public GameObject[] ObjectsItemsArray;
	private int select = -1;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		// Polled every frame from the static selection.
		select = PlatesCategoryListener.ItemSelected;
		
		// Only the chosen plate shows: the others past 0 are hidden here, and any index other
		// than 0 hides element 0 below and shows its own element.
		for(int i = 1; i < ObjectsItemsArray.Length; i++){
			if(i != select) ObjectsItemsArray[i].SetActive(false);
		}
		if(select == 0){
			ObjectsItemsArray[0].SetActive(true);
		}
		else if(select == 1){
			ObjectsItemsArray[0].SetActive(false);
			ObjectsItemsArray[1].SetActive(true);
		}
		else if(select == 2){
			ObjectsItemsArray[0].SetActive(false);
			ObjectsItemsArray[2].SetActive(true);
		}
		else if(select == 3){
			ObjectsItemsArray[0].SetActive(false);
			ObjectsItemsArray[3].SetActive(true);
		}
		else if(select == 4){
			ObjectsItemsArray[0].SetActive(false);
			ObjectsItemsArray[4].SetActive(true);
		}
		else if(select == 5){
			ObjectsItemsArray[0].SetActive(false);
			ObjectsItemsArray[5].SetActive(true);
		}
		else if(select == 6){
			ObjectsItemsArray[0].SetActive(false);
			ObjectsItemsArray[6].SetActive(true);
		}
		else if(select == 7){
			ObjectsItemsArray[0].SetActive(false);
			ObjectsItemsArray[7].SetActive(true);
		}
		else if(select == 8){
			ObjectsItemsArray[0].SetActive(false);
			ObjectsItemsArray[8].SetActive(true);
		}
		else if(select == 9){
			ObjectsItemsArray[0].SetActive(false);
			ObjectsItemsArray[9].SetActive(true);
		}
		else if(select == 10){
			ObjectsItemsArray[0].SetActive(false);
			ObjectsItemsArray[10].SetActive(true);
		}
		else if(select == 11){
			ObjectsItemsArray[0].SetActive(false);
			ObjectsItemsArray[11].SetActive(true);
		}
		
	
	}
}
