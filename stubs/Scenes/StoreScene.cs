// Scene stand-in for "store" (the code loads it as "store" and as "Store"): the ten item slots the manager
// slides, the arrows, buy, equip, revenge and quit, the top bar with the small icons, and the popups. The
// camera shows 480 x 320 units, one slot. Blank.
using UnityEngine;
using static Build;

public static class StoreScene
{
	public static void Install()
	{
		Host.Scene("store", Make);
	}

	static void Make()
	{
		GameObject camera = MainCamera(160, 240, -160);
		Add<StoreCameraScript>(camera);

		GameObject ui = Obj("Ui", camera, 0, 0, 50);
		GameObject bar = Obj("Bar_Upper", ui, 0, 145);
		Text("Text_NumGp", bar, null, -150, 0);
		Button("Arrow_Left", ui, -215, 0, 0, 40, 60); Button("Arrow_Right", ui, 215, 0, 0, 40, 60);
		Button("Quit", ui, -200, -140, 0, 60, 30); Button("Revenge", ui, 200, -140, 0, 60, 30);
		GameObject scroll = Obj("BarScroll", ui, 0, -150);
		for (int i = 0; i < 10; i++) { Text("Text_NumMp" + i, scroll, null, -90 + 20 * i); Shown("UI_bar_scroll" + i, scroll, -90 + 20 * i, -5); }
		Add<StoreBarScrollScript>(scroll);

		GameObject popups = Obj("Popups", camera, 0, 0, 0);
		popups.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		GameObject objective = GameScene.Objective(popups).gameObject;
		GameObject popObjective = ResultScene.Objective(popups);
		GameObject levelUp = ResultScene.LevelUp(popups);
		GameObject medal = Common.MedalPopup(popups).gameObject;

		GameObject slots = Obj("ItemSlots", null, 240, -168, -1);
		StoreManagerScript s = Add<StoreManagerScript>(slots);
		s.m_sndSelect = Sound("Select");
		s.m_objSlot = Host.Asset(Slot);
		s.m_objSmallItem = Common.SmallItem();
		s.m_objBarScroll = scroll;
		s.m_objObjective = objective; s.m_objPopUpObjective = popObjective; s.m_objPopUpGunUpgrade = levelUp; s.m_objPopUpMedal = medal;
	}

	// an item slot: its icons, name, price, five lines of text, the sold-out mark, buy and equip
	static GameObject Slot()
	{
		GameObject go = Obj("ItemSlot", null);
		Shown("StoreItem", go, -120, 30); Shown("StoreItemSmall", go, -100, 50); Shown("Gp", go, 60, -40);
		Text("Text_ItemName", go, null, 0, 100); Text("Text_ItemPrice", go, null, 60, -60);
		Text("Text_SoldOut", go, "store_soldout", 60, -60); Text("Text_Amount", go, null, 0, -20);
		Text("Text_Equip", go, "store_equipped", 0, 70); Text("Text_EquipShadow", go, "store_equipped", 0, 70);
		for (int j = 1; j <= 5; j++) { Text("Text_Item" + j, go, null, 60, 70 - 20 * j); Text("Text_Item" + j + "Shadow", go, null, 60, 70 - 20 * j); }
		Button("Store_Buy", go, 60, -90, 0, 80, 30);
		GameObject equip = Button("Store_Equip", go, -60, -90, 0, 80, 30);
		Text("Text_Equip", equip, "store_equip"); Text("Text_EquipShadow", equip, "store_equip");
		return go;
	}
}
