using System;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time: the scripts keep their state in statics.
public class JobTests {
	
	/// <summary>
	/// xUnit makes a new instance for each test, so these resets run before every test; statics
	/// outlive Host.NewScene, which clears only objects, screen, clock, touches and drawings.
	/// </summary>
	public JobTests() {
		PlatesCategoryListener.ItemSelected = 0;
		ScrollerCategoryListener.ItemSelected = 0;
		CheeseCategoryListener.ItemSelected = -1;
		ChilliesCategoryListener.ItemSelected = -1;
		CookiesCategorylistener.ItemSelected = -1;
		AppController.isDialogue = false;
		AppController.showPurchaseDialogue = false;
		AppController.isPurchased = 0;
		AppController.gamePlayed = 0;
		AppController.toPlay = 0;
	}
	
	/// <summary>
	/// First takes the earliest entry with that name, so for a repeated name such as CheeseLock it
	/// is the first one drawn; it throws if the name was not drawn in the last frame.
	/// </summary>
	static Rect RectOf(string name) { return GUI.drawn.First(d => d.name == name).rect; }
	/// <summary>
	/// Flips y to a touch position: rect (75, 1170, 180, 180) on a 1920 px screen gives (165, 660).
	/// </summary>
	static Vector2 Where(string name) { return Scene.TouchAt(RectOf(name)); }
	static void Tap(string name) { Vector2 p = Where(name); Scene.Tap(p.x, p.y); }
	/// <summary>
	/// The all-digits suffix keeps a prefix such as "Chips" from matching "ChipsOption0", or
	/// "Plate" from matching "PlatesOption0".
	/// </summary>
	static string[] Active(Scene s, string prefix) {
		return s.items.Where(g => g.activeSelf && g.name.StartsWith(prefix) && g.name.Substring(prefix.Length).All(char.IsDigit)).Select(g => g.name).ToArray();
	}
	
	[Fact]
	public void CameraIsKeptPortrait() {
		Scene.Build(800, 1280);
		Assert.Equal(0.5625f, Camera.main.aspect);
	}
	
	[Fact]
	public void TapOnAGridItemReachesItsListenerAndClicks() {
		Scene s = Scene.Build(1080, 1920);
		// Design pixels × 1.5: window 20 + padding 10 + margin 20 across, 760 + 10 + 10 down.
		Assert.Equal(new Rect(75, 1170, 180, 180), RectOf("ChipsButton0"));
		// Each next item is (120 + 20) × 1.5 = 210 px further right.
		Assert.Equal(new Rect(75 + 210, 1170, 180, 180), RectOf("ChipsButton1"));
		// Item 3 starts the second line of three: 60 plus one line of (120 + 10) × 1.5 = 195.
		Assert.Equal(new Rect(75, 60 + 195, 180, 180), RectOf("PlatesButton3"));
		// itemSizeFactor 0.75 gives 120 × 0.75 × 1.5 = 135 px; the window starts at 30, 1650.
		Assert.Equal(new Rect(30 + 45, 1650 + 30, 135, 135), RectOf("ChilliesButton0"));
		Tap("ChipsButton2");
		Assert.Equal(2, ScrollerCategoryListener.ItemSelected);
		Assert.True(s.chips.audio.isPlaying);
	}
	
	[Fact]
	public void DragPastFivePixelsScrollsAndCoastsToAStopWithinTheContent() {
		Scene s = Scene.Build(1080, 1920);
		// A second in, as a player would be.
		Scene.Wait(60);
		Vector2 p = Where("ChipsButton2");
		// A move of 5 px still counts as a tap on item 2 and leaves the offset at 0.
		Scene.Drag(p.x, p.y, -5, 0);
		Assert.Equal(2, ScrollerCategoryListener.ItemSelected);
		Assert.Equal(0, s.chips.scrollBarPosition.x);
		
		Vector2 q = Where("ChipsButton1");
		// At 6 px it is a drag: no new selection, and moving the finger left raises the offset by
		// 6.
		Scene.Drag(q.x, q.y, -6, 0);
		Assert.Equal(2, ScrollerCategoryListener.ItemSelected);
		float x0 = s.chips.scrollBarPosition.x;
		Assert.Equal(6, x0);
		Scene.Wait(1);
		float x1 = s.chips.scrollBarPosition.x;
		Scene.Wait(1);
		float x2 = s.chips.scrollBarPosition.x;
		// Each later frame adds a smaller step, but the offset keeps growing.
		Assert.True(x2 - x1 < x1 - x0 && x2 > x1, "coasts, slowing: " + x0 + " " + x1 + " " + x2);
		Scene.Wait(60);
		float stopped = s.chips.scrollBarPosition.x;
		Scene.Wait(5);
		// Five more frames leave it unchanged, so coasting has ended.
		Assert.Equal(stopped, s.chips.scrollBarPosition.x);
		
		// 8 items of 210 px in a 990 px view: the offset stops at 690.
		Scene.Drag(p.x, p.y, -400, 0);
		Scene.Wait(60);
		Assert.Equal(690, s.chips.scrollBarPosition.x);
		// Back by 20 px: it coasts on back, whatever the last drag was.
		Scene.Drag(p.x - 400, p.y, 20, 0);
		Scene.Wait(1);
		Assert.True(s.chips.scrollBarPosition.x < 670);
		// Two drags of 400 px right are more than the 690 offset; the clamp stops it at 0.
		Scene.Drag(p.x - 400, p.y, 400, 0);
		Scene.Drag(p.x - 400, p.y, 400, 0);
		Scene.Wait(60);
		Assert.Equal(0, s.chips.scrollBarPosition.x);
		
		Vector2 plate = Where("PlatesButton0");
		// Touch y grows upward, so the finger moving up by 100 scrolls the plates grid down by
		// 100.
		Scene.Drag(plate.x, plate.y, 0, 100);
		Assert.Equal(100, s.plates.scrollBarPosition.y);
	}
	
	[Fact]
	public void TapsOffTheItemsSelectNothing() {
		Scene s = Scene.Build(1080, 1920);
		s.plates.parallelItems = 5;
		// One frame so the grid is drawn five to a line before any position is read.
		Scene.Wait(1);
		// Outside the list, level with its first line.
		Scene.Tap(1000, Where("PlatesButton0").y);
		// The empty place after the last of 12 items, 5 to a line.
		Vector2 last = Where("PlatesButton11");
		// Items 10 and 11 fill the third line; one step of 210 px past item 11 is the empty slot.
		Scene.Tap(last.x + 210, last.y);
		// A second finger joins, then the first lifts where it began.
		Vector2 p = Where("PlatesButton1");
		Host.Frame(Scene.Finger(TouchPhase.Began, p.x, p.y, 0, 0));
		// The first finger is held while a second finger begins 200 px to its right.
		Host.Frame(Scene.Finger(TouchPhase.Stationary, p.x, p.y, 0, 0), Scene.Finger(TouchPhase.Began, p.x + 200, p.y, 0, 0));
		Host.Frame(Scene.Finger(TouchPhase.Ended, p.x, p.y, 0, 0));
		// Leaves the list sideways and comes back before lifting.
		Vector2 r = Where("PlatesButton2");
		Host.Frame(Scene.Finger(TouchPhase.Began, r.x, r.y, 0, 0));
		Host.Frame(Scene.Finger(TouchPhase.Moved, r.x + 300, r.y, 300, 0));
		Host.Frame(Scene.Finger(TouchPhase.Moved, r.x, r.y, -300, 0));
		Host.Frame(Scene.Finger(TouchPhase.Ended, r.x, r.y, 0, 0));
		// None of the four gestures may change the reset value 0 or show a plates option.
		Assert.Equal(0, PlatesCategoryListener.ItemSelected);
		Assert.Empty(Active(s, "PlatesOption"));
	}
	
	[Fact]
	public void LockedItemOpensTheDialogueAndFreezesEveryListUntilOk() {
		Scene s = Scene.Build(1080, 1920);
		Vector2 chip = Where("ChipsButton1");
		// lockedItemArray[3] is 3 and gamePlayed is 0, so 3 more games are needed.
		Tap("CheeseButton3");
		Assert.Equal(-1, CheeseCategoryListener.ItemSelected);
		Assert.Equal(3, AppController.toPlay);
		Assert.True(AppController.isDialogue);
		Assert.Contains(GUI.drawn, d => d.name == "Play 3 more games to unlock this item");
		Assert.DoesNotContain(GUI.drawn, d => d.name.StartsWith("Chips"));
		// While the dialogue is up, a tap on a chip changes nothing.
		Scene.Tap(chip.x, chip.y);
		Assert.Equal(0, ScrollerCategoryListener.ItemSelected);
		Tap("OK");
		Assert.False(AppController.isDialogue);
		Scene.Tap(chip.x, chip.y);
		Assert.Equal(1, ScrollerCategoryListener.ItemSelected);
		Tap("CheeseButton1");
		Assert.Equal(1, CheeseCategoryListener.ItemSelected);
	}
	
	[Fact]
	public void LockImageOnlyOverLockedItemsWhileUnpaid() {
		Scene s = Scene.Build(1080, 1920);
		// The first lock drawn is centred over item 3: items 0 to 2 are open at 0 games.
		Assert.Equal(Where("CheeseButton3").x, Where("CheeseLock").x);
		// After 3 games items 3 and 4 are open; 5 still needs 5.
		AppController.gamePlayed = 3;
		// 3 × 210 = 630 px, three items along, so item 5 is on screen.
		s.cheese.scrollBarPosition.x = 3 * 210;
		Scene.Wait(1);
		Assert.Equal(Where("CheeseButton5").x, Where("CheeseLock").x);
		Tap("CheeseButton4");
		Assert.Equal(4, CheeseCategoryListener.ItemSelected);
		Tap("CheeseButton5");
		// lockedItemArray[5] is 5, minus 3 games played, leaves 2.
		Assert.Equal(2, AppController.toPlay);
		Tap("OK");
		
		AppController.isPurchased = 1;
		Scene.Wait(1);
		Assert.DoesNotContain(GUI.drawn, d => d.name == "CheeseLock");
		Tap("CheeseButton5");
		Assert.Equal(5, CheeseCategoryListener.ItemSelected);
		Assert.False(AppController.showPurchaseDialogue);
	}
	
	[Fact]
	public void PlatesTapSendsTheIndexOfTheScrolledGrid() {
		Scene s = Scene.Build(1080, 1920);
		Vector2 p = Where("PlatesButton4");
		// Down by one line (130 design px = 195): the item under the finger is now 7.
		s.plates.scrollBarPosition.y = 195;
		Scene.Wait(1);
		Scene.Tap(p.x, p.y);
		// One line down with 3 to a line: item 4 becomes 4 + 3 = 7.
		Assert.Equal(7, PlatesCategoryListener.ItemSelected);
	}
	
	[Fact]
	public void EachListenerKeepsTheIndexAndShowsOnlyThatOption() {
		Scene s = Scene.Build(1080, 1920);
		foreach ((string name, Func<int> selected) in new (string, Func<int>)[] {
				("Plates", () => PlatesCategoryListener.ItemSelected), ("Chips", () => ScrollerCategoryListener.ItemSelected),
				("Cheese", () => CheeseCategoryListener.ItemSelected), ("Chillies", () => ChilliesCategoryListener.ItemSelected),
				("Cookies", () => CookiesCategorylistener.ItemSelected) }) {
			// Tapping 2 first checks that its option is hidden again when 1 is chosen.
			Tap(name + "Button2");
			Tap(name + "Button1");
			Assert.Equal(1, selected());
			Assert.Equal(new[] { name + "Option1" }, Active(s, name + "Option"));
		}
	}
	
	[Fact]
	public void PlatesItemArrayShowsTheChosenPlateAndHidesPlateZero() {
		Scene s = Scene.Build(1080, 1920);
		Assert.Equal(new[] { "Plate0" }, Active(s, "Plate"));
		Tap("PlatesButton4");
		Assert.Equal(new[] { "Plate4" }, Active(s, "Plate"));
		Tap("PlatesButton2");
		Assert.Equal(new[] { "Plate2" }, Active(s, "Plate"));
		Tap("PlatesButton0");
		Assert.Equal(new[] { "Plate0" }, Active(s, "Plate"));
	}
	
	[Fact]
	public void ChipsSelectedShowsEachChosenChips() {
		Scene s = Scene.Build(1080, 1920);
		Tap("ChipsButton1");
		Tap("ChipsButton3");
		// Chips0 stays shown and each chosen chips is added, not swapped.
		Assert.Equal(new[] { "Chips0", "Chips1", "Chips3" }, Active(s, "Chips"));
	}
	
	[Fact]
	public void TouchOnTheCheeseColliderHidesAllCheeseForAFrame() {
		Scene s = Scene.Build(1080, 1920);
		Tap("CheeseButton1");
		Assert.Equal(new[] { "Cheese1" }, Active(s, "Cheese"));
		// The collider is a 3 x 2.5 box at (0, 0.8) of a camera 10 world units high.
		float y = 1920 * (1 + 0.8f / 5) / 2;
		Host.Frame(Scene.Finger(TouchPhase.Began, 100, y, 0, 0));
		Assert.Equal(new[] { "Cheese1" }, Active(s, "Cheese"));
		Host.Frame(Scene.Finger(TouchPhase.Began, 540, y, 0, 0));
		Assert.Empty(Active(s, "Cheese"));
		Scene.Wait(1);
		// One frame later the chosen cheese is shown again.
		Assert.Equal(new[] { "Cheese1" }, Active(s, "Cheese"));
	}
	
	[Fact]
	public void GridKeepsItsPlaceAndSizeOnAnotherScreen() {
		Scene.Build(1440, 1280);
		// Item 4 of 3 to a line: design (190, 170), 120 square; twice as wide, as high.
		Assert.Equal(new Rect(380, 170, 240, 120), RectOf("PlatesButton4"));
		// The tap must reach item 4 even when width and height scale differently.
		Tap("PlatesButton4");
		Assert.Equal(4, PlatesCategoryListener.ItemSelected);
	}
}
