/*
 * Draws a square radar overlay with Unity's immediate-mode GUI. setMapLocation fixes the radar's
 * size and screen centre once at Start. Each OnGUI call then draws the background and looks up
 * objects by several hard-coded tags. drawBlip places one small marker per object, using its
 * distance and bearing from centerObject, turned by that object's yaw. mapWidth, mapHeight and
 * mapCenter stay zero until setMapLocation has run.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
[Serializable]
public class Radar : MonoBehaviour
{
	public Texture blip;
	public Texture blipChasing;
	public Texture blipSniper;
	public Texture radarBG;
	public Texture radarBG1;
	public Texture radarBG2;
	public Texture radarBG3;
	public Texture radarBG4;
	/// <summary>
	/// The radar's origin and heading: blips are placed relative to this transform's position and
	/// its yaw.
	/// </summary>
	public Transform centerObject;
	/// <summary>
	/// Screen pixels per world unit on the radar.
	/// </summary>
	public float mapScale = 0.3f;
	/// <summary>
	/// Radar width as a percentage of Screen.width. The height is the same, so the radar is square.
	/// </summary>
	public int mapSizePercent = 15;
	public bool checkAIscript = true;
	public string enemyTag = "Enemy";
	public string playerTag = "Capsule";
	/// <summary>
	/// Read only by setMapLocation, so changing it at runtime has no effect until that method is
	/// called again.
	/// </summary>
	public radarLocationValues radarLocation= radarLocationValues.bottomLeft;
	private float mapWidth;
	private float mapHeight;
	private Vector2 mapCenter;
	/// <summary>
	/// Screen-pixel centre, used only when radarLocation is custom.
	/// </summary>
	public Vector2 mapCenterCustom;
	/// <summary>
	/// Divisors that place the centre. mapWidth / 2.5 puts it 0.4 of a radar width in from the
	/// edge.
	/// </summary>
	private float mapDrawPositionX = 2.5f;
	/// <summary>
	/// Vertical divisor, used only by the three top positions.
	/// </summary>
	private float mapDrawPositionY = 1.5f;
	//--------------------------------------------------------------

	public virtual void  Start()
	{
		// Computed only once, so a later resolution change does not resize or move the radar.
		setMapLocation();
	}

	public virtual void  OnGUI()
	{
		float posX = centerObject.transform.position.x * mapScale;
		float posY = centerObject.transform.position.z * mapScale;
		// The background is a mapWidth square whose middle is mapCenter, the same point blips are
		// offset from.
		GUI.DrawTexture(new Rect((mapCenter.x - mapWidth / 2), (mapCenter.y - mapHeight / 2), mapWidth, mapHeight), radarBG);

		// Later draws land on top, so enemy blips cover the player's blip where they overlap.
		DrawBlipsForPlayer();
		DrawBlipsForSniperEnemy();
		DrawBlipsForPatrolEnemy();
		DrawBlipsForStaticEnemyGun();
		DrawBlipsForStaticEnemyRifle();
		DrawBlipsForSniperLyingEnemy();
		DrawBlipsForTankBody();
	}

	public virtual void  drawBlip(GameObject go, Texture aTexture)
	{
		Vector3 centerPosition = centerObject.position;
		Vector3 targetPosition = go.transform.position;
		print("Center position : " + centerPosition + "Extart position : " + targetPosition);
		// This is a full 3D distance, while the bearing uses only x and z, so height also pushes a
		// blip outward and can take it out of range.
		float distanceToTarget = Vector3.Distance(centerPosition, targetPosition);
		float deltaX = (centerPosition.x - targetPosition.x);
		float deltaZ = (centerPosition.z - targetPosition.z);
		// Bearing in degrees, turned by the centre object's yaw. Target straight ahead on +z with
		// yaw 0: Atan2(0,-d) is 180, and 180-270 is -90. Then cos is 0 and sin is -1, so the blip
		// goes above centre, since GUI y grows downward.
		float angleInDeg = Mathf.Atan2(deltaX, deltaZ) * 180 / Mathf.PI - 270 - centerObject.eulerAngles.y;

		// Converts the polar bearing and distance to a screen offset from mapCenter.
		float xPos = distanceToTarget * Mathf.Cos(angleInDeg * (Mathf.PI / 180));
		float yPos = distanceToTarget * Mathf.Sin(angleInDeg * (Mathf.PI / 180));
		xPos *= mapScale;
		// Only targets within half a radar width are drawn, converted back to world units. A 192
		// px radar at scale 0.3 shows targets up to 320 units away. The 6x6 rect's top-left corner
		// sits on the computed point.
		yPos *= mapScale;

		//move map blip
		if(distanceToTarget<= (mapWidth * 0.5f) / mapScale)
			GUI.DrawTexture(new Rect((mapCenter.x + xPos), (mapCenter.y + yPos), 6, 6), aTexture);
	}
	//-------------------------------------------------------------------------------------------------------------

	public virtual void  DrawBlipsForSniperEnemy()
	{
		// Searches the scene on every OnGUI call, and Unity can call OnGUI several times per
		// frame.
		GameObject[] gos = GameObject.FindGameObjectsWithTag("SniperEnemy");

		foreach(GameObject go in gos)
		{
			if(checkAIscript)
			{
			}
			drawBlip(go, blipSniper);
		}

	}

	public virtual void  DrawBlipsForPlayer()
	{
		// Objects tagged MainCamera stand for the player and use blipChasing.
		GameObject[] gos = GameObject.FindGameObjectsWithTag("MainCamera");

		foreach(GameObject go in gos)
		{
			if(checkAIscript)
			{
			}
			drawBlip(go, blipChasing);
		}
	}

	public virtual void  DrawBlipsForPatrolEnemy()
	{
		GameObject[] gos = GameObject.FindGameObjectsWithTag("PatrolEnemy");

		foreach(GameObject go in gos)
		{
			if(checkAIscript)
			{
			}
			drawBlip(go, blip);
		}
	}

	public virtual void  DrawBlipsForStaticEnemyGun()
	{
		GameObject[] gos = GameObject.FindGameObjectsWithTag("StaticEnemyGun");

		foreach(GameObject go in gos)
		{
			if(checkAIscript)
			{
			}
			drawBlip(go, blip);
		}
	}

	public virtual void  DrawBlipsForStaticEnemyRifle()
	{
		GameObject[] gos = GameObject.FindGameObjectsWithTag("StaticEnemyRifle");

		foreach(GameObject go in gos)
		{
			if(checkAIscript)
			{
			}
			drawBlip(go, blip);
		}
	}

	public virtual void  DrawBlipsForSniperLyingEnemy()
	{
		GameObject[] gos = GameObject.FindGameObjectsWithTag("SniperLyingEnemy");


		foreach(GameObject go in gos)
		{
			if(checkAIscript)
			{
			}
			drawBlip(go, blipSniper);
		}
	}

	public virtual void  DrawBlipsForTankBody()
	{
		GameObject[] gos = GameObject.FindGameObjectsWithTag("TankBody");


		foreach(GameObject go in gos)
		{
			if(checkAIscript)
			{
			}
			drawBlip(go, blip);
		}

	}

	/// <summary>
	/// Example for bottomLeft on a 1280x720 screen: width 192, centre (76.8, 643.2). If no branch
	/// matches, mapCenter keeps its earlier value.
	/// </summary>
	public virtual void  setMapLocation()
	{
		// For example, a 1280 px wide screen at 15% gives a 192 px square.
		mapWidth = Screen.width * mapSizePercent / 100f;
		mapHeight = mapWidth;

		if(radarLocation == radarLocationValues.topLeft)
			mapCenter = new Vector2(mapWidth / mapDrawPositionX, mapHeight / mapDrawPositionY);
		else if(radarLocation == radarLocationValues.topCenter)
			mapCenter = new Vector2(Screen.width / mapDrawPositionX, (mapHeight / mapDrawPositionY));
		else if(radarLocation == radarLocationValues.topRight)
			mapCenter = new Vector2(Screen.width - (mapWidth / mapDrawPositionX), mapHeight / mapDrawPositionY);
		else if(radarLocation == radarLocationValues.middleLeft)
			mapCenter = new Vector2((mapWidth / mapDrawPositionX), Screen.height / mapDrawPositionX);
		else if(radarLocation == radarLocationValues.middleCenter)
			mapCenter = new Vector2(Screen.width / mapDrawPositionX, Screen.height / mapDrawPositionX);
		else if(radarLocation == radarLocationValues.middleRight)
			mapCenter = new Vector2(Screen.width - (mapWidth / mapDrawPositionX), Screen.height / mapDrawPositionX);
		else if(radarLocation == radarLocationValues.bottomLeft)
			mapCenter = new Vector2((mapWidth / mapDrawPositionX), Screen.height - (mapHeight / mapDrawPositionX));
		else if(radarLocation == radarLocationValues.bottomCenter)
			mapCenter = new Vector2(Screen.width / mapDrawPositionX, Screen.height - (mapHeight / mapDrawPositionX));
		else if(radarLocation == radarLocationValues.bottomRight)
			mapCenter = new Vector2(Screen.width - (mapWidth / mapDrawPositionX), Screen.height - (mapHeight / mapDrawPositionX));
		else if(radarLocation == radarLocationValues.custom)
			mapCenter = mapCenterCustom;
	}
}
