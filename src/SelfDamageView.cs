/*
 * Shows a fading full-screen damage overlay: Damage stuns any MouseLock on this object and makes
 * the overlay opaque, and OnGUI fades it out.
 */
using System;
using UnityEngine;

[Serializable]
public class SelfDamageView : MonoBehaviour
{
    public Texture2D TextureDamage;

    private float hitalpha;

    private float native_width = 800;

    private float native_height = 480;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Damage()
    {
        if (this.gameObject.GetComponent(typeof(MouseLock))) {((MouseLock)this.gameObject.GetComponent(typeof(MouseLock))).Stun(10f);}
        hitalpha = 1f;
    }

    public virtual void OnGUI()
    {
        float rx = Screen.width / native_width;
        float ry = Screen.height / native_height;
        // Stretches the 800x480 GUI layout to the real screen, so a 1600x960 screen gives a scale
        // of 2 on each axis.
        GUI.matrix = Matrix4x4.TRS(new Vector3(0f, 0f, 0f), Quaternion.identity, new Vector3(rx, ry, 1f));
        // Each OnGUI call removes 1% of the remaining alpha (1, 0.99, 0.9801, ...), so it nears
        // zero but never reaches it.
        hitalpha += (0 - hitalpha) / 100;
        GUI.color = new Color(1f, 1f, 1f, hitalpha);
        if (TextureDamage) {GUI.DrawTexture(new Rect(0f, 0f, native_width, native_height), TextureDamage);}
    }

    public virtual void Main()
    {
    }
}
