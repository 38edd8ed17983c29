// Scene stand-ins: registers every scene and prefab stand-in with the engine stand-in's host.
public static class Scenes
{
	public static void Install()
	{
		GameScene.Install();
		Common.Install();
		SelectScene.Install();
		SimScene.Install();
		MissionScene.Install();
		ResultScene.Install();
		StoreScene.Install();
		DebugScenes.Install();
	}
}
