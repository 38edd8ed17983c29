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
			GameObject camera = MainCamera(320, 0, 0);
			Button("Button_Quit", camera, -150, -100, 50, 120, 50);
			Button("Button_Retry", camera, 150, -100, 50, 120, 50);
			Text("Text_GameOver", camera, "ingame_gameover", 0, 100, 50);
			Add<GameOverScript>(camera);
		});
	}

	static void Tuning()
	{
		Add<TestSceneFourScript>(MainCamera(320, 0, 0));
	}
}
