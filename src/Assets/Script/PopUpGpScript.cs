/*
 * Store popup listing four Gp packs, items 1 to 4 of category 8, with their prices and the current
 * Gp balance. A touch release on a Store_BuyN object starts that item's purchase through
 * GameSetting.instance, and the purchase-success event refreshes only the balance. Cancel sends
 * "SetPopUp" to the control object, destroys the popup and removes the event handler. SetControl
 * and SetCamera arrive by SendMessage and must come before the first touch, since Update casts its
 * rays through m_cCamera.
 */
using UnityEngine;

public class PopUpGpScript : MonoBehaviour
{
    // Use this for initialization
    private GameObject m_objControl;
    private Camera m_cCamera;

    public AudioClip m_sndSelect;

    void Start()
    {
        IABAndroidManager.purchaseSucceededEvent += AndroidPurchaseSucceededEvent;
        ChangeGp();
        SetCharge();
    }

    void SetCharge()
    {
        // Store_BuyN shows the price of item (8, N); the purchase branches in Update use the same
        // pairing.
        SItem item1 = GameManager.instance.GetItem(8, 1);
        SItem item2 = GameManager.instance.GetItem(8, 2);
        SItem item3 = GameManager.instance.GetItem(8, 3);
        SItem item4 = GameManager.instance.GetItem(8, 4);

        GameObject obj1 = transform.FindChild("Store_Buy1").gameObject;
        GameObject obj2 = transform.FindChild("Store_Buy2").gameObject;
        GameObject obj3 = transform.FindChild("Store_Buy3").gameObject;
        GameObject obj4 = transform.FindChild("Store_Buy4").gameObject;
        obj1.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(item1.strPrice);
        obj2.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(item2.strPrice);
        obj3.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(item3.strPrice);
        obj4.transform.FindChild("Text_ItemPrice").GetComponent<ExText>().SetText(item4.strPrice);
    }

    /// <summary>
    /// Rereads GameManager.instance.Gp after any successful purchase, whatever productId was
    /// bought.
    /// </summary>
    void AndroidPurchaseSucceededEvent(string productId)
    {
        ChangeGp();
    }

    void ChangeGp()
    {
        transform.FindChild("Text_NumGp").GetComponent<TextMesh>().text = GameManager.instance.Gp.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        // 터치
        if (0 < iPhoneToMouse.touchCount)
        {
            iPhoneToMouse.pos iPTouch = iPhoneToMouse.GetTouch(0);
            if (iPTouch.phase == TouchPhase.Ended)
            {
                RaycastHit hit;
                Vector3 mousePos = iPTouch.position;
                Ray ray = m_cCamera.ScreenPointToRay(mousePos);

                // 터치드는곳이 맞으면.
                if (Physics.Raycast(ray, out hit))
                {
                    if ("Cancel" == hit.collider.gameObject.name)
                    {
                        // SendMessage runs at once, so the caller is restored before this popup is
                        // removed at the end of the frame; the handler is then taken off the
                        // purchase event.
                        m_objControl.SendMessage("SetPopUp");
                        Destroy(gameObject);

                        IABAndroidManager.purchaseSucceededEvent -= AndroidPurchaseSucceededEvent;

                        AudioSource.PlayClipAtPoint(m_sndSelect, transform.position);
                    }

                    // 결제
                    if ("Store_Buy1" == hit.collider.gameObject.name)
                    {
                        SItem item = GameManager.instance.GetItem(8, 1);
                        // Only starts the purchase; the Gp balance updates through
                        // AndroidPurchaseSucceededEvent.
                        GameSetting.instance.PurchaseItem(item.strProductID);
                        audio.clip = m_sndSelect;
                        audio.Play();
                    }

                    if ("Store_Buy2" == hit.collider.gameObject.name)
                    {
                        SItem item = GameManager.instance.GetItem(8, 2);
                        GameSetting.instance.PurchaseItem(item.strProductID);
                        audio.clip = m_sndSelect;
                        audio.Play();
                    }

                    if ("Store_Buy3" == hit.collider.gameObject.name)
                    {
                        SItem item = GameManager.instance.GetItem(8, 3);
                        GameSetting.instance.PurchaseItem(item.strProductID);
                        audio.clip = m_sndSelect;
                        audio.Play();
                    }

                    if ("Store_Buy4" == hit.collider.gameObject.name)
                    {
                        SItem item = GameManager.instance.GetItem(8, 4);
                        GameSetting.instance.PurchaseItem(item.strProductID);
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
}
