using UnityEngine;
using System.Xml.Serialization;
using System.Xml.Schema;

/// <summary>
/// One page of a horizontal page strip. m_iPageCount is its index, and page 0 carries the title.
/// </summary>
public class PageScript : MonoBehaviour 
{
	public int m_iPageCount;
    public float fPageHeight;
	private float m_fPosFirstCameraHeight;	//카메라가 최상단으로 갔을 때 색상 스크롤과 겹치지 않도록 위치 지정할 때 사용
    public Color m_cNonComplete = new Color(0.5f, 0.5f, 0.5f, 0.5f); 
	
	private void Awake()
	{
		//페이지 번호에 따라 가로 위치를 정한다.
        transform.position = new Vector3( GameSetting.SCREEN_WIDTH * m_iPageCount, 0f, 0f);
	
		//각 세트의 첫 페이지 백을 해상도가 다른 곳에서 보이게 하기 위해 조절한다.
		SetSize();
        //개수 모두 늘림
        GameObject.Find("2D Camera").SendMessage("IncreasePageCount");
        // Records the camera height at load. LateUpdate measures camera movement from this value.
        m_fPosFirstCameraHeight = Camera.main.transform.position.y;


		//끈다
        PageClose();

        //각 페이지 골드보너스 표시
        if(0 < m_iPageCount)
        {
            // Page 0 never looks up "GpBonus", so it needs no such child.
            GameObject gGp = transform.FindChild("GpBonus").gameObject;
            ClearGpBonus(m_iPageCount, gGp);
        }
    }
	
	//뷰 사이즈 설정
	private void SetSize()
	{
		//씬이 변경되면서 백의 위치를 옮겨준다(HTC 기종에서 백이 화면을 넘음)
		if(1 <= m_iPageCount && 5 >= m_iPageCount)
        {
            GameObject gBack = transform.FindChild("back").gameObject;
            Sprite spBack = gBack.GetComponent<Sprite>();
            //아이폰
            if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                spBack.width = 960f;
                spBack.height = 640f;
            }
            //넥서스
            else if(Application.platform == RuntimePlatform.Android)
            {
                spBack.width = 1068f;
                spBack.height = 712f;
            }
        }
		//한 세트의 첫번째 페이지만 타이틀를 생성
		else if(0 == m_iPageCount)
		{
            GameObject gTitle = transform.FindChild("title").gameObject;
            GameObject gTitleBackA = gTitle.transform.FindChild("title_backa").gameObject;
            GameObject gTitleBackB = gTitle.transform.FindChild("title_backb").gameObject;
            Vector3 vLocalA = gTitleBackA.transform.localPosition;
            Vector3 vLocalB = gTitleBackB.transform.localPosition;
            
			//아이폰 : 960, 640
			if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                vLocalA.x = 0f;
                vLocalB.x = 960f;
			}
			//넥서스 : 1068, 712
			else if(Application.platform == RuntimePlatform.Android)
			{
                // The two title halves sit one screen width apart: 960 on iPhone, and 1014 - (-54)
                // = 1068 on Android.
                vLocalA.x = -54;
                vLocalB.x = 1014f;
			} 
		
            gTitleBackA.transform.localPosition = vLocalA;
            gTitleBackB.transform.localPosition = vLocalB;
		}
	}

	//Set구매여부에 따라 page를 컨트롤한다.
	private void PageClose()
	{
		//구매하지 않았으면 회색 백 사용
		if(GameManager.instance.PurchaseSet < m_iPageCount)
        {
            Sprite spPageBack = transform.FindChild("back").GetComponent<Sprite>();
            spPageBack.color = m_cNonComplete;
            spPageBack.SetLeftPixel();
        }
        //0페이지가 아닐때(0페이지는 타이틀 화면, 1페이지는 튜토리얼이다.), 구매했으면 정상 색상 백 사용
        else if(0 < m_iPageCount)
        {
            Sprite spPageBack = transform.FindChild("back").GetComponent<Sprite>();
            spPageBack.color = Color.white;
            spPageBack.SetLeftPixel();
        }
	}

    //////////////////////////////////////////////////////////////////////////
    //[설명] 세트의 보스 클리어 수에 따른 GP 보너스 표시
    //[인수] iSet : 세트 번호, gGp : GP 보너스 오브젝트
    //[반환] 없음
    public static void ClearGpBonus(int iSet, GameObject gGp)
    {
        //0번째 세트는 보너스 GP가 없으니 무시
        if(0 < iSet)
        {
            int iBossClearCount = GameManager.instance.GetSetBossClearCount(iSet); 

            //클리어 수에 따른 보너스 GP
            int iGp = GameManager.instance.ClearBonusGp(iSet, iBossClearCount);

            //보너스가 없으면 숨김
            if(0 == iGp)
            {
                GameManager.instance.SetView(gGp, false);
            }
            else    
            {
                //보너스 표시
                GameManager.instance.SetView(gGp, true);

                // The text key uses count + 1. For example, 2 clears selects "select_gpbonus3".
                int iTemp = iBossClearCount + 1;
                ((TextMesh)gGp.transform.FindChild("Text_Gp").GetComponent<TextMesh>()).text = iGp.ToString() + "GP";
                gGp.transform.FindChild("Text_GpBonus").GetComponent<ExText>().SetText(Language.Get("select_gpbonus" + iTemp.ToString()));
            }
        }
    }

    //캠버스 LateUpdate()
    private void LateUpdate()
    {
        //페이지의 위치를 변경
        Vector3 vMove = transform.position;
        // Keeps y within camera offset + 0.5 and camera offset + (fPageHeight - 1) * 320 + 0.5.
        // For example, fPageHeight 3 with the camera moved 100 gives 100.5 to 740.5.
        float fTopLimit = Camera.main.transform.position.y - m_fPosFirstCameraHeight + (0.5f);
        if(fTopLimit > vMove.y)
            vMove.y = fTopLimit;
        float fBottomLimit = (Camera.main.transform.position.y - m_fPosFirstCameraHeight) + ((fPageHeight - 1) * 320) + 0.5f;
        if(fBottomLimit < vMove.y)
            vMove.y = fBottomLimit;
        transform.position = vMove;
    }
}
