/*
 * Holds a sniper camera reference; its Start and Update do nothing.
 */
using UnityEngine;

[System.Serializable]
public class SniperCameraActive : MonoBehaviour
{
    public GameObject sniperCamera;
    public virtual void Start()
    {

    }
    public virtual void Update()
    {

    }
}
