/*
 * Runs the grenade store popup. On start it fills in item prices, the GP balance and the grenade
 * count. Each frame it then checks for a released touch and acts on the collider it hits. Buying
 * with GP changes GameManager's Gp and Grenade directly, while the three paid buttons pass a
 * product ID to GameSetting and wait for the in-app purchase event to refresh the counts. Charge
 * opens a GP store popup as a child and disables this script until SetPopUp restores it. SetCamera
 * must run before the first touch, because Update casts its ray through m_cCamera.
 */
using UnityEngine;

public class PopUpGrenadeScript : MonoBehaviour {
	/// <summary>
	/// Price in GP for one bundle; a purchase needs Gp strictly above it, so a balance of exactly
	/// 5000 does not qualify.
	/// </summary>
	private const int GP_GREMADE = 5000;
	/// <summary>
	/// Grenades added for each GP purchase.
	/// </summary>
	private const int GRENADE_COUNT = 5;
	
	// 누르는 오브젝트 처리를위해
	private GameObject m_objControl;
	/// <summary>
	/// Set by SetCamera; these private setters can be reached by name through SendMessage.
	/// </summary>
	private Camera m_cCamera;

	private GameObject m_objSmallIcon;
	
	public AudioClip m_sndSelect;

	private void Start()
	{
		m_objSmallIcon = transform.FindChild("SmallItem").gameObject;
			
		m_objSmallIcon.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(false,(int)ITEM.THROW);
		SetCharge();
		
		ChangeGp();
		ChangeGrenade();
		
		// Refreshes the GP and grenade text whenever a store purchase succeeds; it is unsubscribed
		// only in the Cancel branch of Update.
		IABAndroidManager.purchaseSucceededEvent += AndroidPurchaseSucceededEvent;	
	}
	
	/// <summary>
	/// Reads the three THROW item tiers from GameManager and writes each tier's price string onto
	/// the Store_Buy2 to Store_Buy4 buttons; Update buys tiers 1, 2 and 3 from those same buttons.
	/// </summary>
	private void SetCharge()
	{
		SItem temp1 = GameManager.instance.GetItem((int)ITEM.THROW,1);
		SItem temp2 = GameManager.instance.GetItem((int)ITEM.THROW,2);
		SItem temp3 = GameManager.instance.GetItem((int)ITEM.THROW,3);
		
		GameObject objStore_Buy2 = transform.FindChild("Store_Buy2").gameObject;
		GameObject objStore_Buy3 = transform.FindChild("Store_Buy3").gameObject;
		GameObject objStore_Buy4 = transform.FindChild("Store_Buy4").gameObject;
		
		objStore_Buy2.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(temp1.strPrice);
		objStore_Buy3.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(temp2.strPrice);
		objStore_Buy4.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(temp3.strPrice);		
	}

	/// <summary>
	/// Restyles the GP purchase button with the same Gp &gt; GP_GREMADE test that Update uses, so
	/// the button looks enabled exactly when a tap would buy. Affordable gives full sprite alpha;
	/// otherwise it gets half alpha and equal-grey text. Reached through ChangeGrenade, so it
	/// reruns after every count change.
	/// </summary>
	private void SetColorChange()
	{
		GameObject objStore_Buy1 = transform.FindChild("Store_Buy1").gameObject;
		if(GP_GREMADE < GameManager.instance.Gp)
		{
			objStore_Buy1.transform.FindChild("Text_Amount").gameObject.renderer.material.color = new Color(0.1289f,0.9336f,0.9258f,1f);
			objStore_Buy1.transform.FindChild("Text_GpPrice").gameObject.renderer.material.color = new Color(1f,0.7734f,0f,1f);
			
			GameObject objE_Button = objStore_Buy1.transform.FindChild("Store_Buy").gameObject;
			objE_Button.GetComponent<Sprite>().color = new Color(1f,1f,1f,1f);
			objE_Button.GetComponent<Sprite>().SetLeftPixel();
			
			objE_Button.transform.FindChild("Text_Buy").GetComponent<ExText>()._defaultColor = new Color(0.5f,0.5f,0.5f,0.5f);
			objE_Button.transform.FindChild("Text_Buy").GetComponent<ExText>().SetLanguageText();
			objE_Button.transform.FindChild("Text_BuyShadow").GetComponent<ExText>()._defaultColor = new Color(0f,0f,0f,0.5f);
			objE_Button.transform.FindChild("Text_BuyShadow").GetComponent<ExText>().SetLanguageText();
		}
		else
		{
			objStore_Buy1.transform.FindChild("Text_Amount").gameObject.renderer.material.color = new Color(0.375f,0.375f,0.375f,1f);
			objStore_Buy1.transform.FindChild("Text_GpPrice").gameObject.renderer.material.color = new Color(0.375f,0.375f,0.375f,1f);
			
			GameObject objE_Button = objStore_Buy1.transform.FindChild("Store_Buy").gameObject;
			objE_Button.GetComponent<Sprite>().color = new Color(1f,1f,1f,0.5f);
			objE_Button.GetComponent<Sprite>().SetLeftPixel();
				
			objE_Button.transform.FindChild("Text_Buy").GetComponent<ExText>()._defaultColor = new Color(0.1875f,0.1875f,0.1875f,0.5f);
			objE_Button.transform.FindChild("Text_Buy").GetComponent<ExText>().SetLanguageText();
			objE_Button.transform.FindChild("Text_BuyShadow").GetComponent<ExText>()._defaultColor = new Color(0f,0f,0f,0.5f);
			objE_Button.transform.FindChild("Text_BuyShadow").GetComponent<ExText>().SetLanguageText();
		}
	}
	
	//인앱이 완료되면
	private void AndroidPurchaseSucceededEvent( string productId )
	{
		// The product ID is ignored; both totals are simply reread from GameManager.
		ChangeGp();
		ChangeGrenade();
	}
	
	private void ChangeGrenade()
	{		
		m_objSmallIcon.transform.FindChild("Text_ItemText").GetComponent<TextMesh>().text = GameManager.instance.ViewGrenade().ToString();
		
		SetColorChange();
	}
	
	private void ChangeGp()
	{
		transform.FindChild("Text_NumGp").GetComponent<TextMesh>().text = GameManager.instance.Gp.ToString();
	}
	
	private void SetScript( bool bOn )
	{
		// Gets this very component, so disabling it stops Update from reacting to touches.
		PopUpGrenadeScript temp = GetComponent<PopUpGrenadeScript>();	
		temp.enabled = bOn;
	}
	
	private void Update()
	{
		if(0 < iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos hit = iPhoneToMouse.GetTouch(0);
			// Only the first touch is read, and only once it has ended.
			if(hit.phase == TouchPhase.Ended)
			{		
				RaycastHit touchPos;	
				Vector3 vTemp = (Vector3)hit.position;			
				Ray ray = m_cCamera.ScreenPointToRay(vTemp);
				
				if (Physics.Raycast(ray, out touchPos))
				{
					if("Cancel" == touchPos.collider.gameObject.name)
					{
						// Destroy takes effect after this frame, so the unsubscribe, the
						// SendMessage and the sound below still run. PlayClipAtPoint creates its
						// own audio source, so the click outlives this object.
						Destroy(gameObject);
						IABAndroidManager.purchaseSucceededEvent -= AndroidPurchaseSucceededEvent;	
						
						m_objControl.SendMessage("SetPopUp");
						AudioSource.PlayClipAtPoint(m_sndSelect, transform.position);
					}
					
					if("Store_Buy1" == touchPos.collider.gameObject.name && GP_GREMADE < GameManager.instance.Gp)
					{
						GameManager.instance.Gp -= GP_GREMADE;
						GameManager.instance.Grenade += GRENADE_COUNT;
						ChangeGrenade();
						ChangeGp();
						audio.clip = m_sndSelect;
						audio.Play();
					}
					
					if("Store_Buy2" == touchPos.collider.gameObject.name)
					{						
						SItem temp = GameManager.instance.GetItem((int)ITEM.THROW,1);
						// Only starts the purchase; the counts change later in
						// AndroidPurchaseSucceededEvent.
						GameSetting.instance.PurchaseItem(temp.strProductID);
						audio.clip = m_sndSelect;
						audio.Play();
					}
					if("Store_Buy3" == touchPos.collider.gameObject.name)
					{
						SItem temp = GameManager.instance.GetItem((int)ITEM.THROW,2);						
						GameSetting.instance.PurchaseItem(temp.strProductID);
						audio.clip = m_sndSelect;
						audio.Play();
					}
					if("Store_Buy4" == touchPos.collider.gameObject.name)
					{
						SItem temp = GameManager.instance.GetItem((int)ITEM.THROW,3);						
						GameSetting.instance.PurchaseItem(temp.strProductID);
						audio.clip = m_sndSelect;
						audio.Play();
					}
					if("Charge" == touchPos.collider.gameObject.name)
					{
						// Hides this popup and spawns the GP store as a child at its local origin.
						// It then passes this object as controller along with the same camera, and
						// disables this script so that touches go only to the new popup until
						// SetPopUp is called.
						GameManager.instance.SetView(gameObject,false);
						GameObject temp = Instantiate(Resources.Load("Common/Popup/StorePopup_Gp")) as GameObject;		
						temp.transform.parent = transform;
					    temp.transform.localPosition = new Vector3();
					
						temp.SendMessage("SetControl",gameObject);
					
						temp.SendMessage("SetCamera",m_cCamera);
						SetScript(false);
						audio.clip = m_sndSelect;
						audio.Play();
						
					}
				}
			}
		}
	}
	
	private void SetControl( GameObject objControl )
	{
		m_objControl = objControl;
	}
	
	private void SetCamera( Camera cCamera )
	{
		m_cCamera = cCamera;
	}
	
	/// <summary>
	/// Undoes the Charge step by showing the popup again and re-enabling Update.
	/// </summary>
	private void SetPopUp()
	{
		GameManager.instance.SetView(gameObject,true);
		SetScript(true);
	}
}
