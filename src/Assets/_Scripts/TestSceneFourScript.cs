/*
 * Draws a debug panel of buttons that nudge the static hell-wave tuning values on
 * ZombieManagerScript and show their current values. A Back button loads the Test3 scene.
 */
using UnityEngine;

public class TestSceneFourScript : MonoBehaviour {
	
	float yStarPos = 3.0f;
	float xStartPos = 5.0f;
	
	void Start () {
	}
	
	void OnGUI()
	{
		// Controls double in size when either screen side is at least 960 pixels: 200x80 with a 30
		// gap, otherwise 100x40 with a 15 gap.
		float fWidth = Screen.width >= 960 || Screen.height >= 960 ? 200.0f : 100.0f;
		float fHeight = Screen.width >= 960 || Screen.height >= 960 ? 80 : 40;
		float fBlank = Screen.width >= 960 || Screen.height >= 960 ? 30.0f : 15.0f;
		
		// Each control after the first advances fColumn by its height plus 6 inside its Rect, so
		// rows stack downward, at 3, 49 and 95 on small screens.
		float fButtonBlank = fHeight + 6;
		
		float fColumn = yStarPos;
		float fRow = xStartPos;
		
		if (GUI.Button(new Rect(fRow, fColumn, fWidth, fHeight), "H_DnTm_Up"))
		{
			ZombieManagerScript.HELLWAVE_TIME_DOWNPERCENT += 0.001f;
		}
		
		if (GUI.Button(new Rect(fRow, fColumn += fButtonBlank, fWidth, fHeight), "H_TDnTm_Dn"))
		{
			ZombieManagerScript.HELLWAVE_TIME_DOWNPERCENT -= 0.001f;
		}
		
		GUI.Box(new Rect(fRow, fColumn += fButtonBlank, fWidth, fHeight), "H_DnTm: " + ZombieManagerScript.HELLWAVE_TIME_DOWNPERCENT);
		
		if (GUI.Button(new Rect(fRow, fColumn += fButtonBlank, fWidth, fHeight), "H_DnSD_Up"))
		{
			ZombieManagerScript.HELLWAVE_SPEED_DOWNPERCENT += 0.001f;
		}
		
		if (GUI.Button(new Rect(fRow, fColumn += fButtonBlank, fWidth, fHeight), "H_DnSD_Dn"))
		{
			ZombieManagerScript.HELLWAVE_SPEED_DOWNPERCENT -= 0.001f;
		}
		
		GUI.Box(new Rect(fRow, fColumn += fButtonBlank, fWidth, fHeight), "H_DnSD: " + ZombieManagerScript.HELLWAVE_SPEED_DOWNPERCENT);
		
		if (GUI.Button(new Rect(fRow, fColumn += fButtonBlank, fWidth, fHeight), "Back"))
		{
			Application.LoadLevel("Test3");
		}
		
		fColumn = yStarPos;
		// The second column starts fWidth + fBlank to the right, at x = 120 on small screens, and
		// its first button already sits one row down.
		fRow += fWidth + fBlank;
		
		if (GUI.Button(new Rect(fRow, fColumn += fButtonBlank, fWidth, fHeight), "H_Energy_UP"))
		{
			ZombieManagerScript.HELL_ENERGY += 0.1f;
		}
		
		if (GUI.Button(new Rect(fRow, fColumn += fButtonBlank, fWidth, fHeight), "H_Energy_DN"))
		{
			ZombieManagerScript.HELL_ENERGY -= 0.1f;
		}
		
		GUI.Box(new Rect(fRow, fColumn += fButtonBlank, fWidth, fHeight), "H_Energy: " + ZombieManagerScript.HELL_ENERGY);
	}
}
