/*
 * Shows the hell-wave result screen: kill count, the GP bonus earned for it, a six-row bonus table
 * with the reached tier highlighted, and buttons to share the score on Facebook or Twitter. Start
 * looks up the two share-button objects and then calls SetScript(true), which plays the intro,
 * fills in the numbers and refreshes both share markers. Update turns a finished first touch into
 * a raycast and acts on the name of the collider hit. Share success reaches the script through
 * platform events subscribed in OnEnable; each network's events end in one shared success method,
 * which grants that network's day bonus or plays a sound and then tells GameManager the feed is
 * done.
 */
using UnityEngine;
using System.Xml.Serialization;

public class HellWaveRewardScript : MonoBehaviour
{
	// 컨트롤 오브젝트
	private GameObject m_objControl;
	
	public AudioClip m_sndHellReward;
	public AudioClip m_sndSelect;
	public AudioClip m_sndSns;

	private GameObject m_objFaceBook;
	private GameObject m_objTwitter;

	public GameObject m_objFeedBonus;

	public Color COLOR_EMPTY_GP = new Color(1.0f, 1.0f, 1.0f, (100.0f / 255.0f));
	public Color COLOR_SELECT_GP = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	
	public Color COLOR_EMPTY_TEXTGP = new Color(1.0f, (200.0f / 255.0f), 0.0f, (100.0f / 255.0f));
	public Color COLOR_SELECT_TEXTGP = new Color(1.0f, (200.0f / 255.0f), 0.0f, 1.0f);
	
	public Color COLOR_EMPTY_TEXTKILL = new Color(1.0f, 0.0f, 0.0f, (100.0f / 255.0f));
	public Color COLOR_SELECT_TEXTKILL = new Color(1.0f, 0.0f, 0.0f, 1.0f);

	// Use this for initialization
	void Start ()
	{
		// Each button is a child named like its parent ("Facebook/Facebook", "Twitter/Twitter");
		// these inner objects are what GameManager's SetFaceBook and SetTwitter receive.
		m_objFaceBook = transform.FindChild("Facebook").transform.FindChild("Facebook").gameObject;
		m_objTwitter = transform.FindChild("Twitter").transform.FindChild("Twitter").gameObject;

		SetScript( true );
	}

	void OnEnable()
	{
		// Subscriptions are paired with removals in OnDisable, so turning the script off through
		// SetScript(false) also stops share callbacks from reaching it.
		SocialNetworkingManager.facebookDialogCompleted += CompleteFaceBookFeed;
		SocialNetworkingManager.twitterPost += CompleteTwitterFeed;

		FacebookAndroidManager.dialogDidSucceedEvent += RequestSucceededFacebook;
		TwitterAndroidManager.requestSucceededEvent += RequestSucceededTwitter;
	}

	void OnDisable()
	{
		SocialNetworkingManager.facebookDialogCompleted -= CompleteFaceBookFeed;
		SocialNetworkingManager.twitterPost -= CompleteTwitterFeed;	

		FacebookAndroidManager.dialogDidSucceedEvent -= RequestSucceededFacebook;
		TwitterAndroidManager.requestSucceededEvent -= RequestSucceededTwitter;
	}

	void CompleteFaceBookFeed()
	{
		// Both Facebook events, the dialog completion and the Android success, end here, so the
		// same result handling runs whichever one fires.
		SuccccesFacebook ();
	}
	
	void CompleteTwitterFeed()
	{
		SuccesTwitter();
	}

	void RequestSucceededFacebook()
	{
		SuccccesFacebook();
	}
	
	void RequestSucceededTwitter(object response)
	{
		SuccesTwitter();
	}

	void SuccccesFacebook()
	{
		// The day-bonus flag is read before GameManager.CompleteFaceBookFeed is called, so it
		// shows the state from before this share. When it is false, a feed-bonus object is
		// spawned, filled with the Facebook bonus and destroyed after 2 seconds.
		if(GameManager.instance.HasFacebookDayBonus == false)
		{
			GameObject objFeedBonus = ((GameObject)Instantiate(m_objFeedBonus));
			
			GameManager.instance.SetFeedBonus(objFeedBonus, GameManager.instance.GetFaceBookBonus());
			Destroy(objFeedBonus, 2.0f);
		}
		else
		{
			// 소리
			audio.clip = m_sndSns;
			audio.Play();
		}

		// 플래그 세팅
		GameManager.instance.CompleteFaceBookFeed();

		// 체크
		GameManager.instance.SetFaceBook(m_objFaceBook);
	}

	void SuccesTwitter()
	{
		// Same flow as the Facebook path, using the Twitter flag and bonus amount.
		if(GameManager.instance.HasTwitterDayBonus == false)
		{
			GameObject objFeedBonus = ((GameObject)Instantiate(m_objFeedBonus));
			
			GameManager.instance.SetFeedBonus(objFeedBonus, GameManager.instance.GetTwitterBonus());
			Destroy(objFeedBonus, 2.0f);
		}
		else
		{
			// 소리
			audio.clip = m_sndSns;
			audio.Play();
		}
		
		// 플래그 세팅
		GameManager.instance.CompleteTwitterFeed();

		// 체크
		GameManager.instance.SetTwitter(m_objTwitter, true);
	}

	/******************************************************************************

	  함수 : SetControl
	  설명 : 컨트롤 타워 세팅
	  인자 : objControl - 컨트롤
	  반환 : 없음.
	  수정 : 2012-10-10
	
	******************************************************************************/
	void SetControl(GameObject objControl)
	{
		m_objControl = objControl;
	}
	
	/******************************************************************************
	
	  함수 : SetScript
	  설명 : 스크립트 온오프
	  인자 : bOn - true : on, false : off
	  반환 : 없음.
	  수정 : 2012-10-10
	
	******************************************************************************/
	void SetScript(bool bOn)
	{
		// Looks up this script's own component by name and sets its enabled state, which also
		// switches Update and the event subscriptions on or off.
		HellWaveRewardScript _script = (HellWaveRewardScript)GetComponent("HellWaveRewardScript");
		_script.enabled = bOn;

		GameManager.instance.SetView(gameObject, bOn);

		if( bOn )
		{
			// 위치
			transform.localPosition = new Vector3( 0, 0, 10.0f );

			// Stopping before playing restarts the animation from its start, even if it was
			// already running.
			animation.Stop();
			animation.Play();

			// 소리
			audio.clip = m_sndHellReward;
			audio.Play();

			// 초기화
			SetTitleLevel();

			
			GameManager.instance.SetFaceBook(m_objFaceBook);
			GameManager.instance.SetTwitter(m_objTwitter, false);
		}
	}

	/// <summary>
	/// Turns a kill count into a bonus tier from 0 to 6. The first threshold met, checked from the
	/// highest down, decides it: 750 kills fails 3000, 2000 and 1000 and meets 500, giving 3. Fewer
	/// than 100 kills gives 0.
	/// </summary>
	int ClearCount(int iKill)
	{
		int iClear = 0;

		if( 3000 <= iKill )
		{
			iClear = 6;
		}
		else if( 2000 <= iKill )
		{
			iClear = 5;
		}
		else if( 1000 <= iKill )
		{
			iClear = 4;
		}
		else if( 500 <= iKill )
		{
			iClear = 3;
		}
		else if( 300 <= iKill )
		{
			iClear = 2;
		}
		else if( 100 <= iKill )
		{
			iClear = 1;
		}

		return iClear;
	}

	/******************************************************************************
	 
	  함수 : SetTitleLevel
	  설명 : 총 타이틀, 레벨 초기화
	  인자 : 없음.
	  반환 : 없음.
	  수정 : 2012-09-09
	 
	******************************************************************************/
	void SetTitleLevel()
	{
		int iKill = GameManager.instance.CurrentHellKill;

		// 킬 카운트
		GameObject objBenefit = transform.FindChild("Benefit").gameObject;
		objBenefit.transform.FindChild("Text_Killed").GetComponent<ExText>().SetText(iKill.ToString()+" KILLED");

		int iGp = GameManager.instance.HellClearBonusGp(iKill);
		transform.FindChild("Text_NumGpPlus").GetComponent<TextMesh>().text = "+" + iGp.ToString();
		GameManager.instance.Gp += iGp;
		objBenefit.transform.FindChild("Text_NumGp").GetComponent<TextMesh>().text = GameManager.instance.Gp.ToString();

		// 보너스 리스트
		GameObject objBonusList = transform.FindChild("Text_BonusList").gameObject;
		GameObject objBack = objBonusList.transform.FindChild("BonusBack").gameObject;
		int iClearCount = ClearCount(iKill);
		// Every row is first drawn in the faint empty colours, then only the row whose step equals
		// the tier is redrawn bright with its backing shown. Rows run from 1 to 6, so tier 0
		// leaves all six faint.
		for( int i = 0; i < 6; i++ )
		{
			int iStep = i + 1;
			// Child names carry the step number, for example BonusBack3, Gp3, Text_Gp3 and
			// Text_Kill3 for step 3.
			string strBack = "BonusBack" + iStep.ToString();
			string strBonus = "Gp" + iStep.ToString();
			string strTextGp = "Text_Gp" + iStep.ToString();
			string strTextKill = "Text_Kill" + iStep.ToString();

			// 기본
			objBack.transform.FindChild(strBack).renderer.enabled = false;
			objBonusList.transform.FindChild(strBonus).GetComponent<Sprite>().SetColor(COLOR_EMPTY_GP);
			objBonusList.transform.FindChild(strTextGp).renderer.material.color = COLOR_EMPTY_TEXTGP;
			objBonusList.transform.FindChild(strTextKill).renderer.material.color = COLOR_EMPTY_TEXTKILL;

			// 선택
			if( iClearCount == iStep )
			{
				objBack.transform.FindChild(strBack).renderer.enabled = true;
				objBonusList.transform.FindChild(strBonus).GetComponent<Sprite>().SetColor(COLOR_SELECT_GP);
				objBonusList.transform.FindChild(strTextGp).renderer.material.color = COLOR_SELECT_TEXTGP;
				objBonusList.transform.FindChild(strTextKill).renderer.material.color = COLOR_SELECT_TEXTKILL;
			}
		}
	}

	/******************************************************************************
	
	  함수 : Update
	  설명 : 핸드폰용 터치 . . . 마우스 대신 . . .
	  인자 : 없음.
	  반환 : 없음.
	  수정 : 2012-09-09
	
	******************************************************************************/
	void Update()
	{
		//터치 체크
		if (iPhoneToMouse.touchCount > 0)
		{
			iPhoneToMouse.pos firstTouch = iPhoneToMouse.GetTouch(0);
			if (firstTouch.phase == TouchPhase.Ended)
			{
				//이펙트 체크
				RaycastHit sHit;
				Vector3 vMousePos = (Vector3)firstTouch.position;
				
				Ray ray = Camera.main.ScreenPointToRay(vMousePos);
				if (Physics.Raycast(ray, out sHit))
				{
					// The checks below are separate ifs keyed on the name of the collider that was
					// hit, so one tap acts on only one button.
					if("UI_popup_ok" == sHit.collider.gameObject.name )
					{
						Application.LoadLevel("mission");	
						// The script turns itself off after the "mission" scene load is requested.
						SetScript( false );
					}
					
					if( "Facebook" == sHit.collider.gameObject.name )
					{	
						int iKillCount = GameManager.instance.CurrentHellKill;

						// 소리
						audio.clip = m_sndSelect;
						audio.Play();

						string strHeadLine = "Hell Wave Score";
						string strMessage = "I Killed " + iKillCount.ToString()+" Zombies in the Hell Wave!";
						// The link argument holds the cleared-wave text rather than a URL.
						string strLink = "Cleared Wave: " + GameManager.instance.CurrentHellWave.ToString();

						GameManager.instance.FacebookFeed(FEEDMESSAGE.FEED_HELL, strHeadLine, strMessage, strLink);

						//테스트용이면
						if( GameManager.instance.Test() )
						{
							CompleteFaceBookFeed();
						}
					}
					
					if( "Twitter" == sHit.collider.gameObject.name )
					{
						int iKillCount = GameManager.instance.CurrentHellKill;
						
						// 소리						
						audio.clip = m_sndSelect;
						audio.Play();

						string strMessage = "I Killed " + iKillCount.ToString()+" Zombies in the Hell Wave!";
						
						GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_HELL, strMessage);

						//테스트용이면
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
