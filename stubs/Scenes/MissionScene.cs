// Scene stand-in for "mission" (the code loads it as "Mission" and as "mission"): the chosen gun, its level,
// the set's thirty stage slots on three pages and the hell wave page, the bar and its popups. The camera shows
// 480 x 320 units. Also "PopUpTotorial", the tutorial's supply popup. Blank.
using UnityEngine;
using static Build;

public static class MissionScene
{
	public static void Install()
	{
		Host.Scene("mission", Make);
		Host.Scene("PopUpTotorial", Tutorial);
	}

	static void Make()
	{
		GameObject camera = MainCamera(160, 240, -160);

		Shown("UI_mission_back", null, 960, -160, 20);
		GameObject hell = Button("UI_mission_hell", null, 1710, -192, -50, 160, 80);
		Button("HellRank", hell, 0, -50, -1, 80, 30);
		Text("Text_NumHell", hell, null, 0, 20); Text("Text_Rank", hell, null, 0, -50);

		// on the camera: the gun, its level, the set, the buttons
		GameObject panel = Obj("Panel", camera, 0, 0, 50);
		Text("Text_WeaponName", panel, null, -150, 130); Text("Text_NumWeaponLv", panel, null, -150, 110);
		Text("Text_Set", panel, null, 150, 130); Text("Text_Connect", panel, null, 0, 100);
		Obj("GunPosition", panel, -200, 110);
		Shown("UI_mission_weaponguage", panel, -150, 100).transform.localScale = new Vector3(60, 3, 1);
		Button("Tutorial", panel, 180, -130, 0, 60, 30);
		Button("UI_mission_quit", panel, -200, -130, 0, 60, 30);

		GameObject bar = Common.Bar(camera, camera).gameObject;
		bar.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		bar.transform.localPosition = new Vector3(0, 145, 50);
		GameObject scroll = Obj("BarScroll", camera, 0, -145, 50);
		BarScrollScript bs = Add<BarScrollScript>(scroll);
		bs.m_arrTextScroll = new GameObject[4]; bs.m_arrOnBarScroll = new GameObject[4];
		for (int i = 0; i < 4; i++) { bs.m_arrTextScroll[i] = Text("Text_Scroll" + i, scroll, null, -60 + 40 * i); bs.m_arrOnBarScroll[i] = Shown("Bar_Scroll" + i, scroll, -60 + 40 * i, -5); }

		GameObject popups = Obj("Popups", camera, 0, 0, 0);
		popups.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		PopUpScript message = Common.Message(popups);
		PopUpMedalScript medal = Common.MedalPopup(popups);

		MissionManagerScript m = Add<MissionManagerScript>(camera);
		m.m_sndSelect = Sound("Select");
		m.m_objBar = bar; m.m_objBarScroll = scroll;
		m.m_objPopUpMessage = message.gameObject; m.m_objPopUpMedal = medal.gameObject;
		m.m_objMissionPlay = Host.Asset(() => Slot("MissionPlay", false));
		m.m_objMissionCleared = Host.Asset(() => Slot("MissionCleared", true));
		m.m_objLock = Host.Asset(() => Shown("Lock", null));
		m.m_objSmallItem = Common.SmallItem();
		// the bar's stats and objectives, laid out as in Select and shown at half size
		GameObject barPopups = Obj("BarPopups", camera);
		Common.BarPopups(barPopups, bar.GetComponent<SelectMenuScript>());
		barPopups.transform.localScale = new Vector3(0.5f, 0.5f, 1);
	}

	// a stage slot (tag MissionSlot): its number, and for a cleared one its grade
	static GameObject Slot(string name, bool cleared)
	{
		GameObject go = Button(name, null, 0, 0, 0, 80, 60);
		go.tag = "MissionSlot";
		Text("Text_NumArea", go);
		if (cleared)
		{
			Shown("UI_mission_grade", go, 20, 20);
			Add<ParticleEmitter>(Obj("GradeParticle", go));
		}
		Add<MissionScript>(go);
		return go;
	}

	static void Tutorial()
	{
		GameObject camera = MainCamera(320, 0, 0);
		SupplyPopUpScript supply = Common.SupplyPopup(camera);
		GameObject guide = Obj("Guide", camera, 0, 0, 50);
		Add<AudioSource>(guide);
		Anim(guide, "Guide1", 1.0f, "Guide2", 1.0f);
		PopUpGuideScript g = Add<PopUpGuideScript>(guide);
		Button("Ok", guide, 300, -250);
		g.m_sndSelect = Sound("Select"); g.m_arrAni = new[] { "Guide1", "Guide2" };
		PopUpTutorialScript t = Add<PopUpTutorialScript>(Obj("PopUpTutorial", null));
		t.m_objPopUpSupply = supply.gameObject;
	}
}
