// The start's levels: builds each level's objects and sets the scripts' fields as its scene would, and shows and clicks what the open level holds.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each level's objects when Engine.Frame loads it, reads the open game level back as one
/// line, and turns a typed word into a call on one of its scripts.
/// </summary>
public static class Levels {
	/// <summary>
	/// Indexes below 3 get only a MainMenu object; any other index builds the game scene, with its
	/// GameController on EjectZone, where Show looks for it.
	/// </summary>
	public static void Build (int level) {
		if (level < 3) {
			new GameObject("Menu").AddComponent<MainMenu>();
			return;
		}
		var camera = Make("Main Camera", null, 0f, "MainCamera");
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0f, 0f, -10f);
		var canvas = Make("Canvas");
		Make("FoodContainer", canvas);
		var belt = Make("ConveyorBelt");
		belt.AddComponent<ConveyorBelt>();
		belt.AddComponent<Renderer>();
		// Parented before it is placed, so x 3 is kept as an offset from the belt and the zone
		// moves with it.
		var zone = Make("EjectZone", belt, 1.5f);
		zone.transform.position = new Vector3(3f, 0f, 0f);
		zone.AddComponent<AudioSource>();

		var cat = Make("CatSprite", null, 2f, "Cat");
		cat.transform.position = new Vector3(-2f, 3f, 0f);
		cat.AddComponent<Image>().sprite = Named<Sprite>("normalCat");
		var catScript = cat.AddComponent<Cat>();
		// Each public Sprite field of Cat gets a blank sprite with the field's own name, so the
		// art name Show prints is the name of the field in use.
		foreach (var field in typeof(Cat).GetFields().Where(f => f.FieldType == typeof(Sprite)))
			field.SetValue(catScript, Named<Sprite>(field.Name));
		catScript.fatnessText = Make("Weight", cat).AddComponent<Text>();
		var vacuum = Make("Vacuum", null, 1.5f, "Vacuum");
		vacuum.ScreenPlacement(ScreenPosition.UpperRight, new Vector2(160f, 120f));
		var garbageZone = Make("GarbageZone", null, 2f, "GarbageZone");
		Make("Garbage", garbageZone, 0.5f, "Garbage");
		garbageZone.ScreenPlacement(ScreenPosition.Left, new Vector2(72f, 0f));
		// Food is only a template: taken out of Engine.objects, it never runs Start or Update and
		// never collides, while copies made from it by Object.Instantiate join the list through
		// the GameObject constructor.
		var food = Make("Food", null, 1f, "Food");
		Engine.objects.Remove(food);
		food.AddComponent<Image>();
		food.AddComponent<Food>().foodSprites = Named<Sprite>("food", 22);

		var game = zone.AddComponent<GameController>();
		game.eject = Make("Eject", canvas).AddComponent<Button>();
		game.feed = Make("Feed", canvas).AddComponent<Button>();
		game.foodItems = new[] { food };
		game.vacuumObject = vacuum;
		game.catObject = cat;
		game.conveyorBelt = belt;
		game.garbageZone = garbageZone;
		game.gameOverScreens = new[] { Named<Sprite>("gameOver"), Named<Sprite>("gameOverStarved") };
		game.gameoverPanel = Make("GameOverPanel", canvas);
		game.gameOverImage = Picture("GameOverImage", game.gameoverPanel, null);
		game.gameOverWeight = Make("GameOverWeight", game.gameoverPanel);
		game.gameOverWeight.AddComponent<Text>();
		game.gameSpeedText = Make("GameSpeedText", canvas).AddComponent<Text>();
		game.pausePanel = Make("PausePanel", canvas);
		game.canvas = canvas;
		game.gameSpeedSprites = new[] { Named<Sprite>("x1"), Named<Sprite>("x2"), Named<Sprite>("x4") };
		game.gameSpeedSprite = Picture("GameSpeed", canvas, game.gameSpeedSprites[0]);
		game.menuSprites = new[] { Named<Sprite>("menu"), Named<Sprite>("menuOpen") };
		game.menuSprite = Picture("MenuButton", canvas, game.menuSprites[0]);
		game.clockText = Make("Clock", canvas).AddComponent<Text>();
		game.buttonClick = Named<AudioClip>("click", 2);
		game.eatingSnd = Named<AudioClip>("eating");
		game.vacuumSnd = Named<AudioClip>("vacuum");
		game.donkSnd = Named<AudioClip>("donk");
		game.garbageSprites = Named<Sprite>("garbage", 6);
		game.garbageSprite = Picture("GarbageSprite", canvas, null);
		game.garbageSnds = Named<AudioClip>("garbage", 2);
		// Hidden after every field is set; inactive, they stay in Engine.objects, but Frame skips
		// their scripts and colliders and GameObject.Find skips them.
		game.pausePanel.SetActive(false);
		game.gameoverPanel.SetActive(false);
		game.garbageSprite.SetActive(false);
	}

	/// <summary>
	/// A positive box adds a collider box-wide in x and y and 10 deep in z, so objects at z 0
	/// overlap once their x and y ranges do; box 0 adds none.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, float box = 0f, string tag = "Untagged") {
		var made = new GameObject(name) { tag = tag };
		if (parent)
			made.transform.SetParent(parent.transform);
		if (box > 0f)
			made.AddComponent<Collider>().size = new Vector3(box, box, 10f);
		return made;
	}

	static GameObject Picture (string name, GameObject parent, Sprite sprite) {
		var made = Make(name, parent);
		made.AddComponent<Image>().sprite = sprite;
		return made;
	}

	static T Named<T> (string name) where T : Object, new() => new T { name = name };

	/// <summary>
	/// Counts from 1: ("garbage", 6) gives garbage1 to garbage6.
	/// </summary>
	static T[] Named<T> (string name, int count) where T : Object, new() => Enumerable.Range(1, count).Select(i => Named<T>(name + i)).ToArray();

	/// <summary>
	/// An Image with no sprite, such as GameOverImage as built, reads as blank.
	/// </summary>
	static string Art (GameObject shown) => shown.GetComponent<Image>().sprite?.name ?? "blank";

	/// <summary>
	/// Without an active EjectZone the line is just "level N"; in a game it lists each food as its
	/// art and its position to one decimal, such as "food3 (1.5, 0.0)", and the belt offset to two
	/// decimals.
	/// </summary>
	public static string Show () {
		var shown = "level " + Application.loadedLevel;
		var zone = GameObject.Find("EjectZone");
		if (!zone)
			return shown;
		var game = zone.GetComponent<GameController>();
		var food = game.canvas.transform.FindChild("FoodContainer").Cast<Transform>().Select(f => Art(f.gameObject) + " (" + f.position.x.ToString("0.0") + ", " + f.position.y.ToString("0.0") + ")");
		shown += " | " + game.clockText.text + " | " + game.catObject.GetComponent<Cat>().fatnessText.text + " | cat " + Art(game.catObject)
			+ " | belt " + game.conveyorBelt.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x.ToString("0.00")
			+ " | food " + string.Join(", ", food) + " | eject zone " + (game.ejectorZoneFood ? Art(game.ejectorZoneFood) : "empty")
			+ " | garbage " + (game.garbageSprite.activeSelf ? Art(game.garbageSprite) : "none") + " | speed " + Art(game.gameSpeedSprite) + " | " + Art(game.menuSprite);
		if (game.pausePanel.activeSelf)
			shown += " | PAUSED";
		if (game.gameoverPanel.activeSelf)
			shown += " | GAME OVER " + Art(game.gameOverImage) + (game.gameOverWeight.activeSelf ? " " + game.gameOverWeight.GetComponent<Text>().text.Replace("\r\n", "") : "");
		return shown;
	}

	/// <summary>
	/// Calls the first public method declared on an active script's own type with this name and one
	/// parameter per number, once all the numbers parse as int; "setCatSprite 1" calls
	/// setCatSprite(1). One frame then runs so its effects show; false means nothing matched and no
	/// frame ran.
	/// </summary>
	public static bool Click (string method, string[] numbers) {
		foreach (var behaviour in Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList()) {
			var called = behaviour.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (called != null && called.GetParameters().Length == numbers.Length && numbers.All(n => int.TryParse(n, out _))) {
				called.Invoke(behaviour, numbers.Select(n => (object)int.Parse(n)).ToArray());
				Engine.Frame();
				return true;
			}
		}
		return false;
	}
}
