using UnityEngine;

/// <summary>
/// Game-wide state the item screens read, and the purchase dialogue. Sizes are laid out in design
/// pixels of a 720 x 1280 screen, the 9:16 shape bgMultiRes keeps, and scaled to this screen.
/// </summary>
public class AppController : MonoBehaviour {
	
	public static bool isDialogue = false;
	// 0 until the game is bought. No billing exists here, so nothing sets it.
	public static int isPurchased = 0;
	public static int gamePlayed = 0;
	public static int toPlay = 0;
	public static bool showPurchaseDialogue = false;
	
	public static float getMWidth(float width){
		return width*Screen.width/720f;
	}
	
	public static float getMHeight(float height){
		return height*Screen.height/1280f;
	}
	
	void OnGUI () {
		if(!showPurchaseDialogue) { return; }
		
		// Every list reads isDialogue and stays frozen until OK closes the dialogue.
		isDialogue = true;
		GUI.Box(new Rect(getMWidth(110), getMHeight(480), getMWidth(500), getMHeight(320)), "Play " + toPlay + " more games to unlock this item");
		if(GUI.Button(new Rect(getMWidth(260), getMHeight(680), getMWidth(200), getMHeight(80)), "OK")){
			showPurchaseDialogue = false;
			isDialogue = false;
		}
	}
}
