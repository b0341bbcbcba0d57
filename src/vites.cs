/*
 * Draws a button that toggles the car's geri flag and swaps its background between the ileri and
 * geri textures.
 */
using UnityEngine;

public class vites : MonoBehaviour {
public Texture2D ileri;
public Texture2D geri;
public jCar car;
public GUIStyle vitesstyle;
// Use this for initialization
void Start () {
if(!car.geri){vitesstyle.normal.background = ileri;}
	}

	void OnGUI(){
float width =Screen.width;
float height = Screen.height;
// Scales a 480 by 320 layout to the screen.
GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (width/480,height/320, 1));
if(GUI.Button(new Rect(400,55,50,100),string.Empty,vitesstyle))
{
if(!car.geri)
{
car.geri = true;
vitesstyle.normal.background = geri;
}
else
{
car.geri = false;
vitesstyle.normal.background = ileri;
}

}
	}
}
