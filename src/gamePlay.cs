/*
 * Runs one session of an endless drive along +z. Awake fills myCarArray, then Start resets the
 * shared static counters, reads saved gold and the chosen car from PlayerPrefs, and spawns the
 * first terrain tile and a display copy of that car. While isGameOver is 1, each Update extends
 * and trims terrain, moves the display car onto myCar, refreshes the HUD, spawns traffic, coins
 * and power-ups 400 units ahead at frame-count intervals, animates and prunes mygameObjects, and
 * ends the run once hitRemains reaches zero. OnGUI draws either the in-run replay button or the
 * end-of-run menu.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;

[Serializable]
public class gamePlay : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// The driven car; its z position sets the score, spawn points, terrain recycling and all range
	/// checks in Update.
	/// </summary>
	public UnityEngine.GameObject myCar;
	/// <summary>
	/// Starts as an inspector car reference; Start replaces it with the spawned copy that Update
	/// moves onto myCar.
	/// </summary>
	public UnityEngine.GameObject myDummyCar;
	public UnityEngine.GameObject myDummyCar1;
	public UnityEngine.GameObject myDummyCar2;
	public UnityEngine.GameObject myDummyCar3;
	public UnityEngine.GameObject myDummyCar4;
	public UnityEngine.GameObject myDummyCar5;
	public ArrayList myCarArray;
	public UnityEngine.GameObject myTerrain;
	public UnityEngine.GameObject myJumper;
	public UnityEngine.GameObject myOtherCar;
	public UnityEngine.GameObject myGold;
	public UnityEngine.GameObject magnet;
	public UnityEngine.GameObject my2x;
	public UnityEngine.Texture myEclipeTexture1;
	public UnityEngine.Texture myEclipeTexture2;
	public UnityEngine.Texture myEclipeTexture3;
	public UnityEngine.Texture myEclipeTexture4;
	public UnityEngine.Texture myEclipeTexture5;
	public UnityEngine.Texture myEclipeTexture6;
	public UnityEngine.Texture myEclipeTexture7;
	public UnityEngine.Texture myEclipeTexture8;
	public UnityEngine.Texture homeBtnTexture;
	public UnityEngine.Texture replayBtnTexture;
	public UnityEngine.Texture highScoreBtnTexture;
	public UnityEngine.GameObject myHeart;
	public UnityEngine.Quaternion originalRotation;
	/// <summary>
	/// myT is the newest terrain tile and myTold the one before it; terrainHandling spawns relative
	/// to myT and destroys myTold once the car is far past it.
	/// </summary>
	public UnityEngine.GameObject myT;
	public UnityEngine.GameObject myTold;
	/// <summary>
	/// 1 while the run is live, set to 0 by Update when hitRemains reaches zero, then 2 on the next
	/// Update; WheelAlignment_Script only turns wheels while it is 1.
	/// </summary>
	[NonSerialized]
	public static int isGameOver = 1;
	/// <summary>
	/// Start resets it to 3; Update and OnGUI treat zero or below as the end of the run.
	/// </summary>
	[NonSerialized]
	public static int hitRemains = 3;
	/// <summary>
	/// Every spawned jumper, traffic car, coin and power-up, kept so Update can animate them, pull
	/// coins and destroy those left behind.
	/// </summary>
	public ArrayList mygameObjects;
	public ArrayList myTextureArr;
	public UnityEngine.GUIText goldText;
	public UnityEngine.GUIText hitText;
	public UnityEngine.GUIText scoreText;
	public UnityEngine.GUIText gameOverText;
	public int myCount;
	/// <summary>
	/// Update decrements it once per live frame and pulls coins toward the car while it is zero or
	/// more.
	/// </summary>
	[NonSerialized]
	public static int myMagnetCount;
	[NonSerialized]
	public static int is2xEnabled;
	[NonSerialized]
	public static int goldCollected;
	/// <summary>
	/// z of myCar when the last traffic pair spawned; a new pair needs over 200 units of travel
	/// since then.
	/// </summary>
	public float playerLastPos;
	public int myCarTracker;
	public gamePlay()
	{
		myCarArray = new ArrayList();
		mygameObjects = new ArrayList();
		myTextureArr = new ArrayList();
	}

	private void Start()
	{
		int musicOn = UnityEngine.PlayerPrefs.GetInt("isMusicOn");
		if (musicOn == 1)
		{
			audio.Play();
		}
		// Font sizes scale from a 1280-pixel base width in integer math, for example 48 * 960 /
		// 1280 = 36.
		goldText.fontSize = 48 * UnityEngine.Screen.width / 1280;
		hitText.fontSize = 48 * UnityEngine.Screen.width / 1280;
		scoreText.fontSize = 48 * UnityEngine.Screen.width / 1280;
		gameOverText.fontSize = 120 * UnityEngine.Screen.width / 1280;
		isGameOver = 1;
		myCount = 0;
		hitRemains = 3;
		myMagnetCount = 0;
		is2xEnabled = 0;
		goldCollected = UnityEngine.PlayerPrefs.GetInt("goldCollected");
		if (RuntimeServices.EqualityOperator(goldCollected, null))
		{
			goldCollected = 0;
			UnityEngine.PlayerPrefs.SetInt("goldCollected", 0);
		}
		int topScore = UnityEngine.PlayerPrefs.GetInt("Score1");
		if (RuntimeServices.EqualityOperator(topScore, null))
		{
			UnityEngine.PlayerPrefs.SetInt("Score1", 0);
			UnityEngine.PlayerPrefs.SetInt("Score2", 0);
			UnityEngine.PlayerPrefs.SetInt("Score3", 0);
			UnityEngine.PlayerPrefs.SetInt("Score4", 0);
			UnityEngine.PlayerPrefs.SetInt("Score5", 0);
		}
		// The first tile sits at the origin; terrainHandling chains later tiles 1980 units apart
		// from it.
		myT = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(myTerrain, new UnityEngine.Vector3(0f, 0f, 0f), originalRotation);
		isGameOver = 1;
		int carNum = UnityEngine.PlayerPrefs.GetInt("carNum");
		// carNum indexes myCarArray, which Awake fills in the order myDummyCar to myDummyCar5, so
		// it must be 0 to 5.
		myDummyCar = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(myCarArray[carNum] as UnityEngine.GameObject, new UnityEngine.Vector3(0f, 0f, 0f), originalRotation);
		myCarTracker = carNum;
		UnityEngine.Application.targetFrameRate = 30;
		myTextureArr.Add(myEclipeTexture1);
		myTextureArr.Add(myEclipeTexture2);
		myTextureArr.Add(myEclipeTexture3);
		myTextureArr.Add(myEclipeTexture4);
		myTextureArr.Add(myEclipeTexture5);
		myTextureArr.Add(myEclipeTexture6);
		myTextureArr.Add(myEclipeTexture7);
		myTextureArr.Add(myEclipeTexture8);
	}

	private void OnGUI()
	{
		// Buttons use a 960 x 640 design space that GUI.matrix scales to the real screen, e.g. by
		// 2 on both axes at 1920 x 1280.
		float designWidth = 960f;
		float designHeight = 640f;
		if (hitRemains <= 0)
		{
			UnityEngine.Vector3 textPosition = gameOverText.transform.position;
			// GUIText positions are viewport fractions, so y 0.7 shows the text in the upper
			// screen, while 999 in the other branch moves it off screen.
			textPosition.y = 0.7f;
			gameOverText.transform.position = textPosition;
			UnityEngine.GUI.matrix = UnityEngine.Matrix4x4.TRS(UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, new UnityEngine.Vector3(UnityEngine.Screen.width / designWidth, UnityEngine.Screen.height / designHeight, 1f));
			// Three 128-pixel buttons in a row at design y 320: home at x 224, high score at x
			// 416, replay at x 608.
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(designWidth * 0.5f - 128f - 128f, designHeight * 0.5f, 128f, 128f), homeBtnTexture, "null"))
			{
				UnityEngine.Application.LoadLevel("homePage");
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(designWidth * 0.5f - 64f, designHeight * 0.5f, 128f, 128f), highScoreBtnTexture, "null"))
			{
				UnityEngine.Application.LoadLevel("highScoreScene");
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(designWidth * 0.5f + 128f, designHeight * 0.5f, 128f, 128f), replayBtnTexture, "null"))
			{
				UnityEngine.Application.LoadLevel("playScene");
			}
		}
		else
		{
			UnityEngine.GUI.matrix = UnityEngine.Matrix4x4.TRS(UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, new UnityEngine.Vector3(UnityEngine.Screen.width / designWidth, UnityEngine.Screen.height / designHeight, 1f));
			UnityEngine.Vector3 hiddenPosition = gameOverText.transform.position;
			hiddenPosition.y = 999f;
			gameOverText.transform.position = hiddenPosition;
			// Gold is saved before reloading because the reloaded scene's Start reads it back from
			// PlayerPrefs.
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(designWidth - 128f, 28f, 100f, 100f), replayBtnTexture, "null"))
			{
				UnityEngine.PlayerPrefs.SetInt("goldCollected", goldCollected);
				UnityEngine.Application.LoadLevel("playScene");
			}
		}
	}

	private void terrainHandling()
	{
		// Spawns only while the car is strictly between 900 and 1200 units past myT; myT then
		// moves 1980 ahead, so this fires once per tile: with myT at 0 and the car at 901, the
		// next tile goes to 1980 and the window becomes 2880 to 3180.
		if (!(myCar.transform.position.z <= myT.transform.position.z + 900f) && !(myCar.transform.position.z >= myT.transform.position.z + 1200f))
		{
			float terrainZ = myT.transform.position.z;
			myTold = myT;
			float nextTerrainZ = terrainZ + 1980f;
			// Half the time a jumper is placed 10 units before the next tile's start, at a fixed x
			// and tilted 336 degrees about x.
			if (UnityEngine.Random.Range(0, 100) < 50f)
			{
				float jumperX = 975.632f;
				UnityEngine.GameObject jumper = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(myJumper, new UnityEngine.Vector3(jumperX, 0.6f, terrainZ + 1970f), originalRotation);
				jumper.transform.Rotate(336f, 0f, 0f);
				mygameObjects.Add(jumper);
			}
			myT = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(myTerrain, new UnityEngine.Vector3(0f, 0f, nextTerrainZ), originalRotation);
		}
		// Destroys the previous tile once the car is over 2200 units past its start, 220 units
		// into the next tile; Unity's overloaded comparison then makes myTold equal null, ending
		// the check.
		if (myTold != null && !(myCar.transform.position.z <= myTold.transform.position.z + 2200f))
		{
			UnityEngine.Object.Destroy(myTold);
		}
	}

	private void generateCars()
	{
		// Integer Random.Range excludes the upper bound, so laneX is 965 to 984.
		int laneX = UnityEngine.Random.Range(965, 985);
		UnityEngine.GameObject firstCar = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(myOtherCar, new UnityEngine.Vector3(laneX, 1f, myCar.transform.position.z + 400f), originalRotation);
		firstCar.tag = "enemyCar";
		firstCar.transform.Find("2003eclipse").renderer.material.mainTexture = (UnityEngine.Texture)myTextureArr[UnityEngine.Random.Range(0, myTextureArr.Count)];
		mygameObjects.Add(firstCar);
		int secondLaneX;
		// The second car goes 10 units to the other side of x 975, so 968 becomes 978 and 980
		// becomes 970; it also spawns 10 to 19 units farther ahead.
		if (laneX < 975)
		{
			secondLaneX = laneX + 10;
		}
		else
		{
			secondLaneX = laneX - 10;
		}
		UnityEngine.GameObject secondCar = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(myOtherCar, new UnityEngine.Vector3(secondLaneX, 1f, myCar.transform.position.z + 400f + UnityEngine.Random.Range(10, 20)), originalRotation);
		secondCar.tag = "enemyCar";
		secondCar.transform.Find("2003eclipse").renderer.material.mainTexture = (UnityEngine.Texture)myTextureArr[UnityEngine.Random.Range(0, myTextureArr.Count)];
		mygameObjects.Add(secondCar);
		if (!(firstCar.transform.position.x <= 975f))
		{
			UnityEngine.Quaternion firstRotation = firstCar.transform.rotation;
			firstRotation.y = 180f;
			firstCar.transform.rotation = firstRotation;
		}
		if (!(secondCar.transform.position.x <= 975f))
		{
			UnityEngine.Quaternion secondRotation = secondCar.transform.rotation;
			secondRotation.y = 180f;
			secondCar.transform.rotation = secondRotation;
		}
	}

	private void generateGold()
	{
		// lanePattern orders the lanes at x 968, 975 and 982; laneCount then fills the first one,
		// two or three of that order.
		int lanePattern = UnityEngine.Random.Range(1, 4);
		int firstLane = 0;
		int secondLane = 0;
		int thirdLane = 0;
		if (lanePattern == 1)
		{
			firstLane = 968;
			secondLane = 975;
			thirdLane = 982;
		}
		else if (lanePattern == 2)
		{
			firstLane = 975;
			secondLane = 968;
			thirdLane = 982;
		}
		else if (lanePattern == 3)
		{
			firstLane = 982;
			secondLane = 975;
			thirdLane = 968;
		}
		int laneCount = UnityEngine.Random.Range(1, 4);
		if (laneCount == 1)
		{
			// Each lane gets 11 coins, 10 units apart, from 410 to 510 units ahead, so laneCount 3
			// spawns 33 coins.
			for (int i = 1; i < 12; i++)
			{
				UnityEngine.GameObject coin = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(myGold, new UnityEngine.Vector3(firstLane, 2f, myCar.transform.position.z + 400f + i * 10f), myGold.transform.rotation);
				mygameObjects.Add(coin);
			}
		}
		else if (laneCount == 2)
		{
			for (int j = 1; j < 12; j++)
			{
				UnityEngine.GameObject firstCoin = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(myGold, new UnityEngine.Vector3(firstLane, 2f, myCar.transform.position.z + 400f + j * 10f), myGold.transform.rotation);
				mygameObjects.Add(firstCoin);
				UnityEngine.GameObject secondCoin = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(myGold, new UnityEngine.Vector3(secondLane, 2f, myCar.transform.position.z + 400f + j * 10f), myGold.transform.rotation);
				mygameObjects.Add(secondCoin);
			}
		}
		else if (laneCount == 3)
		{
			for (int k = 1; k < 12; k++)
			{
				UnityEngine.GameObject firstCoin = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(myGold, new UnityEngine.Vector3(firstLane, 2f, myCar.transform.position.z + 400f + k * 10f), myGold.transform.rotation);
				mygameObjects.Add(firstCoin);
				UnityEngine.GameObject secondCoin = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(myGold, new UnityEngine.Vector3(secondLane, 2f, myCar.transform.position.z + 400f + k * 10f), myGold.transform.rotation);
				mygameObjects.Add(secondCoin);
				UnityEngine.GameObject thirdCoin = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(myGold, new UnityEngine.Vector3(thirdLane, 2f, myCar.transform.position.z + 400f + k * 10f), myGold.transform.rotation);
				mygameObjects.Add(thirdCoin);
			}
		}
	}

	private void generatePower()
	{
		int laneX = UnityEngine.Random.Range(965, 985);
		// roll 0 to 24 gives a heart (25%), 25 to 69 a magnet (45%), 70 to 99 a 2x pickup (30%).
		int roll = UnityEngine.Random.Range(0, 100);
		if (roll < 25)
		{
			UnityEngine.GameObject heart = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(myHeart, new UnityEngine.Vector3(laneX, -1f, myCar.transform.position.z + 400f), myHeart.transform.rotation);
			mygameObjects.Add(heart);
		}
		else if (roll < 70)
		{
			UnityEngine.GameObject magnetObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(magnet, new UnityEngine.Vector3(laneX, 0f, myCar.transform.position.z + 400f), magnet.transform.rotation);
			mygameObjects.Add(magnetObject);
		}
		else
		{
			UnityEngine.GameObject doubler = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(my2x, new UnityEngine.Vector3(laneX, 3f, myCar.transform.position.z + 400f), my2x.transform.rotation);
			mygameObjects.Add(doubler);
		}
	}

	private void Update()
	{
		// Any state other than 1 becomes 2, so the game-over save below runs on the frame
		// hitRemains first reaches zero and not again after isGameOver leaves 1.
		if (isGameOver == 1)
		{
			terrainHandling();
			myCount++;
			is2xEnabled--;
			scoreText.text = RuntimeServices.op_Addition("Score : ", UnityEngine.Mathf.Round(myCar.transform.position.z - 10f));
			// The display car takes myCar's full position and rotation, then a fixed y offset for
			// the chosen car; index 0 and unlisted values get none.
			UnityEngine.Vector3 dummyPositionX = myDummyCar.transform.position;
			dummyPositionX.x = myCar.transform.position.x;
			myDummyCar.transform.position = dummyPositionX;
			UnityEngine.Vector3 dummyPositionY = myDummyCar.transform.position;
			dummyPositionY.y = myCar.transform.position.y;
			myDummyCar.transform.position = dummyPositionY;
			UnityEngine.Vector3 dummyPositionZ = myDummyCar.transform.position;
			dummyPositionZ.z = myCar.transform.position.z;
			myDummyCar.transform.position = dummyPositionZ;
			myDummyCar.transform.rotation = myCar.transform.rotation;
			switch (myCarTracker)
			{
			case 1:
			{
				UnityEngine.Vector3 offsetPosition = myDummyCar.transform.position;
				offsetPosition.y = myDummyCar.transform.position.y - 1.42f;
				myDummyCar.transform.position = offsetPosition;
				break;
			}
			case 2:
			{
				UnityEngine.Vector3 offsetPosition = myDummyCar.transform.position;
				offsetPosition.y = myDummyCar.transform.position.y - 1.2f;
				myDummyCar.transform.position = offsetPosition;
				break;
			}
			case 3:
			{
				UnityEngine.Vector3 offsetPosition = myDummyCar.transform.position;
				offsetPosition.y = myDummyCar.transform.position.y + 0.88f;
				myDummyCar.transform.position = offsetPosition;
				break;
			}
			case 4:
			{
				UnityEngine.Vector3 offsetPosition = myDummyCar.transform.position;
				offsetPosition.y = myDummyCar.transform.position.y - 0.29f;
				myDummyCar.transform.position = offsetPosition;
				break;
			}
			case 5:
			{
				UnityEngine.Vector3 offsetPosition = myDummyCar.transform.position;
				offsetPosition.y = myDummyCar.transform.position.y - 0.2f;
				myDummyCar.transform.position = offsetPosition;
				break;
			}
			}
			goldText.text = RuntimeServices.op_Addition("Coins :- ", goldCollected);
			hitText.text = RuntimeServices.op_Addition("Hit Remains :- ", hitRemains);
			if (hitRemains <= 0)
			{
				isGameOver = 0;
				UnityEngine.PlayerPrefs.SetInt("goldCollected", goldCollected);
				int bestScore = UnityEngine.PlayerPrefs.GetInt("Score1");
				// Score1 only grows; Score2 is overwritten with this run's score every time.
				if (!(UnityEngine.Mathf.Round(myCar.transform.position.z - 10f) <= bestScore))
				{
					UnityEngine.PlayerPrefs.SetInt("Score1", (int)UnityEngine.Mathf.Round(myCar.transform.position.z - 10f));
				}
				UnityEngine.PlayerPrefs.SetInt("Score2", (int)UnityEngine.Mathf.Round(myCar.transform.position.z - 10f));
			}
			// Traffic every 200 frames if the car moved over 200 units, power-ups every 1600, gold
			// every 300: about 6.7 s, 53 s and 10 s if 30 fps holds.
			if (myCount % 200 == 0 && !(myCar.transform.position.z - playerLastPos <= 200f))
			{
				generateCars();
				playerLastPos = myCar.transform.position.z;
			}
			if (myCount % 1600 == 0)
			{
				generatePower();
			}
			if (myCount % 300 == 0)
			{
				generateGold();
			}
			myMagnetCount--;
			for (int i = 0; i < mygameObjects.Count; i++)
			{
				UnityEngine.GameObject item = mygameObjects[i] as UnityEngine.GameObject;
				// Coins between 5 behind and 19 ahead of the car move 1/7 of their x gap per
				// frame: a coin 14 units right moves 2, then about 1.7.
				if (myMagnetCount >= 0 && item.tag == "Gold" && !(item.transform.position.z >= myCar.transform.position.z + 19f) && !(item.transform.position.z <= myCar.transform.position.z - 5f))
				{
					if (!(item.transform.position.x <= myCar.transform.position.x))
					{
						float distance = item.transform.position.x - myCar.transform.position.x;
						UnityEngine.Vector3 pulledPosition = item.transform.position;
						pulledPosition.x = item.transform.position.x - distance / 7f;
						item.transform.position = pulledPosition;
					}
					else if (!(item.transform.position.x >= myCar.transform.position.x))
					{
						float distance = myCar.transform.position.x - item.transform.position.x;
						UnityEngine.Vector3 pulledPosition = item.transform.position;
						pulledPosition.x = item.transform.position.x + distance / 7f;
						item.transform.position = pulledPosition;
					}
				}
				if (item.tag == "heart")
				{
					item.transform.Rotate(0f, 3f, 0f);
				}
				else if (item.tag == "magnet")
				{
					item.transform.Rotate(0f, 3f, 1f);
					// The magnet's tag flips between magnet and magnet1 to reverse its roll
					// direction once the roll passes 15 degrees either way.
					if (!(UnityEngine.Mathf.DeltaAngle(0f, item.transform.eulerAngles.z) <= 15f))
					{
						item.tag = "magnet1";
					}
				}
				else if (item.tag == "magnet1")
				{
					item.transform.Rotate(0f, 3f, -1f);
					if (!(UnityEngine.Mathf.DeltaAngle(0f, item.transform.eulerAngles.z) >= -15f))
					{
						item.tag = "magnet";
					}
				}
				// Items over 100 units behind the car are destroyed and removed; i-- revisits
				// index i, which RemoveAt has filled with the next element.
				if (!RuntimeServices.EqualityOperator(mygameObjects, null) && !(item.transform.position.z >= myCar.transform.position.z - 100f))
				{
					UnityEngine.Object.Destroy(item);
					mygameObjects.RemoveAt(i);
					i--;
				}
			}
		}
		else
		{
			isGameOver = 2;
		}
	}

	private void Awake()
	{
		// Awake runs before Start, so myCarArray already holds the six car references when Start
		// indexes it. sleepTimeout -1 keeps the screen from dimming.
		UnityEngine.Application.targetFrameRate = 30;
		UnityEngine.Screen.sleepTimeout = -1;
		myCarArray.Add(myDummyCar);
		myCarArray.Add(myDummyCar1);
		myCarArray.Add(myDummyCar2);
		myCarArray.Add(myDummyCar3);
		myCarArray.Add(myDummyCar4);
		myCarArray.Add(myDummyCar5);
		if (RuntimeServices.EqualityOperator(goldCollected, null))
		{
			goldCollected = 0;
		}
	}
}
