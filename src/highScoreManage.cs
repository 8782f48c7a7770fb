/*
 * Reads the scores under the PlayerPrefs keys Score1 and Score2 and shows them as the high score
 * and last score across five GUIText lines. A missing key reads as 0. It also draws a home button
 * that loads the homePage scene.
 */
using UnityEngine;

[System.Serializable]
public class highScoreManage : MonoBehaviour {
	public GUIText scoreText1;
	public GUIText scoreText2;
	public GUIText scoreText3;
	public GUIText scoreText4;
	public GUIText scoreText5;
	public Texture homeBtnTexture;
	
	public float virtualWidth = 960;
	public float virtualHeight = 640;
	
	public void Start () {
		int highScoreCollected = PlayerPrefs.GetInt("Score1");
		int lastScoreCollected = PlayerPrefs.GetInt("Score2");
		// Integer math scales the 48-point size with screen width, so a 960-pixel-wide screen
		// gives 48*960/1280 = 36.
		scoreText1.fontSize = 48 * Screen.width / 1280;
		scoreText2.fontSize = 48 * Screen.width / 1280;
		scoreText3.fontSize = 48 * Screen.width / 1280;
		scoreText4.fontSize = 48 * Screen.width / 1280;
		scoreText5.fontSize = 48 * Screen.width / 1280;
		scoreText1.text = "Your Highest Score Is";
		scoreText2.text = string.Empty + highScoreCollected;
		scoreText3.text = string.Empty;
		scoreText4.text = "Your Last Score Is : ";
		scoreText5.text = string.Empty + lastScoreCollected;
	}
	
	public void OnGUI () {
	
		// Drawing happens in a 960x640 virtual space. On a 1920x1280 screen both axes scale by 2,
		// so the button stays in the bottom-left corner.
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / virtualWidth, Screen.height / virtualHeight, 1.0f)); // Scale GUI
		
		if(GUI.Button(new Rect(0, virtualHeight - 128 , 128, 128), homeBtnTexture, "null"))
			Application.LoadLevel("homePage");
	}

	public void Update () {
	}
}
