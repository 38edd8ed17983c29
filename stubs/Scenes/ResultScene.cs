// Scene stand-in for "Result" (SCENE_RESULT) and "ResultHell": the result panel, its buttons and the popups
// the manager opens in turn. Blank.
using UnityEngine;
using static Build;

/// <summary>
/// Builds the two result scenes in code. Make lays out the panel, its texts and buttons, then makes
/// the popups before adding ResultManagerScript to the panel and handing it those popups, its
/// sounds and the feed bonus and small item objects through its fields. Hell makes one
/// HellWaveRewardScript popup with six bonus columns. Objective and LevelUp are public and are
/// reused by the store scene.
/// </summary>
public static class ResultScene
{
	public static void Install()
	{
		Host.Scene("Result", Make);
		Host.Scene("ResultHell", Hell);
	}

	static void Make()
	{
		GameObject camera = MainCamera(320, 0, 0);
		GameObject panel = Obj("Result", camera, 0, 0, 50);
		Add<AudioSource>(panel);
		// the panel's clip starts the GP total's count as it ends
		Event(Anim(panel, "UI_result", 1.0f, "UI_result_default", 0.1f), "UI_result", 1.0f, "StartGaugeAnimation");
		GameObject left = Obj("Result_Back1", panel, -240, 0);
		foreach (string n in new[] { "Text_NumKills", "Text_NumCombo", "Text_NumDamageTaken", "Text_Lv" })
			Text(n, left, null, 0, 150 - 40 * left.transform.childCount);
		Shown("UI_result_exp", left, 0, -50).transform.localScale = new Vector3(150, 5, 1);
		Shown("UI_icon", left, -100, -50);
		Add<ParticleEmitter>(Obj("GradeParticle", left));
		GameObject right = Obj("Result_Back2", panel, 240, 0);
		Shown("UI_result_grade", right, 0, 150);
		Shown("Result_New", right, 60, 170);
		foreach (string n in new[] { "Text_NumGp", "Text_GpPlus", "Text_NumGpPlus" })
			Text(n, right, null, 0, 80 - 40 * (right.transform.childCount - 2));
		Obj("GpPlusPosition", right, -100, 0);
		Common.SocialButton("Facebook", right, -100, -100);
		Common.SocialButton("Twitter", right, 100, -100);
		Obj("Result_Bar_Upper", panel, 0, 280); 
		GameObject lower = Obj("Result_Bar_Lower", panel, 0, -280);
		string[] buttons = { "Restart", "Quit", "Store", "Next" };
		for (int i = 0; i < buttons.Length; i++) Button(buttons[i], lower, -300 + 200 * i, 0, 0, 120, 40);

		// the popups first: their own Start closes them, before the manager's opens the first one
		GameObject objective = GameScene.Objective(camera).gameObject;
		GameObject popObjective = Objective(camera);
		GameObject medal = Common.MedalPopup(camera).gameObject;
		GameObject grade = Grade(camera);
		GameObject supply = Common.SupplyPopup(camera).gameObject;
		GameObject levelUp = LevelUp(camera);
		GameObject setComplete = SetComplete(camera);
		GameObject rate = Common.Popup<RatePopUpScript>("PopUpRate", camera, null, false).gameObject;
		Button("Rate", rate, -100, -150); Button("Cancel", rate, 100, -150);

		ResultManagerScript r = Add<ResultManagerScript>(panel);
		r.m_arrGrade = Sounds("Grade", 5); r.m_sndSelect = Sound("Select"); r.m_sndResult = Sound("Result"); r.m_sndSns = Sound("Sns");
		r.m_objFeedBonus = Common.FeedBonus();
		r.m_objSmallItem = Common.SmallItem();
		r.m_objObjective = objective; r.m_objPopUpObjective = popObjective; r.m_objPopUpMedal = medal; r.m_objPopUpGrade = grade;
		r.m_objPopUpSupply = supply; r.m_objPopUpGunUpgrade = levelUp; r.m_objPopUpSetComplete = setComplete; r.m_objPopUpRate = rate;
	}

	public static GameObject Objective(GameObject parent)
	{
		PopUpObjectiveScript p = Common.Popup<PopUpObjectiveScript>("PopUpObjective", parent, "UI_popup_ok", false);
		Common.ObjectiveContents(p.gameObject);
		return p.gameObject;
	}

	static GameObject Grade(GameObject parent)
	{
		GradePopUpScript p = Common.Popup<GradePopUpScript>("PopUpGrade", parent, "UI_popup_ok", true);
		Text("Text_Lv", p.gameObject, null, 0, 100); Text("Text_LvBenefit", p.gameObject, null, 0, 60);
		Shown("UI_icon", p.gameObject, -150, 100);
		return p.gameObject;
	}

	public static GameObject LevelUp(GameObject parent)
	{
		ResultLevelUpScript p = Common.Popup<ResultLevelUpScript>("PopUpLevelUp", parent, "UI_popup_ok", true);
		p.m_vecView = new Vector3(0, 0, 10);
		foreach (string n in new[] { "Text_WeaponName", "Text_NumWeaponLv", "Text_NumDamage", "Text_NumRate", "Text_NumCartridge", "Text_NumDuration" })
			Text(n, p.gameObject, null, 100, 150 - 30 * p.transform.childCount);
		Obj("WeaponImage", p.gameObject, -150, 100);
		return p.gameObject;
	}

	static GameObject SetComplete(GameObject parent)
	{
		SetCompleteScript p = Common.Popup<SetCompleteScript>("PopUpSetComplete", parent, "Ok", true);
		Text("Text_Benefit", p.gameObject, null, 0, 100); Text("Text_Supplies", p.gameObject, null, 0, 60);
		for (int i = 1; i <= 3; i++) Shown("UI_Item" + i, p.gameObject, -100 + 100 * (i - 1), 0);
		return p.gameObject;
	}

	static void Hell()
	{
		GameObject camera = MainCamera(320, 0, 0);
		HellWaveRewardScript h = Common.Popup<HellWaveRewardScript>("HellWaveReward", camera, "UI_popup_ok", true);
		Text("Text_NumGpPlus", h.gameObject, null, 0, 100);
		GameObject benefit = Obj("Benefit", h.gameObject, 0, 150);
		Text("Text_Killed", benefit); Text("Text_NumGp", benefit, null, 0, -20);
		GameObject list = Obj("Text_BonusList", h.gameObject, 0, 0);
		GameObject back = Obj("BonusBack", list);
		for (int i = 1; i <= 6; i++)
		{
			Shown("BonusBack" + i, back, -250 + 100 * i, 0);
			Add<Sprite>(Shown("Gp" + i, list, -250 + 100 * i, 0));
			Text("Text_Gp" + i, list, null, -250 + 100 * i, -20); Text("Text_Kill" + i, list, null, -250 + 100 * i, -40);
		}
	}
}
