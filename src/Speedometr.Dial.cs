using System;
using UnityEngine;

[Serializable]
public partial class Speedometr : MonoBehaviour
{
    public Texture2D speedOMeterDial;
    public Texture2D speedOMeterPointer;
    public float currentSpeed;
    public float topSpeed = 150;
    public int minAnglePointer = -90;
    public int maxAnglePointer = 180;
    public virtual void OnGUI()
    {
        GUI.DrawTexture(new Rect(Screen.width - 300, Screen.height - 300, 300, 300), this.speedOMeterDial);
        float rate = this.currentSpeed / this.topSpeed;
        float angle;
        if (!(this.currentSpeed < 0))
        {
            // Lerp clamps rate to 0..1, so speeds past topSpeed stop at max; 75 of 150 gives 45
            // degrees.
            angle = Mathf.Lerp(this.minAnglePointer, this.maxAnglePointer, rate);
        }
        else
        {
            // Negating rate makes reverse speed move the pointer by its size.
            angle = Mathf.Lerp(this.minAnglePointer, this.maxAnglePointer, -rate);
        }
        // Only later draws rotate, so the dial stays upright.
        GUIUtility.RotateAroundPivot(angle, new Vector2(Screen.width - 150, Screen.height - 150));
        GUI.DrawTexture(new Rect(Screen.width - 300, Screen.height - 300, 300, 300), this.speedOMeterPointer);
    }
    public virtual void Main()
    {
    }
}
