using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the item screen in code, as its scene would, and plays touches on it. Places and sizes
/// are design pixels of a 720 x 1280 screen. Every item texture is a blank 120 x 120.
/// </summary>
public class Scene {
	
	public Plates plates;
	public ItemButtonScroller chips, cheese, chillies, cookies;
	// The objects the scripts show and hide, in the order made.
	public List<GameObject> items = new List<GameObject>();
	
	public static Scene Build(int width, int height) {
		Host.NewScene(width, height);
		Scene s = new Scene();
		new GameObject("Main Camera").AddComponent<Camera>().gameObject.AddComponent<bgMultiRes>();
		new GameObject("AppController").AddComponent<AppController>();
		
		s.plates = s.List<Plates, PlatesCategoryListener>("Plates", 12, new Rect(20, 20, 460, 300), 1);
		s.plates.parallelItems = 3;
		new GameObject("PlatesItemArray").AddComponent<PlatesItemArray>().ObjectsItemsArray = s.Objects("Plate", 12);
		
		s.chips = s.List<ItemButtonScroller, ScrollerCategoryListener>("Chips", 8, new Rect(20, 760, 680, 160), 2);
		new GameObject("ChipsSelected").AddComponent<ChipsSelected>().ObjectsItemsArray = s.Objects("Chips", 8);
		
		s.cheese = s.List<ItemButtonScroller, CheeseCategoryListener>("Cheese", 12, new Rect(20, 930, 680, 160), 3);
		s.cheese.isItemsLock = true;
		GUIStyle lockStyle = new GUIStyle { name = "CheeseLock" };
		lockStyle.normal.background = new Texture2D(80, 120);
		s.cheese.optionsSkin.customStyles = s.cheese.optionsSkin.customStyles.Append(lockStyle).ToArray();
		s.cheese.lockedItemArray = new int[] { 0, 0, 0, 3, 3, 5, 5, 8, 8, 10, 10, 12 };
		GameObject cheeseObject = new GameObject("CheeseItemArray");
		cheeseObject.AddComponent<CheeseItemArray>().ObjectsItemsArray = s.Objects("Cheese", 12);
		// Over the plate, in world units of the camera (10 high): between the plates and chips lists.
		BoxCollider2D plate = cheeseObject.AddComponent<BoxCollider2D>();
		plate.center = new Vector2(0, 0.8f);
		plate.size = new Vector2(3, 2.5f);
		
		s.chillies = s.List<ItemButtonScroller, ChilliesCategoryListener>("Chillies", 6, new Rect(20, 1100, 330, 160), 4);
		s.cookies = s.List<ItemButtonScroller, CookiesCategorylistener>("Cookies", 6, new Rect(370, 1100, 330, 160), 5);
		s.chillies.itemSizeFactor = s.cookies.itemSizeFactor = 0.75f;
		foreach (ItemButtonScroller strip in new[] { s.chips, s.cheese, s.chillies, s.cookies }) {
			strip.orientation = ItemButtonScroller.ORIENTATION.HORIZONTAL;
		}
		// The lists take their place on the screen in their first GUI pass.
		Host.Frame();
		return s;
	}
	
	// A list of count item buttons named name + "Button" + i, with an object of listener TListener
	// whose accessoryScrollerList is name + "Option" + i.
	dynamic List<TList, TListener>(string name, int count, Rect window, int id) where TList : MonoBehaviour, new() where TListener : MonoBehaviour, new() {
		GameObject listenerObject = new GameObject(name + "Listener");
		((dynamic)listenerObject.AddComponent<TListener>()).accessoryScrollerList = Objects(name + "Option", count);
		GameObject listObject = new GameObject(name + "List");
		listObject.AddComponent<AudioSource>();
		dynamic list = listObject.AddComponent<TList>();
		list.optionsSkin = new GUISkin();
		list.optionsSkin.customStyles = new GUIStyle[count];
		for (int i = 0; i < count; i++) {
			list.optionsSkin.customStyles[i] = new GUIStyle { name = name + "Button" + i };
			list.optionsSkin.customStyles[i].normal.background = new Texture2D(120, 120);
		}
		list.windowPosition = new Vector2(window.x, window.y);
		list.windowSize = new Vector2(window.width, window.height);
		list.listPadding = new Vector2(10, 10);
		list.buttonMargin = new Vector2(20, 10);
		list.scrollerId = id;
		list.listener = listenerObject;
		return list;
	}
	
	GameObject[] Objects(string name, int count) {
		GameObject[] objects = new GameObject[count];
		for (int i = 0; i < count; i++) {
			objects[i] = new GameObject(name + i);
			objects[i].SetActive(false);
			items.Add(objects[i]);
		}
		return objects;
	}
	
	public static Touch Finger(TouchPhase phase, float x, float y, float dx, float dy) {
		return new Touch { phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy) };
	}
	
	public static void Tap(float x, float y) {
		Host.Frame(Finger(TouchPhase.Began, x, y, 0, 0));
		Host.Frame(Finger(TouchPhase.Ended, x, y, 0, 0));
	}
	
	public static void Drag(float x, float y, float dx, float dy) {
		Host.Frame(Finger(TouchPhase.Began, x, y, 0, 0));
		Host.Frame(Finger(TouchPhase.Moved, x + dx, y + dy, dx, dy));
		Host.Frame(Finger(TouchPhase.Ended, x + dx, y + dy, 0, 0));
	}
	
	public static void Wait(int frames) {
		for (int i = 0; i < frames; i++) { Host.Frame(); }
	}
	
	// The middle of a rect in GUI pixels, as a touch position (origin bottom left).
	public static Vector2 TouchAt(Rect r) {
		return new Vector2(r.x + r.width / 2, Screen.height - (r.y + r.height / 2));
	}
}
