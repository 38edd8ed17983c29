// Scene stand-in for the stage scene "Game1" (SCENE_GAME) and the prefabs it loads: blank objects with the
// names, tags, layers, colliders, clips and inspector fields its scripts look up. No art.
// The FPS camera looks down +z from the origin; the UI camera is orthographic (1 unit = 1 screen point),
// placed far to the side so that its buttons and the zombies share the physics world without meeting.
using UnityEngine;
using static Build;

/// <summary>
/// Registers the "Game1" scene builder and factories for each gun's model, the hit effects, the two
/// endings and the five backgrounds, then has Zombies and Popups register theirs. Make builds the
/// FPS camera holding FpsManagerScript, the orthographic UI camera with the HUD, pause, sensitivity
/// and tutorial objects, the zombie manager and the background sound, and then links their fields
/// to one another.
/// </summary>
public static class GameScene
{
	public const float UI_X = 5000;
	/// <summary>The guns of Scripts/Gun: each has its model prefabs.</summary>
	public static readonly string[] Guns = { "AK-47", "M4A1", "MP5", "M1014", "SPAS-12", "M60", "M249", "M24", "Barrett" };

	public static void Install()
	{
		Host.Scene("Game1", Make);
		foreach (string gun in Guns)
		{
			string name = gun;
			Host.Prefab("Game/Guns/" + name, () => Gun(name));
		}
		Host.Prefab("Game/ZombieDamage1", () => Effect("ZombieDamage1", "BloodDamage1"));
		Host.Prefab("Game/ZombieDamageHeadShot", () => Effect("ZombieDamageHeadShot", "BloodDamageHeadShot"));
		Host.Prefab("Game/ZombieDamage2", () => { GameObject go = Obj("ZombieDamage2", null); Effect("Effect", "ZombieDamage2").transform.parent = go.transform; return go; });
		Host.Prefab("Game/Failed", () => Ending("Failed"));
		Host.Prefab("Game/HellOver", () => Ending("HellOver"));
		for (int i = 1; i <= 5; i++)
		{
			int n = i;
			Host.Prefab("Game/BackGround/BackGround" + n, () => BackGround(n));
		}
		Zombies.Install();
		Popups.Install();
	}

	static GameObject Effect(string name, string clip)
	{
		GameObject go = Shown(name, null);
		Anim(go, clip, 0.3f);
		return go;
	}

	// 실패 연출: its clip plays as it appears; FailedScript waits for its end
	static GameObject Ending(string name)
	{
		GameObject go = Shown(name, null);
		Anim(go, name, 2.0f).playAutomatically = true;
		return go;
	}

	static GameObject BackGround(int n)
	{
		GameObject go = Obj("BackGround" + n, null, 0, 0, 30);
		Add<BackGroundScript>(go);
		GameObject sky = Shown("Back", go);
		Add<Sprite>(sky);
		// a cloud drifting from side to side, set going by its clip
		GameObject cloud = Shown("Cloud", go, 0, 6);
		Add<ObjectScript>(cloud);
		Animation a = Anim(cloud, "Cloud", 0.1f);
		a.playAutomatically = true;
		Event(a, "Cloud", 0, "SetLeft", 3f); Event(a, "Cloud", 0, "SetRight", 3f); Event(a, "Cloud", 0, "SetMove", 20f);
		return go;
	}

	// Game/Guns/<gun>: GunScript on the root, the model "Gun" with its clips, the muzzle flash "Fire"
	static GameObject Gun(string name)
	{
		GameObject root = Obj(name, null, 0.3f, -0.3f, 0.6f);
		Add<AudioSource>(root);
		GunScript gun = Add<GunScript>(root);
		GameObject model = Shown("Gun", root);
		Animation a = Anim(model, "Ready", 1.0f, "Shot", 0.1f, "Reload", 1.5f);
		Event(a, "Shot", 0.1f, "DefaultAnimation");
		Event(a, "Reload", 1.5f, "DefaultAnimation");
		Add<GunAnimationScript>(model);
		GameObject fire = Shown("Fire", root);
		Anim(fire, "Fire_01", 0.05f);
		Add<ViewScript>(fire);
		gun.objGun = model;
		gun.aniFire = fire.animation;
		gun.strReady = "Ready"; gun.strShot = "Shot"; gun.strReload = "Reload";
		gun.sndFire = Sound("Fire", 0.1f); gun.sndReload = Sound("Reload", 1.0f); gun.sndEmpty = Sound("Empty", 0.2f);
		return root;
	}

	static void Make()
	{
		// FPS camera: the player
		Camera fps = Cam("Main Camera", null, false, 0, 0, 1, 0);
		fps.gameObject.tag = "MainCamera";
		fps.fieldOfView = 60;
		GameObject player = fps.gameObject;
		FpsManagerScript fm = Add<FpsManagerScript>(player);
		Add<EndScript>(player);
		Add<GlowEffect>(player).enabled = false;
		Add<BlurEffect>(player).enabled = false;
		Add<TwirlEffect>(player).enabled = false;
		foreach (string b in new[] { "Blood", "Blood_left", "Blood_right", "Blood_down", "Blood_up", "Blood_bat", "Blood_dog" })
			Add<BloodScript>(Shown(b, player, 0, 0, 1)).m_fWaitTime = 0.5f;

		// UI camera and the HUD
		Camera uiCam = Cam("UiCamera", null, true, 320, UI_X, 0, 0);
		uiCam.depth = 1;
		GameObject ui = uiCam.gameObject;
		UiScript uiScript = Add<UiScript>(ui);
		Button("pause", ui, -440, 280, 100);
		GameObject reload = Button("reload", ui, 400, -250, 100, 80, 60);
		Anim(reload, "UI_fps_reload", 0.5f);
		foreach (string c in new[] { "InfinityBulletIcon1", "InfinityBulletIcon2", "ReloadIcon", "BulletIcon", "BulletAPBIcon" }) Shown(c, reload);
		Text("txtAutomatic", reload, "ingame_automatic"); Text("txtReload", reload, "ingame_reload");
		Text("txtShell", reload); Text("txtShellSlash", reload).GetComponent<TextMesh>().text = "/"; Text("txtTotalShell", reload);
		GameObject bomb = Button("Bomb", ui, 400, -150, 100);
		Anim(bomb, "UI_fps_bomb", 1.0f);
		Text("text_Buy", bomb, "ingame_buy");
		Text("txtBomb", ui, null, 430, -150, 100);
		GameObject blit = Button("BlitTime", ui, 400, -50, 100);
		Text("text_Buy", blit, "ingame_buy");
		Text("txtBlitTime", ui, null, 430, -50, 100);
		Shown("guage", ui, -300, -280, 100).transform.localScale = new Vector3(100, 10, 1);
		Shown("Weaponguage", ui, -300, -300, 100).transform.localScale = new Vector3(100, 10, 1);
		Text("txtCurrentHp", ui, null, -380, -280, 100); Text("txtTotalHp", ui, null, -340, -280, 100);
		Text("txtNumWeaponLv", ui, null, -380, -300, 100);
		GameObject bossGauge = Shown("BossGuage", ui, 0, 260, 100);
		bossGauge.transform.localScale = new Vector3(200, 10, 1);
		Text("txtMission", ui, null, 0, 14, 89); Text("txtMissionReady", ui, "ingame_ready", 0, -19, 89);
		Anim(Text("txtFinal", ui, "ingame_final", 0, 100, 89), "UI_fps_final", 1.0f);
		Text("txtHeadShot", ui, null, 0, 60, 89);
		GameObject killInfo = Shown("KillInfo", ui, 300, 280, 100);
		Text("txtNumTotalKill", killInfo); Text("txtNumCurrentKill", killInfo, null, 0, -20);
		GameObject fireHelp = Shown("Fire", ui, 300, -200, 100);
		Text("Text_Fire", fireHelp, "ingame_fire");
		GameObject uiBack = Shown("UiBackGround", ui);
		uiScript.m_objSmallItem = Common.SmallItem();
		uiScript.m_matTextShared = Mat("Text");
		uiScript.m_arrBossGauge = new[] { bossGauge };
		uiScript.m_objKillInfo = killInfo;
		uiScript.m_objFire = fireHelp;
		uiScript.m_gObjNonReload = new[] { reload, reload.transform.Find("ReloadIcon").gameObject, reload.transform.Find("txtReload").gameObject,
			reload.transform.Find("txtShell").gameObject, reload.transform.Find("txtShellSlash").gameObject, reload.transform.Find("txtTotalShell").gameObject };
		uiScript.m_matBack = Mat("Back");

		UiObjectiveScript objective = Objective(ui);
		GameObject end = Shown("End", ui, 0, 900, 89);

		PauseScript pause = Pause(ui, uiCam);
		GameObject control = Sensitivity(ui, uiCam, fm);
		TutorialScript tutorial = Tutorial(ui, uiCam, player);

		// the player's fields
		fm.UiCamera = uiCam;
		fm.CrossHair = Host.Asset(() =>
		{
			GameObject c = Obj("CrossHair", null, 0, 0, 2);
			Add<CrossHairScript>(c).m_matShared = Mat("CrossHair");
			foreach (string n in new[] { "CrossHair_left", "CrossHair_right", "CrossHair_up", "CrossHair_down" }) Shown(n, c);
			return c;
		});
		fm.m_objEnd = end;
		fm.m_objPause = pause.gameObject;
		fm.m_objReload = reload;
		fm.sndDamage1 = Sound("Damage1"); fm.sndDamage2 = Sound("Damage2"); fm.sndDie = Sound("Die");
		fm.sndMissionStart = Sounds("MissionStart", 2); fm.sndMissionFailed = Sound("MissionFailed"); fm.sndBlitTime = Sound("BlitTime");
		fm.sndReload = Sound("Reload"); fm.sndButton_Ok = Sound("Ok"); fm.m_arrHellWaveStart = Sounds("HellStart", 2);
		fm.m_arrHellWaveTurn = Sounds("HellTurn", 2); fm.m_sndBomb = Sound("Bomb");
		fm.m_objTxtUpgrade = Host.Asset(() => Text("txtUpgrade", null, "ingame_upgrade"));
		fm.m_objTutorial = tutorial.gameObject;

		// the zombies' manager
		GameObject zm = Obj("ZombieManager", null);
		Add<AudioSource>(zm);
		ZombieManagerScript zms = Add<ZombieManagerScript>(zm);
		zms.m_objGameManager = player;
		zms.m_objObjective = objective;
		zms.m_objUiBackGround = uiBack;
		zms.m_sTutorial = tutorial;
		tutorial.m_objMgrZombie = zm;
		zms.m_objEffBomb = Host.Asset(() => Shown("EffBomb", null, 0, 1, 6));
		zms.arrRefItem = new[] { Host.Asset(() => Obj("ItemHp", null, 0, 1, 8)), Host.Asset(() => Obj("ItemShell", null, 0, 1, 8)) };
		zms.m_sndHeadShot = Sound("HeadShot"); zms.m_sndAlert = Sound("Alert"); zms.m_sndClear = Sound("Clear"); zms.m_sndBossClear = Sound("BossClear");

		GameObject back = Obj("BackSound", null);
		Add<AudioSource>(back);
		BackSoundScript bs = Add<BackSoundScript>(back);
		bs.m_sndBack = Sound("Back", 60); bs.m_sndHellWaveBack = Sound("HellBack", 60);
		GameObject alert = Obj("Alert", back);
		bs.m_sAlert = Add<AudioSource>(alert);
		bs.m_sAlert.clip = Sound("Alert", 1);
		bs.m_sAlert.playOnAwake = false;
	}

	public static UiObjectiveScript Objective(GameObject parent)
	{
		GameObject go = Obj("Objective", parent, 0, 300, 80);
		Add<AudioSource>(go);
		Text("txtObjective", go);
		Shown("IconObjective", go); Shown("IconGameCenter", go);
		UiObjectiveScript s = Add<UiObjectiveScript>(go);
		s.m_fMoveSpeed = 200; s.m_fUp = 60; s.m_sndClear = Sound("ObjectiveClear");
		return s;
	}

	static PauseScript Pause(GameObject ui, Camera uiCam)
	{
		GameObject go = Obj("Pause", ui, 0, 900, 0);
		Add<AudioSource>(go);
		Common.ObjectiveContents(go);
		GameObject hell = Obj("HellMode", go);
		Text("TextWorldKilled", hell); Text("TextKilled", hell);
		Text("Text_NumStage", go, null, 0, 200); Text("Text_Complete", go, "ingame_complete");
		Button("UI_pause_restart", go, -200, -200); Button("UI_pause_mission", go, 0, -200); Button("UI_pause_resume", go, 200, -200);
		Button("UI_pause_option", go, 300, 200);
		GameObject sound = Button("UI_pause_soundoff", go, -300, 200);
		GameObject medals = Common.Medals("Medals", go, 0, 150, 0);
		PauseScript p = Add<PauseScript>(go);
		p.m_cUiManager = uiCam;
		p.m_objMedalGroup = medals;
		p.m_arrSound = new[] { Shown("SoundOff", sound), Shown("SoundOn", sound) };
		p.m_objManager = GameObject.Find("Main Camera");
		p.m_objControlOption = Common.Option(ui, uiCam).gameObject;
		return p;
	}

	static GameObject Sensitivity(GameObject ui, Camera uiCam, FpsManagerScript fm)
	{
		GameObject go = Obj("ControlSensitivity", ui, 0, 900, 5);
		GameObject control = Obj("Control", go);
		GameObject bar = Button("UI_popup_scrollbar_Control", control, 50, 0, 0, 20, 30);
		bar.tag = "Scroll";
		Button("Done", control, 0, -150);
		GameObject option = Obj("Option", go);
		Button("Done", option, 0, -150);
		ControlSensitivityScript c = Add<ControlSensitivityScript>(go);
		c.m_cCamera = uiCam;
		c.m_sControl = fm;
		return go;
	}

	static TutorialScript Tutorial(GameObject ui, Camera uiCam, GameObject player)
	{
		GameObject go = Obj("Tutorial", ui, 0, 0, 70);
		Add<AudioSource>(go);
		foreach (string n in new[] { "Indicator_BulletTime", "Indicator_Move", "Indicator_Reload", "Indicator_Shoot", "Indicator_Cross", "Indicator_FingerRight" })
			Anim(Shown(n, go), "Indicator_FingerL", 1.0f, "Indicator_FingerL2", 1.0f, "Indicator_FingerR", 1.0f);
		GameObject text = Text("txtTutorial", go, null, 0, 150);
		TutorialScript t = Add<TutorialScript>(go);
		t.UiCamera = uiCam;
		t.m_objMgrControl = player;
		t.m_txtTurorial = text.GetComponent<ExText>();
		t.m_sndTutorialStart = Sounds("TutorialStart", 4); t.m_sndTutorialMove = Sound("TutorialMove", 1);
		t.m_sndTutorialShot = Sound("TutorialShot", 1); t.m_sndTutorialReload = Sound("TutorialReload", 1);
		t.m_sndTutorialBlitTime = Sound("TutorialBlitTime", 1); t.m_sndTutorialFight = Sounds("TutorialFight", 3);
		t.m_sndTutorialReaction = Sounds("TutorialReaction", 2);
		return t;
	}
}
