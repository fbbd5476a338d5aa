/*
 * Same touch-driven button grid as ItemButtonScroller, but without lock gating. Every custom style
 * of optionsSkin is one item, no lock overlay is drawn, and a tap on a cell sends IndexRecieved
 * with its index to listener. OnGUI sets the window rectangles that Update uses to hit-test
 * touches. Update turns one finger into taps, drags and inertial scrolling of scrollBarPosition,
 * and DoWindow lays the cells out and draws those that overlap the visible width.
 */
using UnityEngine;

public class Plates : MonoBehaviour {
	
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
	int[] lockedItemArray;
	
	void Start () {
			// Every custom style is an item here; no style is held back for a lock overlay.
			totalItems = optionsSkin.customStyles.Length;
		
		itemSize.x = AppController.getMWidth(optionsSkin.customStyles[0].normal.background.width);
		itemSize.y = AppController.getMHeight(optionsSkin.customStyles[0].normal.background.height);
		
		itemSize.x = itemSize.x*itemSizeFactor;
		itemSize.y = itemSize.y*itemSizeFactor;
	}

	void Update () {
		if (AppController.isDialogue) { return; }
		
		// Start of Changes Made After Single Touch Giving Wrong Row Bug /
		
		if (Input.touchCount != 1) {
            // Zero or several fingers cancel any pending tap and leave only the coast running.
            selectedItemIndex = -1;

            // Start of Inertia Code /
			if (scrollVelocity != 0.0f) {
	            // slow down over time
	            float t = Time.time;
	            // Normalised time since release: with inertiaDuration 0.75, 0.15 s in gives t 0.2
	            // and v at 80% of scrollVelocity. Lerp clamps t, so v is 0 from t 1 on.
	            t -= timeTouchPhaseEnded;
	            t /= inertiaDuration;
	            float v = Mathf.Lerp(scrollVelocity, 0, t);
				if (orientation == ORIENTATION.VERTICAL) {
					scrollBarPosition.y += v * Time.deltaTime;
				}
				else {
					scrollBarPosition.x -= v * Time.deltaTime;
				}
	            // t is a fraction here: coasting is cleared at t = 1, when v has reached 0.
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
				// Vertical drags add the finger delta and horizontal drags subtract it, so the
				// content follows the finger. Only moves over 5 pixels scroll and disarm the tap.
				if(touch.deltaPosition.y>5 || touch.deltaPosition.y<-5){
					selectedItemIndex = -1;
					previousDelta = touch.deltaPosition.y;
					scrollBarPosition.y += touch.deltaPosition.y;
				}
				
				// The last true check wins, so 80 first sets 2 and then 3; a delta of exactly 0
				// sets 0.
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
				selectedItemIndex=-1;
            }
			else {
				// Reached when no tap is armed, such as after a drag: direction -3 over a 0.05 s
				// frame starts a coast of -900 per second.
				scrollVelocity = (direction*15)/touch.deltaTime;
				timeTouchPhaseEnded = Time.time;
			}
        }
		
		// End of Changes Made After Single Touch Giving Wrong Row Bug /
	}

    // Start of Position Of All Buttons And Scroll Area /

	void OnGUI () {
		if (AppController.isDialogue) { return; }
		
		// Recomputed on every GUI event and read back by IsTouchInsideList during the next Update.
		windowRect = new Rect(AppController.getMWidth(windowPosition.x), AppController.getMHeight(windowPosition.y), 
			AppController.getMWidth(windowSize.x), AppController.getMHeight(windowSize.y));
		listVisibleInWindowSize = new Vector2(windowRect.width-2*AppController.getMWidth(listPadding.x), 
			windowRect.height-2*AppController.getMHeight(listPadding.y));

		// scrollerId is the window id, which must differ between windows drawn together.
		GUI.Window(scrollerId, windowRect, DoWindow, string.Empty, rowSelectedStyle);
	}

	void DoWindow (int windowID) {
	
		Rect contentArea = new Rect (AppController.getMWidth(listPadding.x), 
            AppController.getMHeight(listPadding.y), 
            listVisibleInWindowSize.x, 
            listVisibleInWindowSize.y);

        // Guards the divisions below; the field itself is rewritten to 1.
        if (parallelItems == 0) {
            parallelItems = 1;
        }

        int totalRows = 0;
        int row = 0;
		int col = 0;
		
		// Rounds up: 7 items with parallelItems 2 give 4 rows, the last one half full.
		if(totalItems % parallelItems == 0) {
            totalRows = totalItems / parallelItems;
        }
        else {
            totalRows = totalItems / parallelItems + 1;
        }
		
		// A horizontal list puts the row count along x, so parallelItems becomes the number of
		// stacked rows.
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
		
			
		// Walks the cells row by row, wrapping after itemsIn_axis.x columns; TouchToRowIndex
		// assumes the same row-major order.
		for (int i = 0; i < totalItems; i++) {
			// Cells outside the visible horizontal range are skipped; vertical position is not
			// tested.
			if ((rBtn.xMax >= scrollBarPosition.x) && (rBtn.xMin <= scrollBarPosition.x + contentArea.width)) {
				// The click result is discarded because taps are detected in Update from touches.
				GUI.Button(rBtn, string.Empty, optionsSkin.customStyles[i]);
            }
			
			// calculate next row
			col = (int)(i%itemsIn_axis.x);
			row = (int)(i/itemsIn_axis.x);
			 
			if(col < itemsIn_axis.x-1){
				rBtn.x += itemSize.x+AppController.getMWidth(buttonMargin.x);
			}
			else {
				rBtn.x = AppController.getMWidth(buttonMargin.x);
				rBtn.y += itemSize.y + AppController.getMHeight(buttonMargin.y);
			}	
		}
		
		GUI.EndScrollView();
	}

	int TouchToRowIndex (Vector2 touchPos) {
		int row = -1;
        int col = -1;
		// Maps the screen touch into scrolled content space, flipping y because touch y grows
		// upward, then floors by cell pitch; with a 120 pitch, content x 250 lands in column 2.
		float yPos = Screen.height - touchPos.y;
        yPos += scrollBarPosition.y;
        yPos -= AppController.getMHeight(windowPosition.y);
        yPos -= AppController.getMHeight(listPadding.y);
        // we round down to get the row number
        row = Mathf.FloorToInt(yPos/(itemSize.y + AppController.getMHeight(buttonMargin.y)));
		
		float xPos = touchPos.x;
        xPos += scrollBarPosition.x;
        xPos -= AppController.getMWidth(windowPosition.x);
        xPos -= AppController.getMWidth(listPadding.x);
        // we round down to get the column number
        col = Mathf.FloorToInt(xPos/(itemSize.x + AppController.getMWidth(buttonMargin.x)));
        
        // make sure we don't go outside the list
        row = Mathf.Min(row, (int)itemsIn_axis.y-1);
		col = Mathf.Min(col, (int)itemsIn_axis.x-1);
		
		// A cell index past the last item, such as a gap at the end of the final row, gives -1, so
		// no tap is armed.
		int index = row * (int)itemsIn_axis.x + col;
		if (index >= totalItems) {
			return -1;
		}
		return index;
    }

    /// <summary>
    /// Tests the touch against the padded content area in top-down GUI coordinates, offset by
    /// windowRect from the last OnGUI.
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
	
	void onItemClicked(int itemIndex) {
		
		// Every tapped index goes straight to IndexRecieved on listener; no lock check applies.
		listener.SendMessage("IndexRecieved",itemIndex);
	}
}
