// Scene stand-in for "Select", the first scene: the title page and the five set pages the 2D camera slides over,
// the bottom bar, the gun popup with its tools, the stats, objectives, option, message and medal popups.
// Blank: the objects, colliders and fields the scripts look up. The 2D camera shows 480 x 320 units, one page
// (GameSetting.SCREEN_WIDTH); what rides on it is laid out in the 960 x 640 screen points and shown at half size.
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static class SelectScene
{
	public static void Install() { Host.Scene("Select", Make); }

	static void Make()
	{
		// the 2D camera: the page the player looks at; its children stay on screen
		Camera cam = Cam("2D Camera", null, true, 160, 240, -160, -100);
		GameObject camera = cam.gameObject;
		camera.tag = "MainCamera";
		// its scripts come last: the popups' own Start runs before the manager's (which may open one)
		GameObject view = Obj("View", camera);

		// pages: 0 the title, 1..5 the sets
		GameObject title = Page(0);
		GameObject t = Obj("title", title, 240, -160, 10);
		Shown("title_backa", t); Shown("title_backb", t);
		string[] buttons = { "title_store", "title_stats", "title_option", "title_achievements", "title_leaderboards", "title_sound_off",
			"title_Facebook", "title_FeedBack", "title_Editor", "title_Editor2", "Like", "Rate" };
		for (int i = 0; i < buttons.Length; i++) Button(buttons[i], title, 40 + 80 * (i % 6), -60 - 60 * (i / 6), 5, 70, 40);
		GameObject sound = GameObject.Find("title_sound_off") ?? title.transform.Find("title_sound_off").gameObject;
		GameObject[] soundSwitch = { Shown("SoundOff", sound), Shown("SoundOn", sound) };
		GameObject like = Button("FacebookLike", title, 420, -220, 5);
		Add<FacebookLikeScript>(like);
		GameObject[] pages = new GameObject[6];
		for (int set = 1; set <= 5; set++)
		{
			pages[set] = Page(set);
			int n = 0;
			foreach (string gun in GameScene.Guns)
				if (GameManager.instance.GetGunData(gun).iCategory == set) GunIcon(pages[set], gun, n++);
		}
		UpdatePage(6);

		// the bottom bar and its set scroll
		SelectMenuScript bar = Common.Bar(view, camera);
		GameObject scroll = Obj("BarScroll", view, 0, -240, 50);
		BarScrollScript bs = Add<BarScrollScript>(scroll);
		List<GameObject> texts = new List<GameObject>(), bars = new List<GameObject>();
		for (int i = 0; i <= 6; i++) { texts.Add(Text("Text_Scroll" + i, scroll, null, -150 + 50 * i)); bars.Add(Shown("Bar_Scroll" + i, scroll, -150 + 50 * i, -10)); }
		bs.m_arrTextScroll = texts.ToArray(); bs.m_arrOnBarScroll = bars.ToArray();

		// popups
		PopUpScript message = Common.Message(view);
		GameObject medal = Common.MedalPopup(view).gameObject;
		GameObject option = Common.Option(view, cam).gameObject;
		UiObjectiveScript objective = GameScene.Objective(view);
		Common.BarPopups(view, bar);
		GameObject gunPopup = GunPopup(view, camera, bar.gameObject, message, cam);
		view.transform.localScale = new Vector3(0.5f, 0.5f, 1);

		SelectManagerScript manager = Add<SelectManagerScript>(camera);
		manager.m_sPopUpMessage = message; manager.m_objPopUpMedal = medal; manager.m_objOption = option;
		manager.m_objObjective = objective.gameObject; manager.m_objControlBar = bar.gameObject; manager.m_objControlBarScroll = scroll;
		manager.m_arrSound = soundSwitch; manager.m_objFacebook = like;
		manager.m_objPopUpGunInfo = gunPopup;
		manager.m_objControlWeaponPopUp = gunPopup;
		manager.MovingTime = 0.3f;
		manager.MaxDeltaMoveX = 480;
		manager.m_fTouchMove = 50;
		manager.m_sndSelect = Sound("Select");
		SelectStartScript start = Add<SelectStartScript>(camera);
		start.enabled = false;
		start.m_objPageOne = pages[1];
		Add<CameraFade>(camera);
	}

	// a page: PageScript moves it to its place on Awake and counts it with the camera
	static GameObject Page(int set)
	{
		GameObject page = Obj(set == 0 ? "page_title" : "page_gun0" + set, null);
		Add<Sprite>(Shown("back", page, 240, -160, 60)).color = Color.white;
		if (set > 0)
		{
			GameObject gp = Obj("GpBonus", page, 240, -40, 20);
			Text("Text_Gp", gp); Text("Text_GpBonus", gp, null, 0, -20);
		}
		PageScript p = Add<PageScript>(page);
		p.m_iPageCount = set;
		p.fPageHeight = 1;
		return page;
	}

	static void UpdatePage(int n)
	{
		GameObject page = Obj("page_update", null);
		Add<Sprite>(Shown("back_black", page, 240, -160, 60));
		Add<Sprite>(Shown("UI_popup_back1", page, 240, -60, 50));
		Add<Sprite>(Shown("UI_popup_back2", page, 240, -260, 50));
		Text("Text_Update", page, "select_update", 240, -160, 40);
		UpdatePageScript u = Add<UpdatePageScript>(page);
		u.m_iPageCount = n;
		u.fPageHeight = 1;
	}

	// a gun icon (tag Ui_Gun, named as the gun) with its lock, model and light, and the info bar beside it
	static void GunIcon(GameObject page, string gun, int n)
	{
		float x = 100 + 280 * n;
		GameObject icon = Button(gun, page, x, -140, 30, 200, 120);
		icon.tag = "Ui_Gun";
		Shown("lock", icon, 0, 0, -1); Shown("light", icon, 0, 0, 1);
		Common.Gun(icon, gun);
		GameObject info = Obj(gun + "_GunInfoBar", page, x, -230, 30);
		Shown("PerfectS", info); Shown("AllClear", info); Shown("UI_bar_gp", info);
		Text("Text_NumGp", info, null, 20, 0);
		GameObject difficulty = Obj("Difficulty", info, 0, -20);
		for (int i = 1; i <= 4; i++) Shown("Difficulty" + i, difficulty);
		Text("Text_Difficulty", difficulty).tag = "Local";
		SelectGunScript s = Add<SelectGunScript>(icon);
		s.m_sndSelect = Sound("Select");
		s.m_vDecalMoveGun = new Vector3(0, 60, 0);
	}

	// the gun popup: the gun's numbers, buy or play, and the wiki, paint and shooting range tools
	static GameObject GunPopup(GameObject view, GameObject manager, GameObject bar, PopUpScript message, Camera cam)
	{
		GameObject go = Obj("GunPopup", view, 0, 400, 20);
		Add<AudioSource>(go);
		Text("Text_NumUserMp", go, null, -350, 280);
		Button("UI_popup_Weapon_quit", go, 400, 280);
		GameObject barInfo = Obj("BarInfo", go, 0, 200);
		Text("Text_WeaponName", barInfo); Text("Text_NumWeaponLv", barInfo, null, 100);
		Shown("WeaponLv_guage", barInfo, 0, -20).transform.localScale = new Vector3(100, 5, 1);
		GameObject def = Obj("Default", go);
		foreach (string n in new[] { "Text_NumDamage", "Text_NumRate", "Text_NumCartridge", "Text_NumDuration" })
			Text(n, def, null, 250, 120 - 30 * def.transform.childCount);
		GameObject gp = Obj("GpBonus", def, 250, -30);
		Text("Text_Gp", gp); Text("Text_GpBonus", gp, null, 0, -20);
		Button("UI_popup_Weapon_info", def, -300, -150); Button("UI_popup_decal", def, -150, -150); Button("UI_popup_fire", def, 0, -150);
		GameObject buy = Obj("Buy", go, 250, -220);
		Text("Text_NumMp", buy, null, 0, 40);
		Button("UI_popup_unlock", buy, 0, 0, 0, 120, 50);
		GameObject play = Obj("Play", go, 250, -220);
		Text("Text_Difficulty", play, null, 0, 40).tag = "Local";
		GameObject playButton = Button("UI_popup_play", play, 0, 0, 0, 120, 50);
		Anim(playButton, "UI_popup_play", 1.0f).wrapMode = WrapMode.Loop;
		Shown("UI_popup_glow", playButton);
		Anim(Button("UI_popup_hell", play, -150, 0, 0, 120, 50), "UI_popup_hell", 1.0f).wrapMode = WrapMode.Loop;

		SelectGunInformationScript s = Add<SelectGunInformationScript>(go);
		s.m_objBar = bar; s.m_sPopUpMessage = message; s.m_objManager = manager;
		s.m_objControlBarInfo = barInfo; s.m_objControlDefault = def; s.m_objControlBuy = buy; s.m_objControlPlay = play;
		s.m_objControlWeaonInfo = GunTools.WeaponInfo(view);
		s.m_objControlDecal = GunTools.Decal(go);
		s.m_objControlSim = GunTools.Sim(go, view, cam);
		s.m_sndSelect = Sound("Select");
		return go;
	}
}
