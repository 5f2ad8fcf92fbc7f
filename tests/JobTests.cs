// Tests of Program's jobs, run through its scripts, joined as the example's levels join them, on the stand-in for the Unity engine.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the game through Levels and Engine as a player would; engine state is static, so each
/// test first reloads a level, and Play opens the menu before the game to reset values that earlier
/// tests left behind.
/// </summary>
public class JobTests {
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// xUnit makes a new instance per test, so output gathers only the lines printed during that
	/// test, where the sound assertions look.
	/// </summary>
	public JobTests () {
		Console.SetOut(output);
		Engine.levels = Levels.Build;
	}

	/// <summary>
	/// LoadLevel only records the index; this frame clears the old objects, builds the level and
	/// runs its first Start and Update.
	/// </summary>
	static void Open (int level) {
		Application.LoadLevel(level);
		Engine.Frame();
	}

	/// <summary>
	/// Level 0 comes first because the menu sets Time.timeScale back to 1 and the screen to 1280 by
	/// 720, as the first test asserts.
	/// </summary>
	static GameController Play () {
		Open(0);
		Open(3);
		return GameObject.Find("EjectZone").GetComponent<GameController>();
	}

	/// <summary>
	/// Five seconds at speed 1 is 250 frames, by which time the first food has reached the eject
	/// zone.
	/// </summary>
	static (GameController game, Food food) FoodInTheEjectZone () {
		var game = Play();
		Engine.Run(5f);
		return (game, Foods(game)[0]);
	}

	static Food[] Foods (GameController game) => game.canvas.transform.FindChild("FoodContainer").Cast<Transform>().Select(f => f.GetComponent<Food>()).ToArray();

	static string Art (GameObject shown) => shown.GetComponent<Image>().sprite.name;

	/// <summary>
	/// Looks up the private foodValues entry at the index of the food's sprite in foodSprites, so
	/// sprite food3 gives the third value.
	/// </summary>
	static int Value (Food food) {
		var values = (int[])typeof(Food).GetField("foodValues", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(food);
		return values[Array.IndexOf(food.foodSprites, food.GetComponent<Image>().sprite)];
	}

	static void At (float x, float y, GameObject target) {
		Assert.Equal(x, target.transform.position.x, 3);
		Assert.Equal(y, target.transform.position.y, 3);
	}

	[Fact]
	public void MainMenuSetsTheScreenAndItsButtonsOpenLevels () {
		// Set to other values first, so the assertion shows that the menu's Start changes them.
		Screen.SetResolution(800, 600, false);
		Time.timeScale = 0f;
		Open(0);
		Assert.Equal((1f, 1280, 720), (Time.timeScale, Screen.width, Screen.height));
		// Each click runs a frame that loads the chosen level; levels 1 and 2 are built as menus
		// too, so the next button is still there.
		foreach (var (button, level) in new[] { ("playGreeting", 1), ("cancelGreeting", 0), ("playPS", 2), ("playGame", 3) }) {
			Assert.True(Levels.Click(button, new string[0]));
			Assert.Equal(level, Application.loadedLevel);
		}
		Open(0);
		Levels.Click("quitGame", new string[0]);
		Assert.True(Engine.quit);
		Engine.quit = false;
	}

	[Fact]
	public void ConveyorBeltScrolls () {
		var material = Play().conveyorBelt.GetComponent<Renderer>().material;
		var before = material.GetTextureOffset("_MainTex").x;
		Engine.Run(2f);
		// 100 frames move the texture offset by exactly -1.
		Assert.Equal(before - 1f, material.GetTextureOffset("_MainTex").x, 3);
	}

	[Fact]
	public void FoodSpawnsAtTheRightEdgeEachFasterAndSoonerDownToTheFloor () {
		var game = Play();
		Engine.Frame();
		var first = Assert.Single(Foods(game));
		// The right screen edge: at 1280 by 720 with orthographicSize 5, a pixel is 10/720 units,
		// so x is 640 × 10/720, about 8.9.
		Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x, first.transform.position.x, 1);
		Assert.Equal(game.conveyorBelt.transform.position.y, first.transform.position.y);
		Assert.Contains(first.GetComponent<Image>().sprite, first.foodSprites);
		Assert.Equal(3f, game.foodSpawnTimerValue);
		Engine.Run(3f);
		Assert.Equal(2, Foods(game).Length);
		Assert.Equal(first.foodSpeed + 0.03f, Foods(game)[1].foodSpeed, 4);
		// Each spawn makes the next food 0.03 faster and shortens the timer by 0.05, from 3 to
		// 2.95.
		Assert.Equal(2.95f, game.foodSpawnTimerValue, 4);
		game.foodSpawnTimerValue = 0.78f;
		// From 0.78 one more spawn would give 0.73, but the timer stops at its floor of 0.75.
		game.spawnFood();
		Assert.Equal(0.75f, game.foodSpawnTimerValue);
	}

	[Fact]
	public void FoodEntersTheEjectZone () {
		var (game, food) = FoodInTheEjectZone();
		Assert.Equal(food.gameObject, game.ejectorZoneFood);
	}

	[Fact]
	public void FeedSendsTheFoodToTheCatWhoseWeightChangesByItsValue () {
		var (game, food) = FoodInTheEjectZone();
		Levels.Click("feedFood", new string[0]);
		Assert.Equal((3f, game.catObject), (food.foodSpeed, food.moveTarget));
		Engine.Run(3f);
		// 8 is the cat's starting weight, the one the label shows as "8 lbs".
		Assert.Equal(8 + Value(food), game.catObject.GetComponent<Cat>().catFatness);
		Assert.False(food.gameObject);
		Assert.Contains("sound: eating", output.ToString());
	}

	[Fact]
	public void CatStateFollowsTheWeight () {
		var game = Play();
		var cat = game.catObject.GetComponent<Cat>();
		foreach (var (weight, state) in new[] { (19, 1), (20, 2), (35, 3), (50, 4) }) {
			game.spawnFood();
			Engine.Frame();
			var food = Foods(game).Last();
			// The weight is set so that eating lands exactly on the weight under test; moving the
			// food onto the cat makes them overlap on the next frame.
			cat.catFatness = weight - Value(food);
			food.transform.position = game.catObject.transform.position;
			Engine.Frame();
			Assert.Equal(state, cat.catState);
		}
	}

	[Fact]
	public void EjectSendsTheFoodToTheVacuum () {
		var (game, food) = FoodInTheEjectZone();
		Levels.Click("ejectFood", new string[0]);
		Assert.Equal(game.vacuumObject, food.moveTarget);
		Engine.Run(5f);
		Assert.False(food.gameObject);
		Assert.Equal(8, game.catObject.GetComponent<Cat>().catFatness);
		Assert.Matches("sound: click.*\\s+sound: vacuum(.|\\s)*sound: donk", output.ToString());
	}

	[Fact]
	public void SixFoodsInTheGarbageEndTheGame () {
		var game = Play();
		Engine.Run(17f);
		Assert.Equal((1, "garbage1"), (game.garbageCounter, Art(game.garbageSprite)));
		Assert.Contains("sound: garbage", output.ToString());
		Engine.Run(14f);
		Assert.Equal((6, "garbage6", 0f), (game.garbageCounter, Art(game.garbageSprite), Time.timeScale));
		Assert.True(game.gameoverPanel.activeSelf);
		Assert.Equal("gameOver", Art(game.gameOverImage));
		Assert.Equal("You weighed\r\n 8 lbs!", game.gameOverWeight.GetComponent<Text>().text);
	}

	[Fact]
	public void AStarvedCatEndsTheGame () {
		var game = Play();
		game.catObject.GetComponent<Cat>().catFatness = 0;
		Engine.Frame();
		Assert.True(game.gameoverPanel.activeSelf);
		Assert.Equal("gameOverStarved", Art(game.gameOverImage));
		Assert.False(game.gameOverWeight.activeSelf);
	}

	[Fact]
	public void ClockCountsDownStandsWhilePausedAndEndsTheGameAtZero () {
		var game = Play();
		Engine.Run(10f);
		Assert.Equal("149 secs", game.clockText.text);
		// Escape pauses, so five more seconds leave the clock unchanged.
		Engine.Frame("escape");
		Engine.Run(5f);
		Assert.Equal("149 secs", game.clockText.text);
		Engine.Frame("escape");
		// Setting the private clockTimer to 1 lets two seconds run it out.
		typeof(GameController).GetField("clockTimer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(game, 1f);
		Engine.Run(2f);
		Assert.Equal(("0 secs", 0f), (game.clockText.text, Time.timeScale));
		Assert.True(game.gameoverPanel.activeSelf);
		Assert.Equal("You weighed\r\n 8 lbs!", game.gameOverWeight.GetComponent<Text>().text);
	}

	[Fact]
	public void PauseStopsTimeAndTheButtonsAndResumeRestoresTheSpeed () {
		var game = Play();
		Levels.Click("gameSpeed", new string[0]);
		Engine.Run(5f);
		Levels.Click("pauseMenu", new string[0]);
		Assert.Equal((0f, "menuOpen"), (Time.timeScale, Art(game.menuSprite)));
		Assert.True(game.pausePanel.activeSelf);
		var food = game.ejectorZoneFood;
		Levels.Click("feedFood", new string[0]);
		Levels.Click("ejectFood", new string[0]);
		Levels.Click("gameSpeed", new string[0]);
		// While the game is paused, none of the three buttons acts: the food stays in the zone
		// with no move target and time stays stopped.
		Assert.Equal((food, null, 0f), (game.ejectorZoneFood, food.GetComponent<Food>().moveTarget, Time.timeScale));
		Levels.Click("resumeButton", new string[0]);
		Assert.Equal((2f, "menu"), (Time.timeScale, Art(game.menuSprite)));
		Assert.False(game.pausePanel.activeSelf);
		Levels.Click("gameSpeed", new string[0]);
		Levels.Click("quitButton", new string[0]);
		Assert.Equal((0, 1f), (Application.loadedLevel, Time.timeScale));
	}

	[Fact]
	public void GameSpeedCyclesWithItsSprites () {
		var game = Play();
		foreach (var (scale, sprite) in new[] { (2f, "x2"), (4f, "x4"), (1f, "x1") }) {
			Levels.Click("gameSpeed", new string[0]);
			Assert.Equal((scale, sprite), (Time.timeScale, Art(game.gameSpeedSprite)));
		}
	}

	[Fact]
	public void CatShowsItsWeightAndTheSpriteOfItsState () {
		var game = Play();
		Assert.Equal("8 lbs", game.catObject.GetComponent<Cat>().fatnessText.text);
		foreach (var (key, sprite) in new[] { ("2", "pudgyCat"), ("3", "fatCat"), ("4", "fattestCat"), ("1", "normalCat") }) {
			Engine.Frame(key);
			Assert.Equal(sprite, Art(game.catObject));
		}
		Levels.Click("setCatSprite", new[] { "1" });
		Assert.Equal("normalCatRedButton", Art(game.catObject));
		Levels.Click("setCatSprite", new[] { "2" });
		Assert.Equal("normalCatGreenButton", Art(game.catObject));
	}

	[Fact]
	public void ScreenPlacementPutsObjectsAtScreenPositions () {
		Open(0);
		// Level 0 has no camera, so this one tagged MainCamera is what Camera.main returns; at
		// 1280 by 720 and size 3.6, one pixel is 0.01 units, and UpperRight lands at (6.4, 3.6).
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().orthographicSize = 3.6f;
		var other = new GameObject("Other Camera").AddComponent<Camera>();
		other.orthographicSize = 3.6f;
		other.transform.position = new Vector3(10f, 20f, -10f);
		var target = new GameObject("Target");
		target.ScreenPlacement(ScreenPosition.UpperRight);
		At(6.4f, 3.6f, target);
		target.ScreenPlacement(ScreenPosition.LowerLeft, new Vector2(100f, 50f), other);
		// With the other camera at (10, 20), its lower left is (3.6, 16.4), and the 100 by 50
		// pixel offset adds (1, 0.5).
		At(4.6f, 16.9f, target);
		target.transform.ScreenPlacement(ScreenPosition.Left, other);
		At(3.6f, 20f, target);
		target.transform.ScreenPlacement(ScreenPosition.UpperMiddle, new Vector2(10f, 20f));
		// UpperMiddle on the main camera: x is 0 plus 0.1, and y is 3.6 less 0.2 for the 20-pixel
		// offset.
		At(0.1f, 3.4f, target);
	}
}
