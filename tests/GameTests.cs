// A test for each thing the game does, driven through the example's scenes and the engine
// stand-in's frames, clicks and triggers. The game and the stand-in keep static state, so the tests
// run one at a time.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// The height added to the base height for each car index: the preview stands at 26 plus this,
	/// and the race model at the car's y plus this.
	/// </summary>
	static readonly float[] heightOffsets = { 0f, -1.42f, -1.2f, 0.88f, -0.29f, -0.2f };

	// Loads a scene from empty prefs (but those given) and runs its first frame.
	static void Start(string scene, params (string key, int value)[] prefs)
	{
		// DeleteAll swaps in an empty dictionary, so the prefs file on disk is never consulted.
		PlayerPrefs.DeleteAll();
		foreach (var (key, value) in prefs)
			PlayerPrefs.SetInt(key, value);
		// A fixed seed makes the spawned lanes, rows and power-ups repeat from run to run.
		UnityEngine.Random.InitState(7);
		// Registers again, so each test gets a fresh set of car objects.
		Scenes.Register();
		Engine.Load(scene);
		Engine.Frame();
	}

	/// <summary>
	/// Only root objects are searched, not their children. It throws when no root has a T.
	/// </summary>
	static T Find<T>() where T : Component => Engine.roots.Select(root => root.GetComponent<T>()).First(c => c != null);

	static void Click(string texture)
	{
		// Buttons are cleared every frame, so this takes the rect from the latest frame. The click
		// lands one pixel inside its top-left corner, and the second frame lets a requested load
		// finish and the new scene start.
		Rect rect = Engine.buttons.Last(b => b.texture == texture).rect;
		Engine.Frame(rect.x + 1, rect.y + 1);
		Engine.Frame();
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.Equal(expected.x, actual.x, 3);
		Assert.Equal(expected.y, actual.y, 3);
		Assert.Equal(expected.z, actual.z, 3);
	}

	static void MoveCar(float x, float y, float z) => Scenes.myCar.transform.position = new Vector3(x, y, z);

	/// <summary>
	/// These are only the objects held in gamePlay's mygameObjects list, not everything in the
	/// scene.
	/// </summary>
	static List<GameObject> Tagged(string tag) => Find<gamePlay>().mygameObjects.Cast<GameObject>().Where(g => g.tag == tag).ToList();

	// Runs the frame on which myCount reaches the next multiple of every.
	static void FrameAtMultipleOf(int every)
	{
		gamePlay game = Find<gamePlay>();
		// With every 200 and myCount 57 this gives 199. With myCount already at 199 it stays 199.
		game.myCount = (game.myCount / every + 1) * every - 1;
		Engine.Frame();
	}

	[Fact]
	public void FirstLaunchSeedsPrefsAndSpinsThePreview()
	{
		Start("homePage");
		homePage home = Find<homePage>();
		Assert.Equal(new object[] { 1, 0, 0, 0, 0, 0 }, home.myCarLockArr.ToArray());
		// A first launch seeds only car1 as unlocked.
		Assert.Equal(new[] { 1, 0, 0, 0, 0, 0 }, Enumerable.Range(1, 6).Select(i => PlayerPrefs.GetInt("car" + i + "Unlocked")));
		Assert.Equal(1, PlayerPrefs.GetInt("isMusicOn"));
		Assert.True(PlayerPrefs.HasKey("goldCollected"));
		Assert.Equal("Coins : 0", home.myCoinText.text);
		Assert.Contains(home.myDummyCarFinal, Engine.roots);
		Assert.Equal("car1", home.myDummyCarFinal.name);
		Assert.Equal(new Vector3(1061, 26, 55), home.myDummyCarFinal.transform.position);
		Quaternion before = home.myDummyCarFinal.transform.rotation;
		Engine.Frame();
		// The preview turns 2 degrees about y on each frame.
		Assert.Equal(before * Quaternion.Euler(0, 2, 0), home.myDummyCarFinal.transform.rotation);

		// A later launch keeps what is stored.
		Start("homePage", ("car1Unlocked", 1), ("car3Unlocked", 1), ("goldCollected", 42), ("isMusicOn", 0));
		home = Find<homePage>();
		Assert.Equal(new object[] { 1, 0, 1, 0, 0, 0 }, home.myCarLockArr.ToArray());
		Assert.Equal(0, home.isMusicOn);
		Assert.Equal("Coins : 42", home.myCoinText.text);
	}

	[Fact]
	public void BrowsingWrapsAndReplacesThePreview()
	{
		Start("homePage");
		homePage home = Find<homePage>();
		foreach (string button in new[] { "nextBtnTexture", "prevBtnTexture" })
			for (int step = 1; step <= 6; step++)
			{
				GameObject old = home.myDummyCarFinal;
				Click(button);
				// Next from index 0 goes 1, 2, 3, 4, 5, 0; prev then goes 5, 4, 3, 2, 1, 0.
				int index = button == "nextBtnTexture" ? step % 6 : (6 - step) % 6;
				Assert.Equal(index, home.CurrentCarIndex);
				Assert.DoesNotContain(old, Engine.roots);
				Assert.Contains(home.myDummyCarFinal, Engine.roots);
				Assert.Equal("car" + (index + 1), home.myDummyCarFinal.name);
				Assert.Equal(26 + heightOffsets[index], home.myDummyCarFinal.transform.position.y, 3);
			}
	}

	[Fact]
	public void UnlockTakesThePriceOnlyWhenCoinsCoverIt()
	{
		// 9999 coins is one short of car2's price of 10000.
		Start("homePage", ("car1Unlocked", 1), ("goldCollected", 9999));
		homePage home = Find<homePage>();
		Click("nextBtnTexture");
		Assert.Equal("Unlock for 10000 coins", home.myNoticeText.text);
		Click("lockBtnTexture");
		Assert.Equal(9999, PlayerPrefs.GetInt("goldCollected"));
		Assert.Equal(0, PlayerPrefs.GetInt("car2Unlocked"));
		Assert.Equal("Unlock for 10000 coins", home.myNoticeText.text);

		PlayerPrefs.SetInt("goldCollected", 250000);
		// The five prices add up to 250000, so buying every car leaves exactly 0 coins.
		int[] prices = { 10000, 30000, 50000, 70000, 90000 };
		int coins = 250000;
		for (int car = 2; car <= 6; car++)
		{
			Click("lockBtnTexture");
			coins -= prices[car - 2];
			Assert.Equal(coins, PlayerPrefs.GetInt("goldCollected"));
			Assert.Equal(1, PlayerPrefs.GetInt("car" + car + "Unlocked"));
			Assert.Equal("Coins : " + coins, home.myCoinText.text);
			Assert.Equal("", home.myNoticeText.text);
			// An unlocked car no longer shows the lock button.
			Assert.DoesNotContain(Engine.buttons, b => b.texture == "lockBtnTexture");
			Click("nextBtnTexture");
		}
	}

	[Fact]
	public void PlayLoadsTheRaceOnlyForAnUnlockedCar()
	{
		// Index 1 (car2) is locked, so play leaves carNum at the stored 5; index 2 (car3) is
		// unlocked, so play stores 2 and loads the race.
		Start("homePage", ("car1Unlocked", 1), ("car3Unlocked", 1), ("carNum", 5));
		Click("nextBtnTexture");
		Click("playBtnTexture");
		Assert.Equal("homePage", Application.loadedLevelName);
		Assert.Equal(5, PlayerPrefs.GetInt("carNum"));
		Click("nextBtnTexture");
		Click("playBtnTexture");
		Assert.Equal("playScene", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("carNum"));
	}

	[Fact]
	public void MusicToggleDecidesWhetherTheRacePlaysAudio()
	{
		// No prefs are given here, but a first launch unlocks car1, so play still starts the race.
		Start("homePage");
		Click("musicOnTexture");
		Assert.Equal(0, PlayerPrefs.GetInt("isMusicOn"));
		Assert.Contains(Engine.buttons, b => b.texture == "musicOffTexture");
		Click("playBtnTexture");
		Assert.False(Find<gamePlay>().audio.isPlaying);

		Start("homePage", ("car1Unlocked", 1), ("isMusicOn", 0));
		Click("musicOffTexture");
		Assert.Equal(1, PlayerPrefs.GetInt("isMusicOn"));
		Click("playBtnTexture");
		Assert.True(Find<gamePlay>().audio.isPlaying);
	}

	[Fact]
	public void TrophyShowsBestAndLastScoreAndHomeReturns()
	{
		Start("homePage", ("car1Unlocked", 1), ("Score1", 500), ("Score2", 300));
		Click("trophyBtnTexture");
		Assert.Equal("highScoreScene", Application.loadedLevelName);
		highScoreManage scores = Find<highScoreManage>();
		// Score1 shows as scoreText2 and Score2 as scoreText5.
		Assert.Equal("500", scores.scoreText2.text);
		Assert.Equal("300", scores.scoreText5.text);
		Click("homeBtnTexture");
		Assert.Equal("homePage", Application.loadedLevelName);

		Start("highScoreScene");
		Assert.Equal("0", Find<highScoreManage>().scoreText2.text);
		Assert.Equal("0", Find<highScoreManage>().scoreText5.text);
	}

	[Fact]
	public void RaceStartsWithThreeHitsAndTheChosenCarFollows()
	{
		for (int carNum = 0; carNum < 6; carNum++)
		{
			// These statics are set away from their starting values to show that the race's Start
			// puts them back to 3 and 1; being static, they carry across scene loads.
			gamePlay.hitRemains = 0;
			gamePlay.isGameOver = 2;
			Start("playScene", ("goldCollected", 7), ("carNum", carNum));
			gamePlay game = Find<gamePlay>();
			Assert.Equal(3, gamePlay.hitRemains);
			Assert.Equal(1, gamePlay.isGameOver);
			Assert.Equal("Coins :- 7", game.goldText.text);
			Assert.Equal("Hit Remains :- 3", game.hitText.text);
			Assert.Equal(36, game.scoreText.fontSize);
			Assert.Equal(90, game.gameOverText.fontSize);
			Assert.Equal("car" + (carNum + 1), game.myDummyCar.name);
			// The car is 100.6 past its starting z of 10, and the score text is expected to read
			// 101.
			MoveCar(970, 1, 110.6f);
			Engine.Frame();
			Assert.Equal("Score : 101", game.scoreText.text);
			Vector3 model = game.myDummyCar.transform.position;
			Assert.Equal((970f, 1 + heightOffsets[carNum], 110.6f), (model.x, model.y, model.z));
		}
	}

	[Fact]
	public void RoadAddsATileAheadAndDropsThePassedOne()
	{
		Start("playScene");
		gamePlay game = Find<gamePlay>();
		GameObject first = game.myT;
		// Z 900 and 1200 leave the tile unchanged. Back at 901 a tile appears at z 1980, a second
		// frame at 901 adds no other, and at 2201 the first tile is gone.
		foreach (float z in new[] { 900f, 1200f })
		{
			MoveCar(975, 1, z);
			Engine.Frame();
			Assert.Same(first, game.myT);
		}
		MoveCar(975, 1, 901);
		Engine.Frame();
		Assert.Equal(1980, game.myT.transform.position.z);
		Engine.Frame();
		Assert.Equal(1980, game.myT.transform.position.z);
		Assert.Contains(first, Engine.roots);
		MoveCar(975, 1, 2201);
		Engine.Frame();
		Assert.DoesNotContain(first, Engine.roots);
		Assert.Contains(game.myT, Engine.roots);
	}

	[Fact]
	public void TrafficComesInPairsAndEachCarCostsOneLife()
	{
		Start("playScene");
		gamePlay game = Find<gamePlay>();
		// A spawn frame while the car is at its start (z 10), and another at z 211, bring no
		// traffic.
		FrameAtMultipleOf(200);
		Assert.Empty(Tagged("enemyCar"));
		MoveCar(975, 1, 211);
		Engine.Frame();
		Assert.Empty(Tagged("enemyCar"));
		var firstLanes = new HashSet<bool>();
		// The car moves 201 further each round, with a forced spawn frame, until pairs have
		// started on both sides of x 975.
		for (float z = 211; firstLanes.Count < 2; z += 201)
		{
			MoveCar(900, 1, z);
			FrameAtMultipleOf(200);
			List<GameObject> pair = Tagged("enemyCar").TakeLast(2).ToList();
			Vector3 first = pair[0].transform.position, second = pair[1].transform.position;
			Assert.InRange(first.x, 965, 984);
			Assert.Equal(first.x < 975 ? first.x + 10 : first.x - 10, second.x);
			firstLanes.Add(first.x < 975);
			// The first car of a pair comes 400 ahead of the car, and the second 410 to 419 ahead,
			// 10 across toward the other lane.
			Assert.Equal(z + 400, first.z);
			Assert.InRange(second.z, z + 410, z + 419);
			foreach (GameObject car in pair)
			{
				Assert.Equal(car.transform.position.x > 975 ? 180 : 0, car.transform.localRotation.y);
				Texture texture = car.transform.Find("2003eclipse").renderer.material.mainTexture;
				Assert.Contains(texture, game.myTextureArr.Cast<Texture>());
			}
		}
		// Each copy gets its own Material in Instantiate, so the textures given to traffic leave
		// the template's texture null.
		Assert.Null(game.myOtherCar.transform.Find("2003eclipse").renderer.material.mainTexture);
		Assert.Equal(3, gamePlay.hitRemains);
		GameObject hit = Tagged("enemyCar")[0];
		Vector3 a = hit.transform.position;

		MoveCar(a.x, 1, a.z);
		// Driving onto a car costs one life and retags it "used"; going 50 back and driving onto
		// it again costs nothing more.
		Engine.Frame();
		Assert.Equal(2, gamePlay.hitRemains);
		Assert.Equal("used", hit.tag);
		MoveCar(a.x, 1, a.z - 50);
		Engine.Frame();
		MoveCar(a.x, 1, a.z);
		Engine.Frame();
		Assert.Equal(2, gamePlay.hitRemains);
	}

	[Fact]
	public void CoinRowsComeEvery300FramesAndACoinCountsOnce()
	{
		Start("playScene");
		FrameAtMultipleOf(300);
		List<GameObject> coins = Tagged("Gold");
		Assert.Contains(coins.Count, new[] { 11, 22, 33 });
		Assert.All(coins, c => Assert.Contains(c.transform.position.x, new[] { 968f, 975f, 982f }));
		// A row is 11 coins at z 420, 430 and on up to 520; there are one to three rows, one per
		// lane x, so the number of distinct x values equals the number of rows.
		Assert.Equal(Enumerable.Range(1, 11).Select(i => 10f + 400 + 10 * i), coins.Select(c => c.transform.position.z).Distinct().OrderBy(z => z));
		Assert.Equal(coins.Count / 11, coins.Select(c => c.transform.position.x).Distinct().Count());

		Vector3 coin = coins[0].transform.position;
		MoveCar(coin.x, 1, coin.z);
		Engine.Frame();
		Assert.Equal(1, gamePlay.goldCollected);
		Assert.Equal("Coins :- 1", Find<gamePlay>().goldText.text);
		// A collected coin is moved 100 back, not removed.
		Assert.Equal(coin.z - 100, coins[0].transform.position.z);
	}

	[Fact]
	public void PowerUpsHealPullCoinsAndDoubleThem()
	{
		Start("playScene");
		gamePlay game = Find<gamePlay>();
		var spawned = new Dictionary<string, GameObject>();
		// Up to 30 forced 1600-frames run until all three kinds have come. Each such frame adds
		// exactly one object that is not a coin.
		for (int i = 0; i < 30 && spawned.Count < 3; i++)
		{
			int before = game.mygameObjects.Count;
			FrameAtMultipleOf(1600);
			GameObject power = game.mygameObjects.Cast<GameObject>().Skip(before).Single(g => g.tag != "Gold");
			spawned[power.tag] = power;
			// From the car at z 10 a power-up comes at z 410, at height -1 for heart, 0 for magnet
			// and 3 for 2x.
			Assert.Equal(power.tag == "heart" ? -1 : power.tag == "magnet" ? 0 : 3, power.transform.position.y);
			Assert.Equal(410, power.transform.position.z);
			Assert.InRange(power.transform.position.x, 965, 984);
		}
		Assert.Equal(new[] { "2x", "heart", "magnet" }, spawned.Keys.OrderBy(k => k, System.StringComparer.Ordinal));
		foreach (GameObject power in spawned.Values)
			power.transform.position = new Vector3(975, power.transform.position.y, 3000);
		game.mygameObjects.Clear();

		MoveCar(975, 1, 3000);
		Engine.Frame();
		// One frame on all three gives a life (3 to 4) and sets the 2x and magnet counters. All
		// three are pushed 100 back, and the heart is retagged.
		Assert.Equal(4, gamePlay.hitRemains);
		Assert.Equal(1499, gamePlay.is2xEnabled);
		Assert.Equal(709, gamePlay.myMagnetCount);
		Assert.All(spawned.Values, p => Assert.Equal(2900, p.transform.position.z));
		Assert.Equal("used", spawned["heart"].tag);

		// The magnet pulls coins 5 behind to 19 ahead toward the car's x, a seventh a frame.
		GameObject[] coins = new[] { (989f, 3010f), (961f, 2996f), (989f, 3019f) }
			.Select(p => (GameObject)Object.Instantiate(game.myGold, new Vector3(p.Item1, 2, p.Item2), Quaternion.identity)).ToArray();
		game.mygameObjects.AddRange(coins);
		Engine.Frame();
		// 989 is 14 right of the car's 975, so a seventh moves it 2 to 987; 961 moves 2 the other
		// way to 963. The coin at z 3019 stays where it is.
		Assert.Equal(new[] { 987f, 963f, 989f }, coins.Select(c => c.transform.position.x));
		gamePlay.myMagnetCount = 0;
		// With the magnet counter at 0, nothing is pulled.
		Engine.Frame();
		Assert.Equal(987f, coins[0].transform.position.x);

		// 2x is running: a coin counts twice.
		MoveCar(987, 1, 3010);
		Engine.Frame();
		// The count starts from 0 in this race and goes to 2.
		Assert.Equal(2, gamePlay.goldCollected);
	}

	[Fact]
	public void GameOverSavesTheRunAndOffersItsButtons()
	{
		// The car at z 509.6 scores 500. A best of 100 is replaced by 500, while 1000 stays;
		// Score2 always takes the last score, 500.
		foreach (var (best, button, level) in new[] { (100, "homeBtnTexture", "homePage"), (1000, "highScoreBtnTexture", "highScoreScene"), (100, "replayBtnTexture", "playScene") })
		{
			Start("playScene", ("Score1", best), ("goldCollected", 5));
			gamePlay game = Find<gamePlay>();
			gamePlay.goldCollected = 8;
			MoveCar(975, 1, 509.6f);
			Assert.DoesNotContain(game.gameOverText, Engine.Texts());
			gamePlay.hitRemains = 0;
			Engine.Frame();
			// The frame with no hits left ends the run (isGameOver 0), saves the coins and scores,
			// shows the text and only the three end buttons; the frame after that sets 2.
			Assert.Equal(0, gamePlay.isGameOver);
			Assert.Equal(8, PlayerPrefs.GetInt("goldCollected"));
			Assert.Equal(System.Math.Max(best, 500), PlayerPrefs.GetInt("Score1"));
			Assert.Equal(500, PlayerPrefs.GetInt("Score2"));
			Assert.Contains(game.gameOverText, Engine.Texts());
			Assert.Equal(new[] { "homeBtnTexture", "highScoreBtnTexture", "replayBtnTexture" }, Engine.buttons.Select(b => b.texture));
			Engine.Frame();
			Assert.Equal(2, gamePlay.isGameOver);
			Click(button);
			Assert.Equal(level, Application.loadedLevelName);
		}
		// Each replay puts the lives back to 3.
		Assert.Equal(3, gamePlay.hitRemains);

		// The replay button during a run keeps the coins and restarts.
		gamePlay.goldCollected = 12;
		Click("replayBtnTexture");
		Assert.Equal(12, PlayerPrefs.GetInt("goldCollected"));
		// myCount is back to 1 after the reloaded race's first frame.
		Assert.Equal(1, Find<gamePlay>().myCount);
	}

	[Fact]
	public void CleanUpDropsWhatIsFarBehindAndSpinsPowerUps()
	{
		Start("playScene");
		gamePlay game = Find<gamePlay>();
		FrameAtMultipleOf(300);
		List<GameObject> coins = Tagged("Gold");
		GameObject heart = (GameObject)Object.Instantiate(game.myHeart, new Vector3(960, -1, 900), Quaternion.identity);
		GameObject magnet = (GameObject)Object.Instantiate(game.magnet, new Vector3(960, 0, 900), Quaternion.identity);
		game.mygameObjects.Add(heart);
		game.mygameObjects.Add(magnet);
		// The car at 611 means that coins of the row at 420 to 520 lying more than 100 behind,
		// below z 511, get dropped.
		MoveCar(975, 1, 611);
		Quaternion heartTurn = Quaternion.identity, magnetTurn = Quaternion.identity;
		var magnetTags = new List<string> { magnet.tag };
		for (int i = 0; i < 40; i++)
		{
			heartTurn = heartTurn * Quaternion.Euler(0, 3, 0);
			// Each frame the heart turns 3 degrees about y; the magnet turns 3 about y and 1 about
			// z, the sign following its current tag.
			magnetTurn = magnetTurn * Quaternion.Euler(0, 3, magnet.tag == "magnet" ? 1 : -1);
			Engine.Frame();
			if (magnet.tag != magnetTags.Last())
				magnetTags.Add(magnet.tag);
		}
		Assert.All(coins, c => Assert.Equal(c.transform.position.z >= 511, Engine.roots.Contains(c) && game.mygameObjects.Contains(c)));
		Assert.Contains(coins, c => !Engine.roots.Contains(c));
		Assert.Equal(heartTurn.y, heart.transform.rotation.y, 4);
		// The magnet's roll turns back each time it passes 15 degrees.
		Assert.Equal(new[] { "magnet", "magnet1", "magnet" }, magnetTags);
		Assert.Equal(magnetTurn.z, magnet.transform.rotation.z, 4);
	}

	[Fact]
	public void EnemyCarDrivesStraightAndShiftsByWheelRpm()
	{
		Start("playScene");
		GameObject car = (GameObject)Object.Instantiate(Find<gamePlay>().myOtherCar, new Vector3(975, 1, 500), Quaternion.identity);
		enemyCarScript enemy = car.GetComponent<enemyCarScript>();
		// The left steer is set to 20 to show that the script steers it back to 0.
		enemy.FrontLeftWheel.steerAngle = 20;
		car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 50);
		Engine.Frame();
		Assert.Equal(1, car.GetComponent<Rigidbody>().centerOfMass.y);
		Assert.Equal(0.2f, car.GetComponent<Rigidbody>().drag, 4);
		Assert.Equal((50f, 50f, 0f, 0f), (enemy.FrontLeftWheel.motorTorque, enemy.FrontRightWheel.motorTorque, enemy.FrontLeftWheel.steerAngle, enemy.FrontRightWheel.steerAngle));

		// Gear ratios 4.31 2.71 1.88 1.41 1.13 0.93; engine rpm is the mean front rpm times 4.
		foreach (var (rpm, gear) in new[] { (1000f, 1), (300f, 1), (250f, 0), (2000f, 3), (100f, 3), (4000f, 3) })
		{
			// Both front wheels get the rpm for one frame. The gear also depends on the one
			// before: 300 keeps gear 1 after 1000, and 100 keeps gear 3 after 2000.
			enemy.FrontLeftWheel.rpm = enemy.FrontRightWheel.rpm = rpm;
			Engine.Frame();
			Assert.Equal(gear, enemy.CurrentGear);
		}
	}

	[Fact]
	public void WheelsFollowTheirCollidersUntilGameOver()
	{
		Start("playScene");
		WheelAlignment_Script wheel = Scenes.myCar.GetComponentsInChildren(typeof(WheelAlignment_Script)).Cast<WheelAlignment_Script>().First();
		WheelCollider collider = wheel.CorrespondingCollider;
		Vector3 hub = collider.transform.position;
		// The wheel sits over its collider's hub at y 0.4, its radius above the flat ground.
		Near(new Vector3(hub.x, 0.4f, hub.z), wheel.transform.position);

		MoveCar(975, 5, 10);
		collider.rpm = 100;
		collider.steerAngle = 10;
		Engine.Frame();
		Engine.Frame();
		// With the car at y 5 the hub is at 4.5, and the wheel is expected at the hub minus the
		// 0.3 suspension distance.
		Assert.Equal(4.5f - 0.3f, wheel.transform.position.y, 4);
		// After two frames with rpm 100 and steer 10 the wheel is expected to be turned 20 degrees
		// about x and 10 about y.
		Quaternion expected = Quaternion.Euler(20, 10, 0), turned = wheel.transform.rotation;
		Near(new Vector3(expected.x, expected.y, expected.z), new Vector3(turned.x, turned.y, turned.z));

		int skids = Engine.roots.Count(r => r.name == "skid");
		collider.sidewaysSlip = 2;
		Engine.Frame();
		// A slip of 2 adds no skid mark, while -2.5 adds one placed on the ground under the hub.
		Assert.Equal(skids, Engine.roots.Count(r => r.name == "skid"));
		collider.sidewaysSlip = -2.5f;
		Engine.Frame();
		GameObject skid = Engine.roots.Last();
		Assert.Equal("skid", skid.name);
		Assert.Equal((hub.x, 0f), (skid.transform.position.x, skid.transform.position.y));

		// After the run ends, moving the car no longer moves or turns the wheel.
		gamePlay.hitRemains = 0;
		Engine.Frame();
		var stopped = (wheel.transform.localPosition, wheel.transform.localRotation);
		MoveCar(975, 1, 300);
		Engine.Frame();
		Assert.Equal(stopped, (wheel.transform.localPosition, wheel.transform.localRotation));
	}

	[Fact]
	public void FpsShowsTheAverageRateOrDisablesItself()
	{
		Start("playScene");
		GUIText text = Engine.roots.First(r => r.name == "fps").GetComponent<GUIText>();
		// Together with Start's frame these make 15 frames and still no text; two more give 30.00,
		// matching the fixed deltaTime of 1/30.
		for (int i = 1; i < 15; i++)
			Engine.Frame();
		Assert.Equal("", text.text);
		Engine.Frame();
		Engine.Frame();
		Assert.Equal("30.00", text.text);

		// An fps counter on an object with no GUIText disables itself on its first frame.
		GameObject bare = new GameObject("bare");
		fps counter = bare.AddComponent<fps>();
		Engine.Place(bare);
		Engine.Frame();
		Assert.False(counter.enabled);
	}

	[Fact]
	public void WaypointGizmosMarkTheGroupAndEachWaypoint()
	{
		Start("playScene");
		// The group's own sphere comes first at z 0, then one for each waypoint at 500, 1000 and
		// 1500.
		Assert.Equal(new[] { 0f, 500, 1000, 1500 }, Engine.spheres.Select(s => s.center.z));
		Assert.All(Engine.spheres, s => Assert.Equal((975f, 0f, 1f), (s.center.x, s.center.y, s.radius)));
	}
}
