// Scene stand-ins for the debug scenes "Test" and "Test3" (TestScript, TestSceneFourScript's hell tuning
// buttons) and the legacy "GameOver" (GameOverScript). Blank.
using UnityEngine;
using static Build;

public static class DebugScenes
{
	public static void Install()
	{
		Host.Scene("Test", () => { Tuning(); Add<TestScript>(Obj("Test", null)); });
		Host.Scene("Test3", Tuning);
		Host.Scene("GameOver", () =>
		{
			Camera cam = Cam("Main Camera", null, true, 320, 0, 0, -100);
			cam.gameObject.tag = "MainCamera";
			Button("Button_Quit", cam.gameObject, -150, -100, 50, 120, 50);
			Button("Button_Retry", cam.gameObject, 150, -100, 50, 120, 50);
			Text("Text_GameOver", cam.gameObject, "ingame_gameover", 0, 100, 50);
			Add<GameOverScript>(cam.gameObject);
		});
	}

	static void Tuning()
	{
		Camera cam = Cam("Main Camera", null, true, 320, 0, 0, -100);
		cam.gameObject.tag = "MainCamera";
		Add<TestSceneFourScript>(cam.gameObject);
	}
}
