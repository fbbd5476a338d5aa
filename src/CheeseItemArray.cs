/*
 * Mirrors the cheese selection onto scene objects. Each frame it reads
 * CheeseCategoryListener.ItemSelected and activates the matching element of ObjectsItemsArray. A
 * touch that begins on this object's own 2D collider deactivates elements 0 through 11, so the
 * array needs at least twelve elements for that step.
 */
using UnityEngine;

public class CheeseItemArray : MonoBehaviour {
	
	public GameObject[] ObjectsItemsArray;
	private bool detected;
	private int select = -1;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		// The listener's starting value of -1, or any value above 11, matches no branch, so
		// nothing is activated.
		select = CheeseCategoryListener.ItemSelected;
		
		bool detected = false;
		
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
		else if(select == 8){
			ObjectsItemsArray[8].SetActive(true);
		}
		else if(select == 9){
			ObjectsItemsArray[9].SetActive(true);
		}
		else if(select == 10){
			ObjectsItemsArray[10].SetActive(true);
		}
		else if(select == 11){
			ObjectsItemsArray[11].SetActive(true);
		}
		
		// With no touch, the frame ends after the show step.
		if(Input.touchCount == 0){
			return;
		}
		
		// The first touch is converted from screen pixels to a world point on the main camera, and
		// only x and y are kept for the 2D overlap test.
		Vector3 wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
        Vector2 touchPos = new Vector2(wp.x, wp.y);
		
		if(Input.GetTouch(0).phase == TouchPhase.Began){
			if(!detected){
				// Physics2D.OverlapPoint returns one collider at that point, so the hide step runs
				// only when that collider is this object's.
				if(collider2D == Physics2D.OverlapPoint(touchPos)){
					ObjectsItemsArray[0].SetActive(false);
					ObjectsItemsArray[1].SetActive(false);
					ObjectsItemsArray[2].SetActive(false);
					ObjectsItemsArray[3].SetActive(false);
					ObjectsItemsArray[4].SetActive(false);
					ObjectsItemsArray[5].SetActive(false);
					ObjectsItemsArray[6].SetActive(false);
					ObjectsItemsArray[7].SetActive(false);
					ObjectsItemsArray[8].SetActive(false);
					ObjectsItemsArray[9].SetActive(false);
					ObjectsItemsArray[10].SetActive(false);
					ObjectsItemsArray[11].SetActive(false);
					detected = true;
				}
			}
		}
	}
}
