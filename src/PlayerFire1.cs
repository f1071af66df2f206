/*
 * Shows the level-cleared screen once every active CapsuleCollider under zombieCollection is gone.
 * OnGUI runs this check on every GUI event. When the count reaches zero, it disables gameplay,
 * radar and input, then draws three buttons: one loads scene 0, one reloads the current scene and
 * one loads scene 4. The cleared state is also written to PlayerPrefs and to static flags that
 * other code can read.
 */
using UnityEngine;

public class PlayerFire1 : MonoBehaviour{
	public GameObject zombieCollection;
	public Texture nextLevel,restart,menu,next,LevelBreak;
	public int zombieCollectionActive;
	public GUISkin gameCleardSkin;
	/// <summary>
	/// Screen size is captured once when the component is created, and every rect is a fraction of
	/// that size.
	/// </summary>
	private float SW = Screen.width;
	private float SH = Screen.height;
	public GamePlay game;
	public Radar radar;
	public FPSInputController controls;
	
	public static bool isLevel1Clerared,isLevel2Cleared;
	public static bool isLevel2;
	public static bool nextLevel1 = false;
		
	public static bool goToNext;
	
void Start()
{
		game.enabled = true;
		radar.enabled = true;
		controls.enabled = true;
		
		Time.timeScale = 1.0f;
		goToNext = false;
		isLevel2 = false;
}

void Update()
{

}

void OnGUI()
{
GUI.skin = gameCleardSkin;

if(zombieCollection.GetComponentsInChildren(typeof(CapsuleCollider)).Length == 0)
{
game.enabled = false;
radar.enabled = false;
controls.enabled = false;
print("Equal Zero");

goToNext = true;
GUI.DrawTexture (new Rect(SW * 0.18f, SH * 0.0005f, SW * 0.63f,SH * 0.7f),nextLevel);

nextLevel1 = true;
GamePlay.isGameOver = false;

// Button width and height are both scaled by screen height; at 1920x1080 this button sits at x
// 508.8, y 324 and measures about 205 by 151.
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
				
				Application.LoadLevel(4);
			}
			// These lines run on every GUI event while the screen is shown, so the save and the
			// counter increment repeat.
			PlayerPrefs.SetString("level2cleared","true");
			PlayerPrefs.Save();
			print ("level 1 comleted");
			
			zombieCollectionActive=zombieCollectionActive+1;
			isLevel2 = true;
			
}

}
}
