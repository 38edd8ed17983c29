/*
 * Popup that sells BlitTime either for in-game Gp or through two store purchases, showing the Gp
 * balance, the BlitTime count and the prices. SetControl and SetCamera arrive by SendMessage and
 * must come before touches are handled: Update needs the camera and Cancel needs the control
 * object. While open, it listens to IABAndroidManager.purchaseSucceededEvent to refresh its
 * counts. Cancel removes that handler, destroys the popup and sends "SetPopUp" back. "Charge"
 * opens a Gp store popup as a child and disables this script until SetPopUp arrives.
 */
using UnityEngine;

public class PopUpBlitTimeScript : MonoBehaviour
{
    /// <summary>
    /// Gp cost of one bundle and the BlitTime it adds; buying needs Gp strictly above the cost.
    /// </summary>
    private const int GP_BLITTIME = 2500;
    private const int BLITTIME_COUNT = 5;

    private GameObject m_objControl;
    private GameObject m_objSmallIcon;
    private Camera m_cCamera;

    public AudioClip m_sndSelect;
    
    void Start()
    {
        m_objSmallIcon = transform.FindChild("SmallItem").gameObject;
        // Item category 6 supplies both this icon and the two store items.
        m_objSmallIcon.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(false, 6);

        ChangeGp();

        ChangeBlitTime();

        // Shows the prices of items (6, 1) and (6, 2) on Store_Buy2 and Store_Buy3, the same items
        // Update buys for those buttons.
        SetCharge();

        // 영수증
        IABAndroidManager.purchaseSucceededEvent += AndroidPurchaseSucceededEvent;
    }

    void SetCharge()
    {
        SItem item1 = GameManager.instance.GetItem(6, 1);
        SItem item2 = GameManager.instance.GetItem(6, 2);

        GameObject obj1 = transform.FindChild("Store_Buy2").gameObject;
        GameObject obj2 = transform.FindChild("Store_Buy3").gameObject;
        obj1.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(item1.strPrice);
        obj2.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(item2.strPrice);
    }

    /// <summary>
    /// Uses bright colours when Gp exceeds 2500, and grey text with a half-transparent button
    /// otherwise. This is the same strict test as the Store_Buy1 branch, so at Gp 2500 the button
    /// shows greyed and a purchase is refused.
    /// </summary>
    void SetColorChange()
    {
        GameObject objContainer = transform.FindChild("Store_Buy1").gameObject;

        if (GP_BLITTIME < GameManager.instance.Gp)
        {           
            objContainer.transform.FindChild("Text_Amount").gameObject.renderer.material.color = new Color(0.1289f, 0.9336f, 0.9258f, 1.0f);
            objContainer.transform.FindChild("Text_GpPrice").gameObject.renderer.material.color = new Color(1.0f, 0.7734f, 0.0f, 1.0f);
            
            GameObject obj = objContainer.transform.FindChild("Store_Buy").gameObject;
            
            // 구매가능버튼
            obj.GetComponent<Sprite>().color = new Color(1.0f, 1.0f,1.0f,1.0f);
            obj.GetComponent<Sprite>().SetLeftPixel();
            obj.transform.FindChild("Text_Buy").GetComponent<ExText>()._defaultColor = new Color(0.5f, 0.5f, 0.5f,0.5f);
            obj.transform.FindChild("Text_Buy").GetComponent<ExText>().SetLanguageText();
            obj.transform.FindChild("Text_BuyShadow").GetComponent<ExText>()._defaultColor = new Color(0,0,0,0.5f);
            obj.transform.FindChild("Text_BuyShadow").GetComponent<ExText>().SetLanguageText();
        }
        else
        {
            objContainer.transform.FindChild("Text_Amount").gameObject.renderer.material.color = new Color(0.375f, 0.375f, 0.375f,1.0f);
            objContainer.transform.FindChild("Text_GpPrice").gameObject.renderer.material.color = new Color(0.375f,0.375f,0.375f,1.0f);

            GameObject obj = objContainer.transform.FindChild("Store_Buy").gameObject;
            
            // 구매가능버튼
            obj.GetComponent<Sprite>().color = new Color(1.0f,1.0f,1.0f,0.5f);
            obj.GetComponent<Sprite>().SetLeftPixel();
            obj.transform.FindChild("Text_Buy").GetComponent<ExText>()._defaultColor = new Color(0.1875f,0.1875f,0.1875f,0.5f);
            obj.transform.FindChild("Text_Buy").GetComponent<ExText>().SetLanguageText();
            obj.transform.FindChild("Text_BuyShadow").GetComponent<ExText>()._defaultColor = new Color(0, 0, 0, 0.5f);
            obj.transform.FindChild("Text_BuyShadow").GetComponent<ExText>().SetLanguageText();
        }   
    }

    /// <summary>
    /// Refreshes after any successful purchase without checking productId, since both counts are
    /// reread from GameManager.instance.
    /// </summary>
    void AndroidPurchaseSucceededEvent(string productId)
    {
        ChangeGp();
        ChangeBlitTime();
    }

    /// <summary>
    /// Also recolours the Gp buy button, so it is called after every change to BlitTime or Gp.
    /// </summary>
    void ChangeBlitTime()
    {
        m_objSmallIcon.transform.FindChild("Text_ItemText").GetComponent<TextMesh>().text = GameManager.instance.ViewBlitTime().ToString();

        SetColorChange();
    }

    void ChangeGp()
    {
        transform.FindChild("Text_NumGp").GetComponent<TextMesh>().text = GameManager.instance.Gp.ToString();
    }

    void SetScript(bool bOn)
    {
        // Turns this script's Update on or off.
        PopUpBlitTimeScript cScript = GetComponent<PopUpBlitTimeScript>();
        cScript.enabled = bOn;
    }

	// Update is called once per frame
	void Update () 
    {   
        // 터치
        if (0 < iPhoneToMouse.touchCount)
        {
            iPhoneToMouse.pos iPTouch = iPhoneToMouse.GetTouch(0);
            if (iPTouch.phase == TouchPhase.Ended)
            {
                RaycastHit hit;
                Vector3 mousePos = iPTouch.position;
                // Unlike OptionScript, the ray here uses the touch's own position.
                Ray ray = m_cCamera.ScreenPointToRay(mousePos);

                // 터치드는곳이 맞으면.
                if (Physics.Raycast(ray, out hit))
                {
                    if ("Cancel" == hit.collider.gameObject.name)
                    {
                        // Destroy takes effect at the end of the frame, so the remaining lines
                        // still run. Removing the handler stops the purchase event from calling
                        // this popup after it is gone.
                        Destroy(gameObject);
                        IABAndroidManager.purchaseSucceededEvent -= AndroidPurchaseSucceededEvent;
                        m_objControl.SendMessage("SetPopUp");
                        AudioSource.PlayClipAtPoint(m_sndSelect, transform.position);
                    }

                    // 구매 눌렀을떄.
                    if ("Store_Buy1" == hit.collider.gameObject.name)
                    {
                        // Example: Gp 3000 becomes 500 and BlitTime rises by 5; at Gp 2500 or less
                        // nothing happens.
                        if (GP_BLITTIME < GameManager.instance.Gp)
                        {
                            GameManager.instance.Gp -= GP_BLITTIME;
                            GameManager.instance.BlitTime += BLITTIME_COUNT;
                            ChangeGp();
                            ChangeBlitTime();
                            audio.clip = m_sndSelect;
                            audio.Play();
                        }
                    }

                    // 결제
                    if ("Store_Buy2" == hit.collider.gameObject.name)
                    {
                        SItem item = GameManager.instance.GetItem(6, 1);
                        // Only starts the store purchase; the counts update later in
                        // AndroidPurchaseSucceededEvent.
                        GameSetting.instance.PurchaseItem(item.strProductID);
                        audio.clip = m_sndSelect;
                        audio.Play();
                    }

                    if ("Store_Buy3" == hit.collider.gameObject.name)
                    {
                        SItem item = GameManager.instance.GetItem(6, 2);
                        GameSetting.instance.PurchaseItem(item.strProductID);
                        audio.clip = m_sndSelect;
                        audio.Play();
                    }

                    // 충전소 오픈
                    if ("Charge" == hit.collider.gameObject.name)
                    {
                        // Hides this popup with SetView and adds StorePopup_Gp as a child at the
                        // origin, passing it this object and the camera. It then disables this
                        // script so a touch is not handled by both popups; SetPopUp undoes the
                        // first and last steps.
                        GameManager.instance.SetView(gameObject, false);
                        GameObject obj = (GameObject)Instantiate(Resources.Load("Common/Popup/StorePopup_Gp"));
                        obj.transform.parent = transform;
                        obj.transform.localPosition = new Vector3();
                        obj.SendMessage("SetControl", gameObject);
                        obj.SendMessage("SetCamera", m_cCamera);
                        SetScript(false);
                        audio.clip = m_sndSelect;
                        audio.Play();
                    }
                }
            }
        }
	
	}

    void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }

    void SetCamera(Camera cCamera)
    {
        m_cCamera = cCamera;
    }

    /// <summary>
    /// Received by SendMessage when the child store closes; PopUpGpScript's Cancel sends "SetPopUp"
    /// to its control object.
    /// </summary>
    void SetPopUp()
    {
        GameManager.instance.SetView(gameObject, true);
        SetScript(true);
    }
}
