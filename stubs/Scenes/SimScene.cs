// Scene stand-in for "Sim", the shooting range scene: its camera and manager, the menu with the colour and stat
// panels, the fire mode and the buttons; the gun comes from Sim_Guns/<gun>. Blank.
using UnityEngine;
using static Build;

/// <summary>
/// Builds the range scene in code: the camera's buttons, the menu with open and close clip events
/// and two panels, then links the menu and manager scripts to each other.
/// </summary>
public static class SimScene
{
	public static void Install() { Host.Scene("Sim", Make); }

	static void Make()
	{
		Camera cam = Cam("Main Camera", null, true, 320, 0, 0, -100);
		GameObject camera = cam.gameObject;
		camera.tag = "MainCamera";
		string[] buttons = { "UI_sim_mission", "UI_sim_back", "UI_sim_reload", "UI_sim_colorc", "UI_sim_statc", "UI_sim_option" };
		for (int i = 0; i < buttons.Length; i++) Button(buttons[i], camera, -400 + 110 * i, 270, 50, 100, 40);
		Button("UI_sim_shot1", camera, 400, 200, 50);
		Shown("UI_sim_shot3", camera, 400, 200, 50); Shown("UI_sim_shotc", camera, 400, 200, 50);

		GameObject menu = Obj("SimMenu", camera, 0, -200, 40);
		Animation a = Anim(menu, "UI_sim_menu_default", 0.1f, "UI_sim_menu_open", 0.3f, "UI_sim_menu_close", 0.3f, "UI_sim_menu_default2", 0.1f);
		Event(a, "UI_sim_menu_open", 0.3f, "CompleteOpen");
		Event(a, "UI_sim_menu_close", 0.3f, "CompleteClose");
		GameObject info = Obj("Sim_WeaponInfo", menu, -200, 0);
		foreach (string n in new[] { "UI_sim_Text_GunName", "UI_sim_Text_NumDamage", "UI_sim_Text_NumAmmo", "UI_sim_Text_NumRateofFire", "UI_sim_Text_NumAccuracy" })
			Text(n, info, null, 0, 40 - 20 * info.transform.childCount);
		GameObject color = Obj("UiColor", menu, 200, 0);
		for (int i = 1; i <= 3; i++) Button("UI_sim_buy" + i, color, -100 + 70 * i, 0, 0, 60, 40);
		Add<SimUiScript>(color);
		GameObject stat = Obj("UiStat", menu, 200, 0);
		Text("UI_sim_Text_Stat", stat, "sim_playershp");
		Add<SimUiScript>(stat);
		SimMenuScript m = Add<SimMenuScript>(menu);
		m.m_objUiColor = color; m.m_objUiStat = stat;

		Add<CameraFade>(camera);
		SimManagerScript s = Add<SimManagerScript>(camera);
		s.objSimMenu = menu;
		s.objSimOption = Common.Option(camera, cam).gameObject;
		s.m_sndSelect = Sound("Select");
		m.objSimManager = camera;
	}
}
