/*
 * Draws a scrollable grid of image buttons in an immediate-mode GUI window, driven by
 * single-finger touch rather than GUI clicks. Each custom style of optionsSkin is one item. With
 * isItemsLock, the last style is a lock overlay, and an item stays locked while
 * AppController.isPurchased is 0 and gamePlayed is below its lockedItemArray entry. OnGUI
 * recomputes the rectangles that Update reads for hit-testing. Update turns a touch into a tap, a
 * drag or an inertial coast, and a tap reports its cell to listener.
 */
using UnityEngine;

public class ItemButtonScroller : MonoBehaviour {
	
	/// <summary>
	/// The background texture of style 0 sets the size of every cell, so all item textures are laid
	/// out as if they matched it.
	/// </summary>
	public GUISkin optionsSkin;
	public GUIStyle rowSelectedStyle;
	
	public int lockerId;
	public int scrollerId = 0;
	
	public enum ORIENTATION { VERTICAL, HORIZONTAL };
	
	public ORIENTATION orientation = ORIENTATION.VERTICAL;
	
	public Vector2 windowPosition;
	public Vector2 windowSize;
	public Vector2 listPadding;
	public Vector2 buttonMargin;
	
	public Vector2 scrollBarPosition = Vector2.zero;
	
	public GameObject listener;
	
	public bool isItemsLock;
	
	public float inertiaDuration = 0.75f;
	public float itemSizeFactor = 1f;
	/// <summary>
	/// Cells per row in vertical mode, or per column in horizontal mode; DoWindow turns 0 into 1
	/// before dividing by it.
	/// </summary>
	public int parallelItems = 1;
	
	
	private int totalItems;
	private float scrollVelocity;
	private float timeTouchPhaseEnded;
	private int selectedItemIndex = -1;
	private float previousDelta;
	private int direction;
	private Vector2 itemsIn_axis;
	private Vector2 itemSize;
	private Rect windowRect;
	private Vector2 listVisibleInWindowSize;
	private Rect rBtn;
	private Rect rLock;
	// Games to play before each item unlocks, set by the scene.
	public int[] lockedItemArray;
	
	void Start () {
		if(isItemsLock){
			// The lock overlay style is not an item, so 13 styles give 12 items.
			totalItems = optionsSkin.customStyles.Length-1;
		}
		else{
			totalItems = optionsSkin.customStyles.Length;
		}
		
		// Width and height are scaled by AppController first, then by itemSizeFactor; a factor of
		// 0.5 halves both.
		itemSize.x = AppController.getMWidth(optionsSkin.customStyles[0].normal.background.width);
		itemSize.y = AppController.getMHeight(optionsSkin.customStyles[0].normal.background.height);
		
		itemSize.x = itemSize.x*itemSizeFactor;
		itemSize.y = itemSize.y*itemSizeFactor;
	}

	void Update () {
		if (AppController.isDialogue) { return; }
		
		// Start of Changes Made After Single Touch Giving Wrong Row Bug /
		
		if (Input.touchCount != 1) {
            // No finger or more than one finger drops any armed tap, and only inertia runs then.
            selectedItemIndex = -1;

            // Start of Inertia Code /
			if (scrollVelocity != 0.0f) {
	            // slow down over time
	            float t = Time.time;
	            // t is the fraction of inertiaDuration since release. With 0.75, at 0.375 s t is
	            // 0.5 and v is half of scrollVelocity. Mathf.Lerp clamps t, so v stays 0 past the
	            // end.
	            t -= timeTouchPhaseEnded;
	            t /= inertiaDuration;
	            float v = Mathf.Lerp(scrollVelocity, 0, t);
				if (orientation == ORIENTATION.VERTICAL) {
					scrollBarPosition.y += v * Time.deltaTime;
				}
				else {
					scrollBarPosition.x -= v * Time.deltaTime;
				}
	            // t here is a fraction, not seconds: velocity is cleared once t reaches 1,
	            // inertiaDuration after release, when v has reached 0.
	            if (t >= 1.0f) {
	                scrollVelocity = 0.0f;
	            }
	        }
			// End of Inertia Code /

			return;
        }
		
		Touch touch = Input.touches[0];
		bool touchInList = IsTouchInsideList(touch.position);

        if (touch.phase == TouchPhase.Began && touchInList) {
            // A press inside the list arms a tap on the cell under the finger and stops any coast.
            selectedItemIndex = TouchToRowIndex(touch.position);
			previousDelta = 0.0f;
			scrollVelocity = 0.0f;
        }
		else if (touch.phase == TouchPhase.Canceled || !touchInList){
			selectedItemIndex = -1;
			previousDelta = 0.0f;
		}
		else if (touch.phase == TouchPhase.Moved && touchInList){
			if (orientation == ORIENTATION.VERTICAL) {
				// Moves of 5 pixels or less per frame count as finger jitter and keep the tap
				// armed. Larger ones scroll with the finger and disarm it.
				if(touch.deltaPosition.y>5 || touch.deltaPosition.y<-5){
					selectedItemIndex = -1;
					previousDelta = touch.deltaPosition.y;
					scrollBarPosition.y += touch.deltaPosition.y;
				}
				
				// Later checks overwrite earlier ones: a delta of 10 gives 1, 30 gives 2, 80 gives
				// 3, and -30 gives -2.
				if(touch.deltaPosition.y==0) direction=0;
				if(touch.deltaPosition.y<20){if(touch.deltaPosition.y>0){direction=1;}}
				if(touch.deltaPosition.y>=20) direction=2;
				if(touch.deltaPosition.y>70) direction=3;

				if(touch.deltaPosition.y<0){if(touch.deltaPosition.y>-20){direction=-1;}}
				if(touch.deltaPosition.y<=-20) direction=-2;
				if(touch.deltaPosition.y<-70) direction=-3;
			}
			else {
				if(touch.deltaPosition.x>5 || touch.deltaPosition.x<-5){
					selectedItemIndex = -1;
					previousDelta = touch.deltaPosition.x;
					scrollBarPosition.x -= touch.deltaPosition.x;
				}
				
				if(touch.deltaPosition.x==0) direction=0;
				if(touch.deltaPosition.x<20){if(touch.deltaPosition.x>0){direction=1;}}
				if(touch.deltaPosition.x>=20) direction=2;
				if(touch.deltaPosition.x>70) direction=3;
	
				if(touch.deltaPosition.x<0){if(touch.deltaPosition.x>-20){direction=-1;}}
				if(touch.deltaPosition.x<=-20) direction=-2;
				if(touch.deltaPosition.x<-70) direction=-3;
			}
		}
		else if (touch.phase == TouchPhase.Ended && touchInList) {
			if (selectedItemIndex > -1) {
                Debug.Log("Player selected row " + selectedItemIndex);
                onItemClicked(selectedItemIndex);
				scrollVelocity = 0.0f;
				previousDelta = 0.0f;
				direction=0;
				if(!audio.isPlaying) audio.Play();
            }
			else {
				// Release speed is direction*15 divided by the last frame's touch time, so
				// direction 2 over 0.02 s gives 1500 per second.
				scrollVelocity = (direction*15)/touch.deltaTime;
				timeTouchPhaseEnded = Time.time;
			}
        }
		
		// End of Changes Made After Single Touch Giving Wrong Row Bug /
	}

    // Start of Position Of All Buttons And Scroll Area /

	void OnGUI () {
		if (AppController.isDialogue) { return; }
		
		// Design-space values are scaled each GUI pass. The visible list is the window minus
		// padding on both sides, so a scaled width of 400 with padding 20 leaves 360.
		windowRect = new Rect(AppController.getMWidth(windowPosition.x), AppController.getMHeight(windowPosition.y), 
			AppController.getMWidth(windowSize.x), AppController.getMHeight(windowSize.y));
		listVisibleInWindowSize = new Vector2(windowRect.width-2*AppController.getMWidth(listPadding.x), 
			windowRect.height-2*AppController.getMHeight(listPadding.y));

		GUI.Window(scrollerId, windowRect, DoWindow, string.Empty, rowSelectedStyle);
	}

	void DoWindow (int windowID) {
	
		Rect contentArea = new Rect (AppController.getMWidth(listPadding.x), 
            AppController.getMHeight(listPadding.y), 
            listVisibleInWindowSize.x, 
            listVisibleInWindowSize.y);

        if (parallelItems == 0) {
            parallelItems = 1;
        }

        int totalRows = 0;
        int row = 0;
		int col = 0;
		
		// Ceiling division: 12 items with 5 per row give 3 rows.
		if(totalItems % parallelItems == 0) {
            totalRows = totalItems / parallelItems;
        }
        else {
            totalRows = totalItems / parallelItems + 1;
        }
		
		if(orientation == ORIENTATION.HORIZONTAL){
			itemsIn_axis.x = totalRows;
			itemsIn_axis.y = parallelItems;
		}
		else {
			itemsIn_axis.x = parallelItems;
			itemsIn_axis.y = totalRows;
		}

        Vector2 fullSize;
		
		fullSize.x = itemsIn_axis.x*(itemSize.x+AppController.getMWidth(buttonMargin.x));
		fullSize.y = itemsIn_axis.y*(itemSize.y + AppController.getMHeight(buttonMargin.y));

		// set up the scrollable area
        Rect scrollableArea = new Rect(0, 0, fullSize.x, fullSize.y);

        // begin tracking
        scrollBarPosition = GUI.BeginScrollView(contentArea, scrollBarPosition,
				scrollableArea, false, false);

        // calculate first row
        rBtn = new Rect(AppController.getMWidth(buttonMargin.x), AppController.getMHeight(buttonMargin.y),
            itemSize.x, itemSize.y);
			
        
		if(isItemsLock){
			rLock = new Rect(AppController.getMWidth(buttonMargin.x - 40) + rBtn.width/2, 
				AppController.getMHeight(buttonMargin.y - 60) + rBtn.height/2, AppController.getMWidth(80f), 
				AppController.getMWidth(120f));
		}
		
			
		// Cells fill left to right and wrap after itemsIn_axis.x columns. With 3 columns, items 0
		// and 1 step right and item 2 starts the next row.
		for (int i = 0; i < totalItems; i++) {
			if ((rBtn.xMax >= scrollBarPosition.x) && (rBtn.xMin <= scrollBarPosition.x + contentArea.width)) {
				// The button's return value is ignored; selection comes from the touch code in
				// Update.
				GUI.Button(rBtn, string.Empty, optionsSkin.customStyles[i]);
                if(AppController.isPurchased == 0 && isItemsLock && checkUnlockButtonState(i)){
					GUI.Button(rLock, string.Empty, optionsSkin.customStyles[optionsSkin.customStyles.Length-1]);
				}
            }
			
			// calculate next row
			col = (int)(i%itemsIn_axis.x);
			row = (int)(i/itemsIn_axis.x);
			 
			if(col < itemsIn_axis.x-1){
				rBtn.x += itemSize.x+AppController.getMWidth(buttonMargin.x);
				if(isItemsLock){
					rLock.x += itemSize.x+AppController.getMWidth(buttonMargin.x);
				}
			}
			else {
				rBtn.x = AppController.getMWidth(buttonMargin.x);
				rBtn.y += itemSize.y + AppController.getMHeight(buttonMargin.y);
				
				if(isItemsLock){
					rLock.x = AppController.getMWidth(buttonMargin.x - 40) + rBtn.width/2;
					rLock.y += itemSize.y + AppController.getMHeight(buttonMargin.y);
				}
			}	
		}
		
		GUI.EndScrollView();
	}

	int TouchToRowIndex (Vector2 touchPos) {
		int row = -1;
        int col = -1;
		float yPos = Screen.height - touchPos.y;
        yPos += scrollBarPosition.y;
        yPos -= AppController.getMHeight(windowPosition.y);
        yPos -= AppController.getMHeight(listPadding.y);
        // we round down to get the row number
        row = Mathf.FloorToInt(yPos/(itemSize.y + AppController.getMHeight(buttonMargin.y)));
		
		// Moves the touch into content space: y is flipped from bottom-up screen space, both axes
		// add the scroll offset and drop the window and padding origins, then floor by cell plus
		// margin, so y 250 with 100 per cell gives row 2.
		float xPos = touchPos.x;
        xPos += scrollBarPosition.x;
        xPos -= AppController.getMWidth(windowPosition.x);
        xPos -= AppController.getMWidth(listPadding.x);
        // we round down to get the column number
        col = Mathf.FloorToInt(xPos/(itemSize.x + AppController.getMWidth(buttonMargin.x)));
        
        // make sure we don't go outside the list
        row = Mathf.Min(row, (int)itemsIn_axis.y-1);
		col = Mathf.Min(col, (int)itemsIn_axis.x-1);
		
		// Row-major, matching the layout in DoWindow: row 2, column 1 with 3 columns gives 7. An
		// empty slot in the last row returns -1.
		int index = row * (int)itemsIn_axis.x + col;
		if (index >= totalItems) {
			return -1;
		}
		return index;
    }

    /// <summary>
    /// Both branches flip y the same way. Before the first OnGUI the rectangle has zero size, so no
    /// touch is inside.
    /// </summary>
    bool IsTouchInsideList (Vector2 touchPos) {
		
		Vector2 tempPos;
		if(orientation == ORIENTATION.VERTICAL){
        	tempPos = new Vector2(touchPos.x, Screen.height - touchPos.y);
		}
		else {
			tempPos = new Vector2(touchPos.x, Screen.height - touchPos.y);
		}
		Rect contentArea = new Rect (AppController.getMWidth(listPadding.x) + windowRect.x, 
            AppController.getMHeight(listPadding.y) + windowRect.y, 
            listVisibleInWindowSize.x, 
            listVisibleInWindowSize.y);
        return contentArea.Contains(tempPos);
    }
	
	/// <summary>
	/// A locked item on an unpurchased install does not reach listener. Instead the games still
	/// needed go to AppController.toPlay and the dialogue flag is raised, so a threshold of 5 with
	/// 2 played sets toPlay to 3.
	/// </summary>
	void onItemClicked(int itemIndex) {
		
		if(isItemsLock){
			if(checkUnlockButtonState(itemIndex) && AppController.isPurchased == 0){
				AppController.toPlay = lockedItemArray[itemIndex] - AppController.gamePlayed;
				AppController.showPurchaseDialogue = true;
			}
			else{
				listener.SendMessage("IndexRecieved",itemIndex);
			}
		}
		else{
			listener.SendMessage("IndexRecieved",itemIndex);
		}
	}
	
	bool checkUnlockButtonState(int indexNumber){
		if(AppController.gamePlayed < lockedItemArray[indexNumber]){
			return true;
		}
		return false;
	}
}
