/*
 * Runs a reward popup that shows a boss clear count message, adds the matching bonus GP when
 * opened, and offers Facebook and Twitter sharing. Awake caches the two share buttons and hides
 * the popup through SetScript(false). SetScript(true) later restarts its animation, sound and
 * text. Update turns Escape or an Ok tap into Quit, which hides the popup and sends SetPopUp to
 * the object passed to SetControl, so SetControl must run first. Social success events are
 * subscribed only while the component is enabled, and all of them end in the shared bonus
 * handlers.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Xml.Schema;

public class SetCompleteScript : MonoBehaviour 
{
    //컨트럴
    private GameObject m_objControl;
	
	//사운드
	public AudioClip m_sndSupplyUp;
	public AudioClip m_sndSelect;
    public AudioClip m_sndSns;
	
    //페이스북
    private GameObject m_objFaceBook;
    private GameObject m_objTwitter;

    // ( 페이스북 & 트위터 )
    public GameObject m_objFeedBonus;
    
    // Set Clear Ment
    private string m_strMent;
    private string m_strBenefit;
    
	//초기 셋팅
	private void Awake()
	{
        // Each share button is a child with the same name as its parent group, so the lookup goes
        // two levels down.
        m_objFaceBook = this.transform.FindChild("Facebook").transform.FindChild("Facebook").gameObject;
        m_objTwitter = this.transform.FindChild("Twitter").transform.FindChild("Twitter").gameObject;
		
		SetScript(false);
	}

    // ( 페이스북 & 트위터 )
    private void OnEnable()
    {
        // These are subscribed here and removed in OnDisable, so callbacks reach only an open
        // popup and do not pile up across reopenings.
        SocialNetworkingManager.facebookDialogCompleted += CompleteFaceBookFeed;
        SocialNetworkingManager.twitterPost += CompleteTwitterFeed;

        FacebookAndroidManager.dialogDidSucceedEvent += RequestSucceededFacebook;
        TwitterAndroidManager.requestSucceededEvent += RequestSucceededTwitter;
    }

    // ( 페이스북 & 트위터 )
    private void OnDisable()
    {
        SocialNetworkingManager.facebookDialogCompleted -= CompleteFaceBookFeed;
        SocialNetworkingManager.twitterPost -= CompleteTwitterFeed;

        FacebookAndroidManager.dialogDidSucceedEvent -= RequestSucceededFacebook;
        TwitterAndroidManager.requestSucceededEvent -= RequestSucceededTwitter;
    }

    // ( 페이스북 & 트위터 )
    private void CompleteFaceBookFeed()
    {

        SuccccesFacebook();
    }

    // ( 페이스북 & 트위터 )
    private void CompleteTwitterFeed()
    {
        SuccesTwitter();
    }
    
    // ( 페이스북 & 트위터 )
    private void RequestSucceededFacebook()
    {
        // The Android success events lead to the same handler as the SocialNetworkingManager
        // events, so both event sources take one reward path.
        SuccccesFacebook();
    }
    
    // ( 페이스북 & 트위터 )
    private void RequestSucceededTwitter(object response)
    {
        SuccesTwitter();
    }

    // ( 페이스북 & 트위터 )
    private void SuccccesFacebook()
    {
        // The first share of the day spawns the feed-bonus display with the Facebook bonus amount
        // and destroys it after 2 seconds. Later shares only play the share sound.
        if (!GameManager.instance.HasFacebookDayBonus)
        {
            GameObject objTemp = (GameObject)Instantiate(m_objFeedBonus);
            GameManager.instance.SetFeedBonus(objTemp, GameManager.instance.GetFaceBookBonus());
            Destroy(objTemp, 2f);
        }
        else
        {
            audio.clip = m_sndSns;
            audio.Play();
        }

        GameManager.instance.CompleteFaceBookFeed();
        GameManager.instance.SetFaceBook(m_objFaceBook);
    }

    // ( 페이스북 & 트위터 )
    private void SuccesTwitter()
    {
        if (!GameManager.instance.HasTwitterDayBonus)
        {
            GameObject objTemp = (GameObject)Instantiate(m_objFeedBonus);
            GameManager.instance.SetFeedBonus(objTemp, GameManager.instance.GetTwitterBonus());
            Destroy(objTemp, 2f);
        }
        else
        {
            audio.clip = m_sndSns;
            audio.Play();
        }

        GameManager.instance.CompleteTwitterFeed();
        // After a post the Twitter button is refreshed with true, while opening the popup passes
        // false.
        GameManager.instance.SetTwitter(m_objTwitter, true);
    }
    
    //컨트롤 설정
    private void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }

	//스크립트 설정
	private void SetScript(bool bOn)
	{
		// This looks up this same component by name, so the flag switches this script's Update and
		// its social subscriptions on or off.
		SetCompleteScript pScript = GetComponent("SetCompleteScript") as SetCompleteScript;
		pScript.enabled = bOn;
			
		if(true == bOn)
		{
			transform.localPosition = new Vector3(0, 0, 10);

			// Stopping first makes the opening animation restart from its beginning even if it was
			// still playing.
			animation.Stop();
			animation.Play();
			
	     	audio.clip = m_sndSupplyUp;
	    	audio.Play();	
			
			//타이틀 레벨 설정
			GameManager.instance.SetView(gameObject, bOn);
            SetTitleLevel();

            // 펙북 트위터 
            GameManager.instance.SetFaceBook(m_objFaceBook);
            GameManager.instance.SetTwitter(m_objTwitter, false);
        }
		else
		{
			//팝업 열리지 않을 때
			GameManager.instance.SetView(gameObject, false);
		}
	}
	
	//화면 구성 
	private void SetTitleLevel()
	{
        ExText tTitle = transform.FindChild("Text_Supplies").GetComponent<ExText>();
        ExText tSubTitle = transform.FindChild("Text_Benefit").GetComponent<ExText>();
		
        transform.FindChild("UI_Item1").renderer.enabled = false;
        transform.FindChild("UI_Item2").renderer.enabled = false;
		Renderer pOut = transform.FindChild("UI_Item3").renderer;
		pOut.enabled = true;
		string path = "Textures/Supply/UI_supplies_03";
        Texture2D texture2D = (Texture2D)Resources.Load(path);
		pOut.material.mainTexture = texture2D;
	
		// The shown count is the set's boss clear count minus one, and the bonus is looked up for
		// that value. For example, 3 clears gives 2 plus its rank suffix.
		int iClearCount = GameManager.instance.GetSetBossClearCount(GameManager.instance.Set) - 1;
		int iGp = GameManager.instance.ClearBonusGp(GameManager.instance.Set, iClearCount);

        m_strMent = iClearCount.ToString() + GameSetting.instance.GetRankString(iClearCount) + " GUN CLEAR BONUS!";
        m_strBenefit = iGp.ToString() + " GP";
        tTitle.SetText(m_strMent);
        tSubTitle.SetText(m_strBenefit);
        
        // The GP is added every time SetScript(true) runs, not when the popup closes.
        GameManager.instance.Gp += iGp;
	}
	
	private void Quit()
	{
		audio.clip = m_sndSelect;
		audio.Play();

        // Hiding first also disables this component before the control object is notified.
        SetScript(false);
		
        //팝업 킬때
        m_objControl.SendMessage("SetPopUp");
	}
	
    private void Update()
    {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}
		
		
		//터치가 있으면
		if( 0 < iPhoneToMouse.touchCount )
        {
			//얻어옴
            iPhoneToMouse.pos pTouch = iPhoneToMouse.GetTouch(0);
			//터치를 뗀 순간이면 계산
            if( TouchPhase.Ended == pTouch.phase )
            {	
				//변수 선언
				RaycastHit hitInfo;
				Vector3 vPos = (Vector3)(pTouch).position; 
				//레이캐스팅
				Ray pRay = Camera.main.ScreenPointToRay(vPos);	
				
				//닫기일때
				if(Physics.Raycast(pRay , out hitInfo))
				{
					// There is no return after Quit, so the following name checks still run but
					// cannot match the same object.
					if("Ok" == (hitInfo.collider.gameObject).name)
					{
						Quit();
					}

                    // 페이스북 ( 페이스북 & 트위터 )
                    if ( "Facebook" == (hitInfo.collider.gameObject).name)
                    {
                        audio.clip = m_sndSelect;
                        audio.Play();

                        //( 페이스북 & 트위터 ) 피드 수정
                        string strMsgHead = " in the iGunZombie";
                        string strTitle = "I've Got Supply" + strMsgHead;
                        string strSubTitle = m_strMent;
                        string strBenefit = m_strBenefit;

                        GameManager.instance.FacebookFeed( FEEDMESSAGE.FEED_SUPPLY, strTitle, strSubTitle, strBenefit );

                        // When Test() is true, the completion handler runs at once instead of
                        // waiting for a social callback.
                        if( GameManager.instance.Test() ) 
                        {
                            CompleteFaceBookFeed();
                        }
                    }
                    // 트위터 ( 페이스북 & 트위터 )
                    if ("Twitter" == (hitInfo.collider.gameObject).name)
                    {
                        audio.clip = m_sndSelect;
                        audio.Play();
                       
                        //( 페이스북 & 트위터 ) 피드 수정
                        string strComment = m_strMent;

                        // Twitter receives only the clear message, without the title and benefit
                        // text used for Facebook.
                        GameManager.instance.TwitterFeed( FEEDMESSAGE.FEED_SUPPLY, strComment );

                        if( GameManager.instance.Test() )
                        {
                            CompleteTwitterFeed();
                        }

                    }
                }	
            }
        }
    }
}
