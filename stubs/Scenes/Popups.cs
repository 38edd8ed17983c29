// Scene stand-in: the buy popups Common/Popup/StorePopup_Gp, _BulletTime and _Grenade, and the medals
// Common/Medal/Medal<set>_<group> (blank).
using UnityEngine;
using static Build;

public static class Popups
{
	public static void Install()
	{
		Host.Prefab("Common/Popup/StorePopup_Gp", () => Store<PopUpGpScript>("StorePopup_Gp", false, 4));
		Host.Prefab("Common/Popup/StorePopup_BulletTime", () => Store<PopUpBlitTimeScript>("StorePopup_BulletTime", true, 3));
		Host.Prefab("Common/Popup/StorePopup_Grenade", () => Store<PopUpGrenadeScript>("StorePopup_Grenade", true, 4));
		for (int set = 1; set <= 5; set++)
			for (int group = 1; group <= 4; group++)
			{
				string name = "Medal" + set + "_" + group;
				Host.Prefab("Common/Medal/" + name, () => Shown(name, null));
			}
	}

	// Store_Buy1..count buttons with their price texts; the item popups also have a GP offer in Store_Buy1, Charge and SmallItem
	static GameObject Store<T>(string name, bool item, int count) where T : MonoBehaviour
	{
		// where the store (which does not place it) shows it: the middle of its view, at half size
		GameObject go = Obj(name, null, 240, -160, -50);
		go.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		Add<AudioSource>(go);
		Text("Text_NumGp", go, null, 0, 200);
		for (int i = 1; i <= count; i++)
		{
			GameObject b = Button("Store_Buy" + i, go, -300 + 150 * i, 0, 0, 120, 120);
			Text("Text_ItemPrice", b, null, 0, -40);
			if (item && i == 1)
			{
				Text("Text_Amount", b); Text("Text_GpPrice", b, null, 0, -20);
				GameObject buy = Shown("Store_Buy", b, 0, -50);
				Add<Sprite>(buy);
				Text("Text_Buy", buy, "store_buy"); Text("Text_BuyShadow", buy, "store_buy");
			}
		}
		Button("Cancel", go, 250, 200);
		if (item)
		{
			Button("Charge", go, 250, 150);
			GameObject small = Shown("SmallItem", go, -250, 200);
			Text("Text_ItemText", small);
		}
		T script = Add<T>(go);
		System.Reflection.FieldInfo f = typeof(T).GetField("m_sndSelect");
		if (f != null) f.SetValue(script, Sound("Select"));
		return go;
	}
}
