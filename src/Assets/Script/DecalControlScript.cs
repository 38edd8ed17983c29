using UnityEngine;
using System.Xml.Serialization;
using System.Xml.Schema;


/// <summary>
/// Decal colour picker popup. It stays disabled until SetScript(true) is called, and that call also
/// marks the gun's current colour as equipped.
/// </summary>
public class DecalControlScript : MonoBehaviour 
{
	private const float SCROLL_INTERVAL = 660f;
    public GameObject m_objControlWeaponPopUp;
	
	//현재 받은 데이터
	private SimGunScript m_objSelectGun;
	
	//Decal 데이터 이름
	private string[] m_arrColorName;
	
	//Decal 컨트롤 스크롤 계산
	private Vector3 m_vDecalControl;
	private float m_fDeltaX;
	private float m_fScrollSpeed;
	private bool m_bTouch;
	private bool m_bScroll;
	private float m_fDir;
	private Vector2 m_vTouch;
	private Vector3 m_vBase;
	private float m_fTouchTime;
	private float m_fTime;
	private Vector3 m_vTarget;
	private Vector3 m_vLeft;
	private Vector3 m_vRight;

    //Color 배열
    public Color[] m_arrColor;
    //컬러 조각 담기
    private GameObject m_gParentColor;
	
	//초기설정
	private void Awake()
	{
		// Starts disabled, so Update ignores touches and Escape until the popup is opened.
		SetScript(false);
		
        // These must match the slot object names hit by the raycast in Update. Index i pairs with
        // m_arrColor[i].
        string[] arrColorNameTemp = { "ColorSlot_1", "ColorSlot_2", "ColorSlot_3" };
		m_arrColorName = arrColorNameTemp;

		m_gParentColor = this.transform.FindChild("ColorSlot").gameObject;
	}
	
    //////////////////////////////////////////////////////////////////////////
    //범프로젝트
    //[설명] 장착표시 지우기
    //[인수] 없음
    //[반환] 없음
	void InitColorEquip()
	{
		// Clears every "Text_Equipped" label found on this object and its active descendants.
		Transform[] pChildColor = GetComponentsInChildren<Transform>();
		foreach(Transform pTemp in pChildColor)
		{
			if("Text_Equipped" == pTemp.name)
			{
				pTemp.GetComponent<TextMesh>().text = string.Empty;
			}
		}

		Transform[] pChildColorControl = m_gParentColor.GetComponentsInChildren<Transform>();
	}

    //////////////////////////////////////////////////////////////////////////
    //범프로젝트
    //[설명] 초기 장착값에 따라 장착 표시
    //[인수] 없음
    //[반환] 없음
	void SetDecalColor()
	{
        //장착 표시 초기화
		InitColorEquip();

		// Only the first matching colour is marked. If none matches, every label stays empty.
		for(int i = 0; i < m_arrColor.Length; i++)
		{
			//선택한게 장착한거다
			if(m_objSelectGun.CompareColor(m_arrColor[i]))
			{
				((TextMesh)GameObject.Find(m_arrColorName[i]).transform.FindChild("Text_Equipped").GetComponent<TextMesh>()).text = "EQUIPPED";
				return;
			}
		}
	}

    //////////////////////////////////////////////////////////////////////////
    //범프로젝트
    //[설명] 온오프
    //[인수] objControl:대상 오브젝트, bOn:온오프
    //[반환] 없음
    void SetView(GameObject objControl, bool bOn)
    {
        // Switches the renderer and collider of the object and of each active descendant. A node
        // missing either component is skipped.
        if( objControl.renderer )
        {
            objControl.renderer.enabled = bOn;
        }

        if( objControl.collider )
        {
            objControl.collider.enabled = bOn;
        }

        Transform[] pChild = objControl.GetComponentsInChildren<Transform>();
        foreach( Transform pTemp in pChild )
        {
            //렌더러에 대해 팝업 변경
            if( pTemp.gameObject.renderer )
            {
                pTemp.gameObject.renderer.enabled = bOn;
            }

            //콜리전에 대해 팝업 변경
            if( pTemp.gameObject.collider )
            {
                pTemp.gameObject.collider.enabled = bOn;
            }
        }
    }

    //////////////////////////////////////////////////////////////////////////
    //범프로젝트
    //[설명] 총 설정
    //[인수] objGun:총
    //[반환] 없음
    private void SetGun(GameObject objGun)
    {
        // Expects a child named "Gun" that holds SimGunScript. Later calls use m_objSelectGun
        // without checking it.
        m_objSelectGun = objGun.transform.FindChild("Gun").gameObject.GetComponent<SimGunScript>();
    }

	//데컬 컨트롤 범프 닫기 함수
	private void CloseDecalControl()
    {
        PlayerData pPlayer = GameManager.instance.myData;
		// Sends the saved purchase array so the gun shows the saved decal state.
		m_objSelectGun.SendMessage("SetDecalEquip", pPlayer.ArrDecalPurchase);
	}

	//스크립트 설정
	private void SetScript(bool bOn)
	{
		// Toggles this component itself. While it is disabled, Update does not run.
		DecalControlScript pScript = GetComponent("DecalControlScript") as DecalControlScript;
		pScript.enabled = bOn;
		
		if(true == bOn)
		{
			SetDecalColor();
		}
	}
	
	//닫는 함수
	private void Quit()
	{
		SetScript(false);
		
		//WeaponPopUp
		m_objControlWeaponPopUp.SendMessage("CloseDecal");
	}
	
    private void Update()
    {
		// Escape closes the popup before any touch is handled in the same frame.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}
		
        m_fTime += Time.deltaTime;

		if( 0 < iPhoneToMouse.touchCount )
        {
            iPhoneToMouse.pos pTouch = iPhoneToMouse.GetTouch(0);  

            // Acts only on touch release, so each tap is handled once.
            if ( TouchPhase.Ended == pTouch.phase )
            {
                RaycastHit hitInfo;        
	            Ray pRay = Camera.main.ScreenPointToRay(pTouch.position);	

				if(Physics.Raycast(pRay , out hitInfo))
                {
					if("UI_popup_Decal_quit" == (hitInfo.collider.gameObject).name)
					{
						Quit();
						return;
					}
					
					// The label is set before the colour is applied. If SetGunColor returns false,
					// the gun falls back to Color.white / 2, which also halves alpha to 0.5, and
					// the labels are cleared again.
					for(int i = 0; i < m_arrColorName.Length; i++)
					{
						if(m_arrColorName[i] == (hitInfo.collider.gameObject).name)
						{
							InitColorEquip();
							((TextMesh)GameObject.Find(m_arrColorName[i]).transform.FindChild("Text_Equipped").GetComponent<TextMesh>()).text = "EQUIPPED";
			                if(false == m_objSelectGun.SetGunColor(m_arrColor[i]))
							{
								m_objSelectGun.SetGunColor(Color.white / 2.0f);
								InitColorEquip();
							}
						}
					}
                }	
			}
		}
	}
	
	//미리보기
	protected bool[] m_arrCopyDecalPurchase;
	
    //////////////////////////////////////////////////////////////////////////
    //범프로젝트
    //[설명] 데컬 미리 보여주기
    //[인수] objSelect:캠버스, iDecal:데컬 번호
    //[반환] 없음
    private void PreviewDecal(GameObject objSelect, int iDecal)
    {
		// iDecal must be a valid index into the purchase array.
		m_arrCopyDecalPurchase = GameManager.instance.myData.ArrDecalPurchase;
		m_arrCopyDecalPurchase[iDecal] = true;
		m_objSelectGun.SendMessage("SetDecalEquip", m_arrCopyDecalPurchase);
	}
	
	//프로텍션
	protected bool[] m_arrCopyDecalEquip;
	
    //////////////////////////////////////////////////////////////////////////
    //범프로젝트
    //[설명] 데컬 구매하기
    //[인수] objSelect:캠버스, iDecal:데컬 번호
    //[반환] 없음
    private void PurchaseDecal(GameObject objSelect, int iDecal)
    {
		// Marks the decal as bought in the player data and on the gun, then refreshes the gun from
		// its own DecalEquip array. iDecal must index both arrays.
		PlayerData pPlayer = GameManager.instance.myData;
        //구매 데이터 받아옴
		bool[] arrBool = pPlayer.ArrDecalPurchase;
		//구매함으로 설정함
		arrBool[iDecal] = true;
        //본체에 장착됨을 알림
		m_objSelectGun.DecalEquip[iDecal] = true;
        //세이브 데이터로 넣어줌
		pPlayer.ArrDecalPurchase = arrBool;
        //미리보기 나타냄
		m_objSelectGun.SendMessage("SetDecalEquip", m_objSelectGun.DecalEquip);
	}

}
