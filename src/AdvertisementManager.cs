/*
 * A MonoBehaviour whose Start and OnDisable handlers both have empty bodies.
 */
using UnityEngine;

public class AdvertisementManager : MonoBehaviour {
	
	
	void Start () 
	{
	
	}
	
	void OnDisable()
	{
		
	}
}
