/*
 * Shows the popup for a granted supply. SetSupply stores the data and adds its bullet time,
 * grenades and GP at once. SetScript(true) then picks icons and messages by supply type, plays the
 * opening animation and sound, and calls GameSetting's Ad. SetSupply must come before
 * SetScript(true), since SetTitleLevel reads the stored data. Escape or an Ok tap calls Quit,
 * which hides the popup and calls DestoryAd. It then either starts the game at set 1, stage 1
 * after the tutorial supply, or sends SetPopUp to the SetControl object. Facebook and Twitter taps
 * post the shown message, and success events, subscribed only while enabled, grant a once-a-day
 * bonus.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Xml.Schema;

public class SupplyPopUpScript : MonoBehaviour 
{
    //컨트럴
    private GameObject m_objControl;
	
	//사운드
	public AudioClip m_sndSupplyUp;
	public AudioClip m_sndSelect;
    public AudioClip m_sndSns;
	
	//보급품 데이터
	private SupplyData m_sData;
	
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
        // Each share button sits under a group object with the same name, hence the two-level
        // lookup.
        m_objFaceBook = this.transform.FindChild("Facebook").transform.FindChild("Facebook").gameObject;
        m_objTwitter = this.transform.FindChild("Twitter").transform.FindChild("Twitter").gameObject;

		// The popup starts hidden and disabled until SetScript(true) is called.
		SetScript(false);
	}

    // ( 페이스북 & 트위터 )
    private void OnEnable()
    {
        // This is paired with OnDisable, so handlers fire only while the popup is open and never
        // register twice.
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
        // Without today's Facebook bonus, a bonus display is spawned with the amount and removed
        // after 2 seconds. Otherwise only the share sound plays.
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

        // Recording and the button refresh run in both branches. The Twitter refresh passes true
        // here but false when the popup opens.
        GameManager.instance.CompleteTwitterFeed();
        GameManager.instance.SetTwitter(m_objTwitter, true);
    }

	//설정할 보급품 데이터
	private void SetSupply(SupplyData sData)
	{
		// Rewards are applied here, not on Ok, and each call adds them again.
		m_sData = sData;
		
		//보상
		GameManager.instance.BlitTime += m_sData.m_iBonus_Bullet;
		GameManager.instance.Grenade += m_sData.m_iBonus_Granade;
		GameManager.instance.Gp += m_sData.m_iBonus_Gp;
	}
	
    //컨트롤 설정
    private void SetControl(GameObject objControl)
    {
        m_objControl = objControl;
    }
 
	//스크립트 설정
	private void SetScript(bool bOn)
	{
		// This gets this very component by name, so the flag controls Update and the event
		// subscriptions.
		SupplyPopUpScript pScript = GetComponent("SupplyPopUpScript") as SupplyPopUpScript;
		pScript.enabled = bOn;
			
		if(true == bOn)
		{
			transform.localPosition = new Vector3(0, 0, 10);

			// Stop then Play restarts the opening animation from the beginning.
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
            
            // Ad is called while the popup opens, and DestoryAd is called when SetScript(false)
            // hides it.
            GameSetting.instance.Ad(0f, true);
        }
		else
		{
			//팝업 열리지 않을 때
			GameManager.instance.SetView(gameObject, false);
            GameSetting.instance.DestoryAd();
        }
	}
	
	//화면 구성 
	private void SetTitleLevel()
	{
        ExText tTitle = transform.FindChild("Text_Subtitle").GetComponent<ExText>();
        ExText tSubTitle = transform.FindChild("Text_Benefit").GetComponent<ExText>();
		
		// Types without a case, and SUPPLY_RANK_FIRST when m_iValue2 is not 4, change no icons and
		// leave the strings from the previous opening, or null the first time.
		switch(m_sData.m_eType )
        {
			// The tutorial clear shows two icons and hides the third slot.
			case eSUPPLY.SUPPLY_TUTORIAL_CLEAR:
				//텍스트
				
				transform.FindChild("UI_Item3").renderer.enabled = false;

				string path = "Textures/Supply/UI_supplies_01";
                Texture2D texture2D = (Texture2D)Resources.Load(path);
				transform.FindChild("UI_Item1").renderer.material.mainTexture = texture2D;

				path = "Textures/Supply/UI_supplies_02";
                texture2D = (Texture2D)Resources.Load(path);
				transform.FindChild("UI_Item2").renderer.material.mainTexture = texture2D;

                m_strMent = Language.Get("popup_supplies_tutorial");

                // The benefit line is fixed text, while the amounts actually added come from
                // SetSupply's data.
                m_strBenefit = Language.Get("ingame_grenade") + " x2 / " + Language.Get("ingame_bullettime") + " x3";
			break;

			// Gun level and stage clear use the single third slot and hide the first two.
			case eSUPPLY.SUPPLY_GUNLEVEL_FIRST:

				//텍스트

				transform.FindChild("UI_Item1").renderer.enabled = false;
				transform.FindChild("UI_Item2").renderer.enabled = false;
				Renderer pOut1 = transform.FindChild("UI_Item3").renderer;
				pOut1.enabled = true;
				string path1 = "Textures/Supply/UI_supplies_01";
                Texture2D texture2D1 = (Texture2D)Resources.Load(path1);
				pOut1.material.mainTexture = texture2D1;

                m_strMent = Language.Get("popup_supplies_gunlevel");
                m_strBenefit = Language.Get("ingame_bullettime") + " x1";

			break;

			case eSUPPLY.SUPPLY_RANK_FIRST:
			if(m_sData.m_iValue2 == 4)	
			{

				//텍스트

				transform.FindChild("UI_Item3").renderer.enabled = false;

				string path2 = "Textures/Supply/UI_supplies_01";
                Texture2D texture2D2F = (Texture2D)Resources.Load(path2);
				transform.FindChild("UI_Item1").renderer.material.mainTexture = texture2D2F;

				path2 = "Textures/Supply/UI_supplies_02";
                Texture2D texture2D2L = (Texture2D)Resources.Load(path2);
				transform.FindChild("UI_Item2").renderer.material.mainTexture = texture2D2L;
			

                // For example, with set 3 the message is the rank1 text, a space, 3, then the
                // rank2 text.
                m_strMent = Language.Get("popup_supplies_rank1") + " " + GameManager.instance.Set.ToString() + Language.Get("popup_supplies_rank2");

                m_strBenefit = Language.Get("ingame_grenade") + " x1 / " + Language.Get("ingame_bullettime") + " x1";
			}
			break;

			case eSUPPLY.SUPPLY_STAGECLEAR:
			
				//텍스트
				transform.FindChild("UI_Item1").renderer.enabled = false;
				transform.FindChild("UI_Item2").renderer.enabled = false;
				Renderer pOut = transform.FindChild("UI_Item3").renderer;
				pOut.enabled = true;
				string path5 = "Textures/Supply/UI_supplies_03";
                Texture2D texture2D5 = (Texture2D)Resources.Load(path5);
				pOut.material.mainTexture = texture2D5;
				

				// This uses the current stage number the same way the rank message uses the set.
				m_strMent = Language.Get("popup_supplies_stage1") + " " + GameManager.instance.Stage.ToString() + Language.Get("popup_supplies_stage2");
                
                // Only the stage-clear case shows the real GP amount from the data.
                m_strBenefit = m_sData.m_iBonus_Gp.ToString() + " GP";
			break;
		}

        // Both texts are kept in fields so the share buttons can reuse them later.
        tTitle.SetText(m_strMent);
        tSubTitle.SetText(m_strBenefit);
	}
	
	private void Quit()
	{
		audio.clip = m_sndSelect;
		audio.Play();

		SetScript(false);
		
		//튜토리얼 일때
		if(eSUPPLY.SUPPLY_TUTORIAL_CLEAR == m_sData.m_eType)
		{
			//스테이지 선택창 
			GameManager.instance.Set = 1;
			// After the tutorial supply, the game scene is loaded at set 1, stage 1 instead of
			// returning to the control object.
			GameManager.instance.Stage = 1;
			Application.LoadLevel(GameSetting.instance.SCENE_GAME);
		}
		
		//팝업 킬때
		else 
		{
			//ingame
			m_objControl.SendMessage("SetPopUp");
		}
	}
	
    private void Update()
    {
		// Escape closes the popup the same way as the Ok button.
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
					// There is no return after Quit, so the Facebook and Twitter checks still run
					// but cannot match an object named Ok.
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

                        // With Test() true, the success handler runs at once without a social
                        // callback.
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

                        // Twitter gets only the supply message, not the title and benefit text
                        // sent to Facebook.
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
