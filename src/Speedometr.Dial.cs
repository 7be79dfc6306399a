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
        float f = this.currentSpeed / this.topSpeed;
        float z;
        if (!(this.currentSpeed < 0))
        {
            // Lerp clamps f to 0..1, so speeds past topSpeed stop at max; 75 of 150 gives 45
            // degrees.
            z = Mathf.Lerp((float)this.minAnglePointer, (float)this.maxAnglePointer, f);
        }
        else
        {
            // Negating f makes reverse speed move the pointer by its size.
            z = Mathf.Lerp((float)this.minAnglePointer, (float)this.maxAnglePointer, -f);
        }
        // Only later draws rotate, so the dial stays upright.
        GUIUtility.RotateAroundPivot(z, new Vector2(Screen.width - 150, Screen.height - 150));
        GUI.DrawTexture(new Rect(Screen.width - 300, Screen.height - 300, 300, 300), this.speedOMeterPointer);
    }
    public virtual void Main()
    {
    }
}
