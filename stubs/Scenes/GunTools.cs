// Scene stand-in: the gun popup's tools, the wiki (WeaponInfoScript), the paint colours (DecalControlScript)
// and the shooting range (SimControlScript), blank.
using UnityEngine;
using static Build;

/// <summary>
/// Builds the gun popup's wiki scroller, three paint slots with fixed colours, and the
/// shooting-range controls. Sim looks up the view's "Option" child, so that child must exist before
/// Sim runs.
/// </summary>
public static class GunTools
{
	public static GameObject WeaponInfo(GameObject view)
	{
		GameObject go = Obj("WeaponInfo", view, 0, 2000, 50);
		Add<AudioSource>(go);
		GameObject control = Obj("Control", go);
		// the name leaving the view above starts the scroll again from below, the contents' end does the same
		Add<WeaponNameScript>(Text("Text_WeaponName", control, null, 0, 200)).m_objScroll = go;
		Text("Text_Title", control, null, -200, 100);
		Add<WeaponContentsScript>(Text("Text_Contents", control, null, 100, -300)).m_objScroll = go;
		Button("UI_popup_WeaponInfo_quit", go, 400, 280);
		WeaponInfoScript w = Add<WeaponInfoScript>(go);
		w.m_fSpeed = 40; w.m_fDelayTime = 2;
		return go;
	}

	public static GameObject Decal(GameObject popup)
	{
		GameObject go = Obj("DecalControl", popup);
		GameObject slots = Obj("ColorSlot", go, 0, -150);
		for (int i = 1; i <= 3; i++)
		{
			GameObject slot = Button("ColorSlot_" + i, slots, -200 + 150 * i, 0, 0, 100, 60);
			Text("Text_Equipped", slot, null, 0, -40);
		}
		Button("UI_popup_Decal_quit", go, 400, 200);
		DecalControlScript d = Add<DecalControlScript>(go);
		d.m_objControlWeaponPopUp = popup;
		d.m_arrColor = new[] { new Color(0.5f, 0.5f, 0.5f, 1), new Color(0.8f, 0.2f, 0.2f, 1), new Color(0.2f, 0.4f, 0.8f, 1) };
		return go;
	}

	public static GameObject Sim(GameObject popup, GameObject view, Camera cam)
	{
		GameObject go = Obj("SimControl", popup, 0, 0, -10);
		Add<AudioSource>(go);
		foreach (string b in new[] { "UI_sim_back", "UI_sim_reload", "UI_sim_option" })
			Button(b, go, -400 + 100 * go.transform.childCount, 250);
		GameObject modes = Button("UI_sim_shot1", go, 300, 250);
		Shown("UI_sim_shot3", go, 300, 250); Shown("UI_sim_shotc", go, 300, 250);
		SimControlScript s = Add<SimControlScript>(go);
		s.m_objFire = Shown("SimFire", go, 0, 0, 1);
		Anim(s.m_objFire, "Fire_02", 0.05f);
		s.m_objControlWeaponPopUp = popup;
		s.m_objControlOption = view.transform.Find("Option").gameObject;
		s.m_arrDecreaseShell = Sounds("Shell", 2);
		return go;
	}
}
