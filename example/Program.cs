// Does the engine's part for the game: Scenes builds each scene's objects as the Unity scenes would
// set them, and Main runs the frames from commands on standard input, printing the screen after each.
using System;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Field names that Fill fills with the car objects, by position: myDummyCar gets cars[0]
	/// (named car1), myDummyCar5 gets cars[5] (named car6).
	/// </summary>
	static readonly string[] carFields = { "myDummyCar", "myDummyCar1", "myDummyCar2", "myDummyCar3", "myDummyCar4", "myDummyCar5" };
	static GameObject[] cars;
	public static GameObject myCar;

	public static void Register()
	{
		// Each Register call builds a new set of six car objects. Register does not place them,
		// and every scene builder made afterwards hands out this same set.
		cars = carFields.Select((field, i) => New("car" + (i + 1))).ToArray();
		// Engine.Load runs a builder each time the scene loads, so every load builds fresh
		// objects. The six cars are the exception: they stay the set made by the last Register.
		Engine.scenes["homePage"] = () => Fill(New("homePage").AddComponent<homePage>());
		Engine.scenes["highScoreScene"] = () => Fill(New("highScoreManage").AddComponent<highScoreManage>());
		Engine.scenes["playScene"] = PlayScene;
	}

	/// <summary>
	/// The parent is set before localPosition, so the position counts from the parent; with no
	/// parent it is the world position.
	/// </summary>
	static GameObject New(string name, Vector3 position = default, GameObject parent = null)
	{
		GameObject gameObject = new GameObject(name);
		if (parent)
			gameObject.transform.parent = parent.transform;
		gameObject.transform.localPosition = position;
		return gameObject;
	}

	/// <summary>
	/// The tag and the name are the same. The radius-1 sphere is what the engine's trigger test
	/// uses. The object is not placed here.
	/// </summary>
	static GameObject Pickup(string tag)
	{
		GameObject pickup = New(tag);
		pickup.tag = tag;
		pickup.AddComponent<Collider>().radius = 1;
		return pickup;
	}

	// Sets the script's textures, GUITexts, rotations and cars, then puts it in the scene.
	static void Fill(MonoBehaviour script)
	{
		// Each GUIText is placed 0.08 lower than the one before, in the order GetFields returns
		// the fields: the first at y 0.87, then 0.79, 0.71 and so on.
		float y = 0.95f;
		foreach (var field in script.GetType().GetFields())
		{
			// The texture's name is the field name. GUI.Button records this name, so a button is
			// known by its field (the tests click "nextBtnTexture").
			if (field.FieldType == typeof(Texture))
				field.SetValue(script, new Texture { name = field.Name });
			else if (field.FieldType == typeof(GUIText))
			{
				GameObject text = New(field.Name, new Vector3(0.3f, y -= 0.08f, 0));
				field.SetValue(script, text.AddComponent<GUIText>());
				Engine.Place(text);
			}
			else if (field.FieldType == typeof(Quaternion))
				field.SetValue(script, Quaternion.identity);
			else if (carFields.Contains(field.Name))
				field.SetValue(script, cars[Array.IndexOf(carFields, field.Name)]);
		}
		// Placed after its texts are built and its fields set, so the script's Awake already sees
		// them.
		Engine.Place(script.gameObject);
	}

	static void PlayScene()
	{
		// Not placed; each wheel gets it as its SlipPrefab.
		GameObject skid = New("skid");
		// Kept in a static field so that Main's drive command and the tests can move the car.
		myCar = New("myCar", new Vector3(975, 1, 10));
		myCar.AddComponent<carcollide>();
		myCar.AddComponent<Collider>().radius = 2;
		myCar.AddComponent<Rigidbody>();
		for (int i = 0; i < 4; i++)
		{
			// i = 0 and 1 are the front pair (z 1.3), left then right; 2 and 3 are the rear pair.
			// A wheel and its collider share the same local place.
			Vector3 place = new Vector3(i % 2 == 0 ? -0.8f : 0.8f, -0.5f, i < 2 ? 1.3f : -1.3f);
			WheelCollider wheelCollider = New("WheelCollider" + i, place, myCar).AddComponent<WheelCollider>();
			wheelCollider.radius = 0.4f;
			WheelAlignment_Script wheel = New("Wheel" + i, place, myCar).AddComponent<WheelAlignment_Script>();
			wheel.CorrespondingCollider = wheelCollider;
			wheel.SlipPrefab = skid;
		}
		Engine.Place(myCar);

		// Not placed here; the enemyCarScript and its wheel colliders are set up on this object.
		GameObject otherCar = New("myOtherCar");
		otherCar.AddComponent<Collider>().radius = 3;
		otherCar.AddComponent<Rigidbody>();
		New("2003eclipse", default, otherCar).AddComponent<Renderer>();
		enemyCarScript enemy = otherCar.AddComponent<enemyCarScript>();
		enemy.FrontLeftWheel = New("FrontLeftWheel", new Vector3(-0.8f, -0.5f, 1.3f), otherCar).AddComponent<WheelCollider>();
		enemy.FrontRightWheel = New("FrontRightWheel", new Vector3(0.8f, -0.5f, 1.3f), otherCar).AddComponent<WheelCollider>();
		enemy.GearRatio = new float[] { 4.31f, 2.71f, 1.88f, 1.41f, 1.13f, 0.93f };

		gamePlay game = New("gamePlay").AddComponent<gamePlay>();
		game.gameObject.AddComponent<AudioSource>();
		game.myCar = myCar;
		game.myTerrain = New("terrain");
		game.myJumper = New("jumper");
		game.myOtherCar = otherCar;
		game.myGold = Pickup("Gold");
		game.myHeart = Pickup("heart");
		game.magnet = Pickup("magnet");
		game.my2x = Pickup("2x");
		Fill(game);
		// This must come after Fill, which is what creates gameOverText; before that the field has
		// no GUIText.
		game.gameOverText.text = "Game Over";

		GameObject frameRate = New("fps", new Vector3(0.9f, 0.95f, 0));
		frameRate.AddComponent<GUIText>();
		frameRate.AddComponent<fps>();
		Engine.Place(frameRate);

		GameObject waypoints = New("waypoints", new Vector3(975, 0, 0));
		waypoints.AddComponent<DrawWaypointGizmos_Script>();
		for (int i = 1; i <= 3; i++)
			New("waypoint" + i, new Vector3(0, 0, 500 * i), waypoints);
		Engine.Place(waypoints);
	}
}

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Engine.Load("homePage");
		Engine.Frame();
		Print();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// The count is the last word when it is an integer and there are at least two words,
			// otherwise 0. For example "frames 10" runs ten frames and "drive 970 5 x" runs none.
			int count = words.Length > 1 && int.TryParse(words[words.Length - 1], out int n) ? n : 0;
			if (words.Length == 3 && words[0] == "click")
			{
				// The click frame may ask for a new level, which Frame loads at its end. The plain
				// frame after it gives the new scene's scripts their Start.
				Engine.Frame(float.Parse(words[1]), float.Parse(words[2]));
				Engine.Frame();
			}
			else if (words.Length == 2 && words[0] == "frames")
				for (int i = 0; i < count; i++)
					Engine.Frame();
			else if (words.Length == 4 && words[0] == "drive")
				for (int i = 0; i < count; i++)
				{
					if (Application.loadedLevelName == "playScene")
					{
						Vector3 position = Scenes.myCar.transform.position;
						// X is set outright, z grows by DZ on each frame, and y is kept. So "drive
						// 970 5 3" ends with x 970 and z raised by 15.
						Scenes.myCar.transform.position = new Vector3(float.Parse(words[1]), position.y, position.z + float.Parse(words[2]));
					}
					Engine.Frame();
				}
			else
			{
				// An unknown command runs no frame and prints no screen.
				Console.WriteLine("commands: click X Y | frames N | drive X DZ N | quit");
				continue;
			}
			Print();
		}
		// Prefs reach the file only here, on quit or at the end of input.
		PlayerPrefs.Save();
	}

	static void Print()
	{
		// Only texts inside the viewport are printed; the buttons and spheres are those the last
		// frame recorded.
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (GUIText text in Engine.Texts())
			Console.WriteLine("  text " + text.gameObject.name + ": " + text.text);
		foreach (var (texture, rect) in Engine.buttons)
			Console.WriteLine($"  button {texture} at x {rect.x} y {rect.y} w {rect.width} h {rect.height}");
		foreach (var (center, radius) in Engine.spheres)
			Console.WriteLine($"  sphere at ({center.x}, {center.y}, {center.z}) radius {radius}");
	}
}
