// Scene stand-in: objects several scenes share (bottom bar, message, medal and objective popups, options,
// social buttons, the feed bonus) and the Sim_Guns/<gun> prefabs. Blank: names, colliders, fields.
using UnityEngine;
using static Build;

public static class Common
{
	public static void Install()
	{
		foreach (string gun in GameScene.Guns)
		{
			string name = gun;
			Host.Prefab("Sim_Guns/" + name, () => SimGun(name));
			Host.Prefab("Sim_FireShell/" + name + "FireShell", () =>
			{
				GameObject shell = Shown(name + "FireShell", null);
				Add<SimFireShellScript>(shell);
				return shell;
			});
			Host.Prefab("Sim_FireShell/" + name + "FireShellBelt", () => Shown(name + "FireShellBelt", null));
		}
	}

	/// <summary>Sim_Guns/<gun>: the root (SelectSmallGunScript) with the gun "Gun" (SimGunScript) and its "Fire".</summary>
	public static GameObject SimGun(string name)
	{
		GameObject root = Obj(name, null);
		Add<SelectSmallGunScript>(root);
		Gun(root, name);
		GameObject fire = Shown("Fire", root, 0, 0, -1);
		Anim(fire, "Fire_02", 0.05f);
		return root;
	}

	/// <summary>A gun model child "Gun" that paints, shows decals and fires in the range: the machine gun drops a
	/// belt, the shotgun and the rifle work a bolt.</summary>
	public static SimGunScript Gun(GameObject parent, string name)
	{
		GameObject gun = Shown("Gun", parent);
		Add<AudioSource>(gun);
		Animation a = Anim(gun, "Reload", 1.0f, "Fire", 0.1f);
		Event(a, "Reload", 1.0f, "CompleteReload");
		Shown("Gunfire", gun); Shown("shadow", gun);
		for (int i = 1; i <= 5; i++) Shown("Decal" + i, gun);
		GameObject trigger = Shown("Trigger", gun);
		SimGunScript s;
		if (name == "M249" || name == "M60") s = Add<SimGunMachineScript>(gun);
		else if (name == "SPAS-12" || name == "M1014" || name == "Barrett" || name == "M24")
		{
			SimGunPistolScript p = Add<SimGunPistolScript>(gun);
			p.m_objBolt = Shown("Bolt", gun); p.m_vecMoveBolt = new Vector3(-10, 0, 0); p.m_fSpeedBolt = 100;
			s = p;
		}
		else s = Add<SimGunScript>(gun);
		s.objShell = Host.Asset(() => Shown("Shell", null));
		s.m_effSmoke = Host.Asset(() => Shown("Smoke", null));
		s.fire = Sound("SimFire", 0.1f); s.reload = Sound("SimReload", 1); s.m_sndTrigger = Sound("Trigger", 0.1f);
		s.strReLoadAni = "Reload";
		s.TIME_FIRE = 0.01f; s.vecBound = new Vector3(0, 0.1f, -0.2f); s.fRotate = -20; s.fSpeed = 8;
		s.m_matGun = Mat("Gun"); s.m_matGun.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 1));
		s.m_matShell = Mat("Shell"); s.m_matSmoke = Mat("Smoke"); s.m_matGunShell = Mat("GunShell");
		s.m_objTrigger = trigger; s.m_fTriggerMove = 2; s.m_fTimeTrigger = 0.05f;
		s.m_iMaxShell = 10; s.m_fShellWidth = 12;
		return s;
	}

	/// <summary>A popup's objectives: the set's medal and its benefit, four objective lines with their checks.</summary>
	public static void ObjectiveContents(GameObject popup)
	{
		GameObject contents = Obj("Contents", popup);
		Obj("MedalPosition", contents, -200, 100);
		Text("Text_MedalBenefit", contents, null, 0, 150);
		for (int i = 1; i <= 4; i++)
		{
			Text("Text_Objective" + i, contents, null, 0, 60 - 40 * i);
			Add<Sprite>(Shown("ObjectiveCheck" + i, contents, -200, 60 - 40 * i));
		}
	}

	/// <summary>The small item icon with its text that the scripts copy (Instantiate).</summary>
	public static GameObject SmallItem()
	{
		return Host.Asset(() => { GameObject s = Shown("SmallItem", null); Text("Text_ItemText", s); return s; });
	}

	public static GameObject Medals(string name, GameObject parent, float x, float y, float z)
	{
		GameObject medals = Obj(name, parent, x, y, z);
		for (int s = 1; s <= 5; s++) for (int g = 1; g <= 4; g++) Shown("Medal" + s + "_" + g, medals, s * 30 - 90, g * 10);
		return medals;
	}

	/// <summary>The menu bar along the view's top edge (it slides up out of view on SetMove(true)): GP, level,
	/// kills, the set, medals, hints and its three buttons.</summary>
	public static SelectMenuScript Bar(GameObject parent, GameObject manager)
	{
		GameObject bar = Obj("Bar", parent, 0, 290, 50);
		Add<AudioSource>(bar);
		Text("Text_NumMp", bar, null, -400, 0); Text("Text_Lv", bar, null, -300, 0).tag = "Local"; Text("Text_Lv2", bar, null, -300, -15).tag = "Local";
		Text("Text_NumKill", bar, null, -200, 0); Text("Text_Set", bar, null, 0, 20);
		Shown("UI_icon", bar, -340, 0); Shown("UI_bar_exp", bar, -300, -25).transform.localScale = new Vector3(100, 5, 1);
		Button("UI_bar_stat", bar, 150, 0, 0, 80, 40); Shown("Touch1", bar, 150, 30);
		Button("UI_bar_set", bar, 250, 0, 0, 80, 40); Shown("Touch2", bar, 250, 30);
		Button("UI_bar_store", bar, 350, 0, 0, 80, 40); Shown("Touch3", bar, 350, 30);
		SelectMenuScript m = Add<SelectMenuScript>(bar);
		Add<UiBarUpDownScript>(bar);
		m.m_objManager = manager;
		m.m_objMedal = Medals("Medal", bar, 0, -10, 0);
		m.m_sndSelect = Sound("Select");
		return m;
	}

	/// <summary>The bar's stats and objectives popups, placed from the view's top-left corner.</summary>
	public static void BarPopups(GameObject parent, SelectMenuScript bar)
	{
		GameObject corner = Obj("TopLeft", parent, -480, 320, 0);
		bar.m_objMyInfo = MyInformation(corner, bar.gameObject);
		bar.m_objObjective = Objectives(corner, bar.gameObject);
	}

	static GameObject MyInformation(GameObject parent, GameObject bar)
	{
		GameObject go = Obj("MyInformation", parent, 0, 500, 10);
		Add<AudioSource>(go);
		foreach (string n in new[] { "Text_Lv", "Text_LvBenefit", "Text_NumTotalKill", "Text_NumHellWaveBest", "Text_NumHeadShot", "Text_NumHeadShotCombo",
			"Text_NumGunCollection", "Text_NumMissionPlayCount", "Text_NumTotalEarn", "Text_NumBossKill", "Text_RankTotalKill", "Text_RankHellWaveBest" })
			Text(n, go, null, 0, 250 - 40 * go.transform.childCount);
		Shown("UI_bar_exp", go, -100, 220).transform.localScale = new Vector3(100, 5, 1);
		Shown("UI_icon", go, -200, 220);
		Button("UI_popup_Info_quit", go, 380, 250); Button("UI_popup_LeaderBoard", go, 300, -250);
		SelectMyInformationScript s = Add<SelectMyInformationScript>(go);
		s.m_objBar = bar; s.m_sndSelect = Sound("Select");
		return go;
	}

	static GameObject Objectives(GameObject parent, GameObject bar)
	{
		GameObject go = Obj("Objectives", parent, 0, 500, 10);
		Add<AudioSource>(go);
		Text("Text_Set", go, null, 0, 250); Text("Text_Complete", go, "ingame_complete", 0, 0);
		ObjectiveContents(go);
		Button("UI_popup_Objective_quit", go, 380, 250); Button("UI_popup_gamecenter", go, 300, -250);
		SelectObjectiveScript s = Add<SelectObjectiveScript>(go);
		s.m_objBar = bar; s.m_sndSelect = Sound("Select");
		s.m_objMedalGroup = Medals("Medals", go, 0, -200, 0);
		return go;
	}

	/// <summary>The message popup: Ok, or buy and Cancel when GP is short.</summary>
	public static PopUpScript Message(GameObject parent)
	{
		GameObject go = Obj("PopUpMessage", parent, 0.5f, 550, 10);
		Text("Text_Message", go, null, 0, 50); Text("Text_Message1", go, null, 0, 20);
		Button("Ok", go, 0, -60); Button("buy", go, -80, -60); Button("Cancel", go, 80, -60);
		return Add<PopUpScript>(go);
	}

	/// <summary>A social button (Facebook or Twitter) in a holder of the same name.</summary>
	public static GameObject Social(string name, GameObject parent, float x, float y)
	{
		GameObject holder = Obj(name, parent, x, y);
		SocialButton(name, holder, 0, 0);
		return holder;
	}

	/// <summary>The button itself: its clips, the bonus icon and the balloon that names the bonus.</summary>
	public static GameObject SocialButton(string name, GameObject parent, float x, float y)
	{
		GameObject button = Button(name, parent, x, y);
		Anim(button, name, 0.5f, name + "_Bonus", 0.5f, name + "_Bonus2", 0.5f);
		Shown("BonusIcon", button, 20, 20);
		GameObject balloon = Shown("balloon", button, 0, 40);
		Text("Text_Bonus", balloon);
		return button;
	}

	/// <summary>A popup with its clip, sounds (by the fields the script has), Ok or UI_popup_ok, and social buttons.</summary>
	public static T Popup<T>(string name, GameObject parent, string ok, bool social) where T : MonoBehaviour
	{
		GameObject go = Obj(name, parent, 0, 500, 10);
		Add<AudioSource>(go);
		Anim(go, name, 0.5f);
		// popups that follow one another keep their Ok apart, so that one touch closes one popup
		if (ok != null) Button(ok, go, (name.Length % 5) * 30 - 60, -150);
		if (social) { Social("Facebook", go, -150, -150); Social("Twitter", go, 150, -150); }
		T p = Add<T>(go);
		foreach (System.Reflection.FieldInfo f in typeof(T).GetFields())
		{
			if (f.FieldType == typeof(AudioClip)) f.SetValue(p, Sound(f.Name));
			if (f.Name == "m_objFeedBonus") f.SetValue(p, FeedBonus());
		}
		return p;
	}

	/// <summary>The flying "bonus!" that a social post's reward shows.</summary>
	public static GameObject FeedBonus()
	{
		return Host.Asset(() =>
		{
			GameObject go = Obj("FeedBonus", null, 0, 0, 5);
			Anim(go, "FeedBonus", 2.0f);
			GameObject a = Obj("Animation", go);
			Text("Text_Message", a); Shown("UI_Item", a);
			return go;
		});
	}

	/// <summary>The medal popup: the set's medal, its benefit, Ok and the social buttons.</summary>
	public static PopUpMedalScript MedalPopup(GameObject parent)
	{
		GameObject go = Obj("PopUpMedal", parent, 0, 0, 10);
		Add<AudioSource>(go);
		Anim(go, "PopUpMedal", 0.5f);
		Obj("MedalPosition", go, 0, 60);
		Text("Text_MedalBenefit", go, null, 0, 0);
		Button("Ok", go, -60, -100);
		Social("Facebook", go, -150, -100); Social("Twitter", go, 150, -100);
		PopUpMedalScript p = Add<PopUpMedalScript>(go);
		p.m_sndLevelUp = Sound("LevelUp"); p.m_sndSelect = Sound("Select"); p.m_sndSns = Sound("Sns");
		p.m_objFeedBonus = FeedBonus();
		return p;
	}

	/// <summary>The supply popup: the items granted, their texts, Ok and the social buttons.</summary>
	public static SupplyPopUpScript SupplyPopup(GameObject parent)
	{
		GameObject go = Obj("PopUpSupply", parent, 0, 500, 10);
		Add<AudioSource>(go);
		Anim(go, "PopUpSupply", 0.5f);
		Text("Text_Subtitle", go, null, 0, 100); Text("Text_Benefit", go, null, 0, 60);
		for (int i = 1; i <= 3; i++) Shown("UI_Item" + i, go, -100 + 100 * (i - 1), 0);
		Button("Ok", go, 60, -100);
		Social("Facebook", go, -150, -100); Social("Twitter", go, 150, -100);
		SupplyPopUpScript p = Add<SupplyPopUpScript>(go);
		p.m_sndSupplyUp = Sound("SupplyUp"); p.m_sndSelect = Sound("Select"); p.m_sndSns = Sound("Sns");
		p.m_objFeedBonus = FeedBonus();
		return p;
	}

	/// <summary>The options: three tabs (general, shooting range, in game) with their switches and sliders.</summary>
	public static OptionScript Option(GameObject parent, Camera cam)
	{
		GameObject go = Obj("Option", parent, 0, 500, 80);
		OptionScript o = Add<OptionScript>(go);
		o.m_cCamera = cam;
		GameObject general = Obj("General", go), sim = Obj("Sim", go), ingame = Obj("Ingame", go);
		for (int t = 1; t <= 3; t++)
		{
			Button("UI_popup_tab" + t + "1", go, -300 + 150 * t, 250, 0, 120, 40);
			Button("UI_popup_tab" + t + "2", go, -300 + 150 * t, 250, -1, 120, 40);
		}
		Button("UI_popup_quit", go, 380, 250);
		o.m_arrSound = Switch(general, "Sound", 100);
		Text("UI_popup_Language", general, "option_language", 0, 0).AddComponent<BoxCollider>().size = new Vector3(120, 40, 1);
		Slider("UI_popup_scrollbar_Horizontal", sim, 100);
		Slider("UI_popup_scrollbar_Rotation", sim, 50);
		o.m_arrSimVibration = Switch(sim, "Vibration", 0);
		o.m_arrSimShake = Switch(sim, "Shoot", -50);
		Slider("UI_popup_scrollbar_Control", ingame, 100);
		o.m_arrGameVibration = Switch(ingame, "GameVibration", 50);
		o.m_arrGameHandle = Switch(ingame, "Handler", 0, "Left2", "Right2");
		return o;
	}

	// [off text, on text, off icon, on icon]: the texts are the buttons
	static GameObject[] Switch(GameObject tab, string name, float y, string off = "Off2", string on = "On2")
	{
		GameObject a = Text("UI_popup_" + name + off, tab, "option_" + off.ToLowerInvariant(), 100, y);
		a.AddComponent<BoxCollider>().size = new Vector3(60, 40, 1);
		GameObject b = Text("UI_popup_" + name + on, tab, "option_" + on.ToLowerInvariant(), 200, y);
		b.AddComponent<BoxCollider>().size = new Vector3(60, 40, 1);
		return new[] { a, b, Shown(name + "OffIcon", tab, 100, y), Shown(name + "OnIcon", tab, 200, y) };
	}

	// a slider knob (tag Scroll) on a bar from 100 to 296 in the tab's units
	static void Slider(string name, GameObject tab, float y)
	{
		Shown(name + "_bar", tab, 198, y).transform.localScale = new Vector3(196, 4, 1);
		Button(name, tab, 150, y, -1, 20, 30).tag = "Scroll";
	}
}
