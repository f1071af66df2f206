/*
 * Shows the level-cleared screen when no active CapsuleCollider remains under zombieCollection,
 * checking on every OnGUI event. On clearing, it disables gameplay, radar and input and sets the
 * static isGameLevel2 and goToNext flags. It then offers three buttons: one loads scene 0, one
 * reloads the current scene and one loads scene 5. It also stores a cleared key in PlayerPrefs on
 * each GUI pass while the screen is shown.
 */
using UnityEngine;

public class PlayerFire2 : MonoBehaviour{
	public GameObject zombieCollection;
	public Texture nextLevel,restart,menu,next,LevelBreak;
	public int zombieCollectionActive;
	public static bool nextLevel1;
	public GUISkin gameCleardSkin;
	private float SW = Screen.width;
	private float SH = Screen.height;
	private bool hayzads = true;
	
	public static bool isGameLevel2 = false;
	
	public static bool isLevel3Cleared;
	
	public GamePlay game;
	public Radar radar;
	public FPSInputController controls;
	
	public static bool goToNext;
	
void Start()
{
		game.enabled = true;
		radar.enabled = true;
		controls.enabled = true;
		
		Time.timeScale = 1.0f;
		goToNext = false;
}

void Update()
{

}

void OnGUI()
{
GUI.skin = gameCleardSkin;

// By default GetComponentsInChildren skips inactive objects, so deactivated enemies count as gone.
if(zombieCollection.GetComponentsInChildren(typeof(CapsuleCollider)).Length == 0)
{
game.enabled = false;
radar.enabled = false;
controls.enabled = false;
isGameLevel2 = true;

print("Equal Zero");
goToNext = true;
GUI.DrawTexture (new Rect(SW * 0.18f, SH * 0.0005f, SW * 0.63f,SH * 0.7f),nextLevel);

nextLevel1 = true;
GamePlay.isGameOver = false;

// Sizes use screen height for both width and height; at 1920x1080 the button measures about 205 by
// 151 pixels.
if (GUI.Button (new Rect (SW * 0.265f, SH * 0.3f,SH * 0.19f, SH * 0.14f),"",gameCleardSkin.customStyles[2])) 
			{
			AudioListener.volume = 1.0f;
			Time.timeScale = 1.0f;
			Application.LoadLevel(0);
			
			}
			if (GUI.Button (new Rect (SW * 0.44f,SH * 0.3f,SH * 0.19f, SH * 0.14f),"",gameCleardSkin.customStyles[1])) 
			{
			AudioListener.volume = 1.0f;
			Time.timeScale = 1.0f;
			
				Application.LoadLevel(Application.loadedLevel);
			
			}

			if (GUI.Button (new Rect (SW*0.612f,SH*0.3f,SH * 0.19f, SH *0.14f),"",gameCleardSkin.customStyles[0])) 
			{
			Time.timeScale = 1.0f;
				
				Application.LoadLevel(5);
			}
			PlayerPrefs.SetString("level3cleared","true");
			PlayerPrefs.Save();
			// The counter goes up once per GUI event, not once per clear.
			zombieCollectionActive=zombieCollectionActive+1;
}

}
}
