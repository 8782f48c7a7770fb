/*
 * Runs the car-selection menu: a rotating preview cycles through six car prefabs, the player can
 * buy locked cars with coins, and buttons start play, open high scores or toggle music. Awake
 * fills three parallel six-entry lists (prefabs, prices, lock flags), all indexed by
 * CurrentCarIndex. Start loads the lock flags, music setting and coins from PlayerPrefs and writes
 * defaults on first run. OnGUI handles every button, swapping the preview and saving purchases to
 * PlayerPrefs, while Update spins the preview. The chosen car reaches other scenes only through
 * PlayerPrefs, under the key carNum.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class homePage : MonoBehaviour {

	public Texture prevBtnTexture;
	public Texture nextBtnTexture;
	public Texture playBtnTexture;
	public Texture lockBtnTexture;
	public Texture settingBtnTexture;
	public Texture musicOnTexture;
	public Texture musicOffTexture;
	public Texture trophyBtnTexture;
	public GUIText myCoinText;
	public GUIText myNoticeText;

	public GameObject myDummyCar;
	public GameObject myDummyCar1;
	public GameObject myDummyCar2;
	public GameObject myDummyCar3;
	public GameObject myDummyCar4;
	public GameObject myDummyCar5;
	public ArrayList myCarArray = new ArrayList();
	/// <summary>
	/// Rotation given to every preview copy; the position is always (1061,26,55).
	/// </summary>
	public Quaternion originalRotation;
	public GameObject myDummyCarFinal;
	public int CurrentCarIndex=0;

	/// <summary>
	/// Coin price for each car index: index 1 costs 10000, and index 0 costs 0.
	/// </summary>
	public ArrayList myUnlockArr = new ArrayList();
	public int car1Unlocked;
	public int car2Unlocked;
	public int car3Unlocked;
	public int car4Unlocked;
	public int car5Unlocked;
	public int car6Unlocked;
	/// <summary>
	/// Holds one boxed int per car, 1 for unlocked and 0 for locked. OnGUI casts the entries back
	/// with (int).
	/// </summary>
	public ArrayList myCarLockArr = new ArrayList();
	
	public int isMusicOn;
	public float virtualWidth = 960;
	public float virtualHeight = 640;
	
	/// <summary>
	/// Unity runs Awake before Start, so these lists are full when Start indexes all six entries.
	/// </summary>
	public void Awake () {
		myCarArray.Add(myDummyCar);
		myCarArray.Add(myDummyCar1);
		myCarArray.Add(myDummyCar2);
		myCarArray.Add(myDummyCar3);
		myCarArray.Add(myDummyCar4);
		myCarArray.Add(myDummyCar5);
		myUnlockArr.Add(0);
		myUnlockArr.Add(10000);
		myUnlockArr.Add(30000);
		myUnlockArr.Add(50000);
		myUnlockArr.Add(70000);
		myUnlockArr.Add(90000);
		// Start replaces all six entries with PlayerPrefs values, so these field values only last
		// until then.
		myCarLockArr.Add(car1Unlocked);
		myCarLockArr.Add(car2Unlocked);
		myCarLockArr.Add(car3Unlocked);
		myCarLockArr.Add(car4Unlocked);
		myCarLockArr.Add(car5Unlocked);
		myCarLockArr.Add(car6Unlocked);
	}
	
	public void Start () {
	
		myCoinText.fontSize = 48 * Screen.width / 1280;
		myNoticeText.fontSize = 48 * Screen.width / 1280;
		
		CurrentCarIndex=0;
		// The first preview is always car 0, whose height needs no offset.
		myDummyCarFinal = (GameObject)Instantiate(myCarArray[CurrentCarIndex] as GameObject, new Vector3(1061,26,55), originalRotation);
		// GetInt returns 0 for a missing key, so before first-run setup every car reads as locked.
		myCarLockArr[0] = PlayerPrefs.GetInt("car1Unlocked");
		myCarLockArr[1] = PlayerPrefs.GetInt("car2Unlocked");
		myCarLockArr[2] = PlayerPrefs.GetInt("car3Unlocked");
		myCarLockArr[3] = PlayerPrefs.GetInt("car4Unlocked");
		myCarLockArr[4] = PlayerPrefs.GetInt("car5Unlocked");
		myCarLockArr[5] = PlayerPrefs.GetInt("car6Unlocked");
		isMusicOn = PlayerPrefs.GetInt("isMusicOn");
			
		// Only car1Unlocked is checked as the first-run marker. If it is absent, car 0 is
		// unlocked, music is on, coins are zero, and all of these are written out.
		if(!PlayerPrefs.HasKey("car1Unlocked"))
		{
			myCarLockArr[0] = 1;
			myCarLockArr[1] = 0;
			myCarLockArr[2] = 0;
			myCarLockArr[3] = 0;
			myCarLockArr[4] = 0;
			myCarLockArr[5] = 0;
			isMusicOn = 1;
			
			PlayerPrefs.SetInt("goldCollected",0);
			PlayerPrefs.SetInt("car1Unlocked",1);
			PlayerPrefs.SetInt("car2Unlocked",0);
			PlayerPrefs.SetInt("car3Unlocked",0);
			PlayerPrefs.SetInt("car4Unlocked",0);
			PlayerPrefs.SetInt("car5Unlocked",0);
			PlayerPrefs.SetInt("car6Unlocked",0);
			PlayerPrefs.SetInt("isMusicOn",1);
		}	
		
		int goldCollected = PlayerPrefs.GetInt("goldCollected");
		myCoinText.text = "Coins : " + goldCollected;
	}
	
	public void OnGUI () {
		
		// Car 0 is treated as unlocked on every GUI pass, whatever PlayerPrefs holds.
		myCarLockArr[0]= 1;
		
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / virtualWidth, Screen.height / virtualHeight, 1.0f)); // Scale GUI
		
		if(GUI.Button(new Rect(virtualWidth - 128 , virtualHeight * 0.5f - 64, 128, 128), nextBtnTexture, "null"))
		{
			// Wraps forward, so pressing next at index 5 returns to 0.
			CurrentCarIndex++;
			if(CurrentCarIndex > myCarArray.Count - 1)
				CurrentCarIndex=0;
			// Only one preview exists at a time, because the old copy is destroyed before the new
			// one is made.
			Destroy(myDummyCarFinal);
			myDummyCarFinal = (GameObject)Instantiate(myCarArray[CurrentCarIndex] as GameObject, new Vector3(1061,26,55), originalRotation);
			if(CurrentCarIndex==0)
			{
	
			}
			else if(CurrentCarIndex==1)
			{
				// Applies a height offset for each car from the spawn height of 26; index 1, for
				// example, sits at 26 - 1.42 = 24.58.
				Vector3 carPosition = myDummyCarFinal.transform.position;
				carPosition.y = carPosition.y - 1.42f;
				myDummyCarFinal.transform.position = carPosition;
			}
			else if(CurrentCarIndex==2)
			{
				Vector3 carPosition = myDummyCarFinal.transform.position;
				carPosition.y = carPosition.y - 1.2f;
				myDummyCarFinal.transform.position = carPosition;
			}
			else if(CurrentCarIndex==3)
			{
				Vector3 carPosition = myDummyCarFinal.transform.position;
				carPosition.y = carPosition.y + 0.88f;
				myDummyCarFinal.transform.position = carPosition;
			}
			else if(CurrentCarIndex==4)
			{
				Vector3 carPosition = myDummyCarFinal.transform.position;
				carPosition.y = carPosition.y - 0.29f;
				myDummyCarFinal.transform.position = carPosition;
			}
			else if(CurrentCarIndex==5)
			{
				Vector3 carPosition = myDummyCarFinal.transform.position;
				carPosition.y = carPosition.y - 0.2f;
				myDummyCarFinal.transform.position = carPosition;
			}
		}
		
		if(GUI.Button(new Rect(0 , virtualHeight * 0.5f - 64, 128, 128), prevBtnTexture, "null"))
		{
			// Wraps backward, so pressing previous at index 0 goes to index 5 (Count - 1).
			CurrentCarIndex--;
			if(CurrentCarIndex < 0)
				CurrentCarIndex = myCarArray.Count - 1;
			Destroy(myDummyCarFinal);
			myDummyCarFinal = (GameObject)Instantiate(myCarArray[CurrentCarIndex] as GameObject, new Vector3(1061,26,55), originalRotation);
			if(CurrentCarIndex==0)
			{
	
			}
			else if(CurrentCarIndex==1)
			{
				// These height offsets match the next-button branch, so both lists must change
				// together.
				Vector3 carPosition = myDummyCarFinal.transform.position;
				carPosition.y = carPosition.y - 1.42f;
				myDummyCarFinal.transform.position = carPosition;
			}
			else if(CurrentCarIndex==2)
			{
				Vector3 carPosition = myDummyCarFinal.transform.position;
				carPosition.y = carPosition.y - 1.2f;
				myDummyCarFinal.transform.position = carPosition;
			}
			else if(CurrentCarIndex==3)
			{
				Vector3 carPosition = myDummyCarFinal.transform.position;
				carPosition.y = carPosition.y + 0.88f;
				myDummyCarFinal.transform.position = carPosition;
			}
			else if(CurrentCarIndex==4)
			{
				Vector3 carPosition = myDummyCarFinal.transform.position;
				carPosition.y = carPosition.y - 0.29f;
				myDummyCarFinal.transform.position = carPosition;
			}
			else if(CurrentCarIndex==5)
			{
				Vector3 carPosition = myDummyCarFinal.transform.position;
				carPosition.y = carPosition.y - 0.2f;
				myDummyCarFinal.transform.position = carPosition;
			}
		}
		
		// This text is always replaced just below, either by the price notice or by an empty
		// string.
		myNoticeText.text = string.Empty + CurrentCarIndex + "    " + myCarLockArr[0];
		if((int)myCarLockArr[CurrentCarIndex] == 0)
		{
			myNoticeText.text = "Unlock for " + myUnlockArr[CurrentCarIndex] + " coins";
			// The lock button appears only for a locked car and sits at the screen centre, over
			// the preview.
			if(GUI.Button(new Rect(virtualWidth * 0.5f - 64 , virtualHeight * 0.5f - 64, 128, 128), lockBtnTexture, "null"))
			{
				int goldCollected = PlayerPrefs.GetInt("goldCollected");
				int ourPrice = (int)myUnlockArr[CurrentCarIndex];
				// With 25000 coins and a price of 30000 nothing changes. With 35000 coins and a
				// price of 10000, 25000 remain and the car unlocks.
				if(goldCollected >= ourPrice)
				{
					goldCollected = goldCollected - ourPrice;
					PlayerPrefs.SetInt("goldCollected",goldCollected);
					myCarLockArr[CurrentCarIndex] = 1;
					// Car 0 has no branch here because it starts unlocked; index n writes the key
					// car(n+1)Unlocked.
					if(CurrentCarIndex==1)
						PlayerPrefs.SetInt("car2Unlocked",1);
					if(CurrentCarIndex==2)					
						PlayerPrefs.SetInt("car3Unlocked",1);
					if(CurrentCarIndex==3)					
						PlayerPrefs.SetInt("car4Unlocked",1);
					if(CurrentCarIndex==4)					
						PlayerPrefs.SetInt("car5Unlocked",1);
					if(CurrentCarIndex==5)
						PlayerPrefs.SetInt("car6Unlocked",1);
				}
				// Runs whether or not the purchase succeeded, and shows the current balance.
				myCoinText.text = "Coins : " + goldCollected;
			}
		}
		else
			myNoticeText.text = string.Empty;
		
		// An empty notice text serves as the unlocked test. GUI.Button runs first, so the play
		// button is always drawn, but a click does nothing while a locked car is shown.
		if(GUI.Button(new Rect(virtualWidth * 0.5f - 32 , 28, 128, 128), playBtnTexture, "null") && myNoticeText.text == string.Empty)
		{
			PlayerPrefs.SetInt("carNum",CurrentCarIndex);
			Application.LoadLevel("playScene");			
		}
			
		if(GUI.Button(new Rect(32 , 28, 128, 128), trophyBtnTexture, "null"))
			Application.LoadLevel("highScoreScene");
				
		// Only one of the two music buttons is drawn per pass, chosen by isMusicOn, and both sit
		// in the same spot. Each toggle is also saved to PlayerPrefs.
		if(isMusicOn == 0 && GUI.Button(new Rect(virtualWidth - 136 , 28, 128, 128), musicOffTexture, "null"))
		{
			isMusicOn = 1;
			PlayerPrefs.SetInt("isMusicOn",1);
		}
		
		if(isMusicOn == 1 && GUI.Button(new Rect(virtualWidth - 136 , 28, 128, 128), musicOnTexture, "null"))
		{
			isMusicOn = 0;
			PlayerPrefs.SetInt("isMusicOn",0);
		}
	}

	public void Update () {
		// Turns the preview 2 degrees about its y axis each frame, so the spin speed follows the
		// frame rate.
		myDummyCarFinal.transform.Rotate(0,2,0);
	}
}
