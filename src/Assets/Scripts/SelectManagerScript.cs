/*
 * Drives a horizontally paged selection screen. Touch drags pan this object's transform between
 * LeftX and RightX. On release, a near-still touch is hit-tested against UI colliders; otherwise
 * the page snaps through MoveScorll and an animated Scroll. Update keeps a running clock and skips
 * input while a scroll is in flight. basicPosition is the resting spot of the current page, and
 * m_iObjective is the page index. OnDisable saves both, and a later InitPosition restores them.
 * Popups take input by disabling this component through SetScript, and re-enabling it reruns Init.
 */
using UnityEngine;
using System.Collections;

public class SelectManagerScript : MonoBehaviour 
{
	/// <summary>
	/// SetState uses this to choose the panels: SelectMenu shows the control bar and its scroll,
	/// while SelectGun shows the weapon popup and hides both.
	/// </summary>
	public enum SelectState
	{
		SelectMenu,
		SelectGun
	}
	SelectState m_eSelectState;

	/// <summary>
	/// Indices into m_arrSound for SetButton: element 0 is the off graphic and element 1 the on
	/// graphic.
	/// </summary>
	const int OFF_BUTTON = 0;
	const int ON_BUTTON = 1;

	public GameObject m_objControlWeaponPopUp;	//총기 팝업 오브젝트
	public GameObject m_objControlBar;
	public GameObject m_objControlBarScroll;

	bool bMoved;
	bool bTouchMoved;
	/// <summary>
	/// Horizontal drag distance in screen pixels since the touch began; deltaY is only ever reset
	/// to zero, so drags pan on x alone.
	/// </summary>
	float deltaX;
	float deltaY;
	/// <summary>
	/// Duration handed to Scroll, so the snap always takes about this long: a 480-unit gap with
	/// MovingTime 0.3 scrolls at 1600 units per second.
	/// </summary>
	public float MovingTime;
	Vector3 basicPosition;
	Vector2 touchPosition;
	float fUpPosition;

	/// <summary>
	/// Clamp bounds for both dragging and page targets; Init sets LeftX to 240, and RightX grows
	/// with IncreasePageCount.
	/// </summary>
	float LeftX;
	float RightX;
	public float MaxDeltaMoveX;
	int iCountPage;
	


	public AudioClip m_sndSelect;
	
	void FadeIn()
	{
		// The overlay starts at FADE_START and fades to FADE_END over 1.5 seconds.
		CameraFade m_sFade = GetComponent<CameraFade>();
		m_sFade.SetScreenOverlayColor(GameSetting.instance.FADE_START);
		m_sFade.StartFade( GameSetting.instance.FADE_END, 1.5f );
	}

	void SetState(SelectState sState)
	{
		switch(m_eSelectState)
		{
		case SelectState.SelectMenu:
			break;
		case SelectState.SelectGun:
			break;	
		}
		
		switch(sState)
		{
		case SelectState.SelectMenu:
			GameManager.instance.SetView(m_objControlBar, true);

			// Medal data is reinitialised before the control bar is told to redraw its medals.
			GameManager.instance.InitMedal();
			m_objControlBar.SendMessage("SetMedal");
			m_objControlBar.SendMessage("SetIndicate");

			GameManager.instance.SetView(m_objControlBarScroll, true);
			m_objControlBarScroll.SendMessage("SetNum", GameManager.instance.m_iObjective);
			break;
		case SelectState.SelectGun:
			GameManager.instance.SetView(m_objControlWeaponPopUp, true);

			// Disabling this component stops its Update, so taps behind the weapon popup are
			// ignored.
			SetScript(false);

			GameManager.instance.SetView(m_objControlBar, false);
			GameManager.instance.SetView(m_objControlBarScroll, false);
			break;	
		}
		
		m_eSelectState = sState;
	}

	void Init()
	{
		// Fixed starting resting position; LeftX and the resting y come from it before
		// InitPosition may replace it with the saved position.
		basicPosition = new Vector3(240.0f, -160.0f, -100.0f);
		LeftX = basicPosition.x;
		fUpPosition = basicPosition.y;

		// Read before InitPosition, whose restore branch checks it to pick SetMove.
		m_iObjective = GameManager.instance.m_iObjective;

		InitPosition();

		m_bScroll = false;
		m_bTouch = false;

		// Brings the sound button graphics in line with the stored sound flag.
		SetButton(m_arrSound, GameManager.instance.SoundOnOFF);

		GameManager.instance.SetView(m_objControlWeaponPopUp,false);

		GameManager.instance.m_DataAchievement.SetCurrentGunCollect();
	}

	/// <summary>
	/// Static, so it is shared by every instance and outlives this component; OnDisable and a gun
	/// tap write it, and InitPosition reads it back.
	/// </summary>
	public static Vector3 m_vLastPosition;
	
	void InitPosition()
	{
		// On the first entry, control goes to SelectStartScript with the current RightX, and this
		// component is disabled. StartSelect is then set, so every later entry takes the restore
		// branch instead.
		if( !GameManager.instance.StartSelect )
		{
			SelectStartScript m_sScript = GetComponent("SelectStartScript") as SelectStartScript;
			m_sScript.enabled = true;
			m_sScript.SendMessage("SetRightX",RightX);		
			m_sScript.SendMessage("OnEnable");
			
			SelectManagerScript sScript = GetComponent("SelectManagerScript") as SelectManagerScript;
			sScript.enabled = false;
			GameManager.instance.StartSelect = true;
			m_objControlBar.SendMessage("SetMove", true);

			// A page number of -1 is sent to the scroll indicator on first entry, before any page
			// is chosen.
			m_objControlBarScroll.SendMessage("SetNum", -1);

			// Purchase-based objectives are checked only on this first entry.
			ObjectiveUnLock();
		}
		else
		{
			transform.position = m_vLastPosition;
			
			// Pages 0 and 6 send SetMove true; every other page sends false.
			if(m_iObjective == 0)
				m_objControlBar.SendMessage("SetMove", true);
			else if(m_iObjective == 6)
				m_objControlBar.SendMessage("SetMove", true);
			else
				m_objControlBar.SendMessage("SetMove", false);
			
			basicPosition = m_vLastPosition;
			
			m_objControlBarScroll.SendMessage("SetNum", GameManager.instance.m_iObjective);
		}		
	}

	void Awake()
	{
		GameManager.instance.InitMedal();

		if(Application.platform == RuntimePlatform.IPhonePlayer)	//아이폰일때 윤회버튼 없애기
		{
			// Only first- and second-generation iPads hide the feedback button.
			if(iPhoneSettings.generation == iPhoneGeneration.iPad1Gen
			|| iPhoneSettings.generation == iPhoneGeneration.iPad2Gen)
			{
				GameObject objFeedBack = GameObject.Find("title_FeedBack").gameObject;
				GameManager.instance.SetView(objFeedBack, false);
			}
		}
	}
	
	void Start()
	{
		FadeIn();

		m_eSelectState = SelectState.SelectMenu;

		// The jailbreak check runs only on the iPhone player; Init runs last, after the fade and
		// state are set.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
			LogManager.instance.IsJainbreake ();
		}

		EtceteraAndroid.hideProgressDialog ();

		Init();
	}
		
		void OnEnable ()
		{
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
		}
	
		void OnDisable ()
		{
		
		// Saving the page index and resting position here is what lets InitPosition restore the
		// same page the next time this screen is entered.
		GameManager.instance.m_iObjective = m_iObjective;
		m_vLastPosition = basicPosition;
		GameSetting.instance.S_PRESCENE = "Select";
		
		// Unsubscribing here pairs with OnEnable, so SetScript's repeated toggling leaves at most
		// one handler attached.
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
		}

	void alertButtonClickedEvent( string positiveButton )
	{
			Debug.Log (positiveButton);

			// The clicked button is recognised by its localized label text, so the app quits only
			// when that text matches the quit-yes string.
			if( Language.Get("popup_quityes") == positiveButton)
			{
				Application.Quit ();
			}
	}

	void IncreasePageCount()
	{
		iCountPage++;
		// RightX = n·W − W/2; with W = 480 and n = 3, that gives 1440 − 240 = 1200.
		RightX = iCountPage * GameSetting.SCREEN_WIDTH - GameSetting.SCREEN_WIDTH / 2.0f;
	}
	
	void complete()
	{
		bMoved = false;
	}
	
	/// <summary>
	/// Running clock advanced in Update; touch start times are taken from it to detect quick
	/// flicks.
	/// </summary>
	float m_fTime;
	bool m_bScroll;
	float m_fScrollSpeed;
	float m_fTouchTime;
	/// <summary>
	/// Scroll direction, +1 or −1, set by MoveScorll or the snap-back branch before Scroll is
	/// called.
	/// </summary>
	int m_iDir;
	int m_iObjective;
	TextMesh m_txtObjective;
	
	void Scroll(float fTime)
	{
		// Ignored while a scroll is already running, so the first speed stays in force.
		if(m_bScroll)
			return;

		float fValue = (basicPosition.x - transform.position.x);
		float fabs = Mathf.Abs( fValue );

		m_bScroll = true;
		// Speed comes from the remaining gap, so every snap lasts fTime seconds: a 120-unit gap
		// with fTime 0.4 moves at 300 per second. A zero gap gives speed 0, and the next frame
		// stops at once because equality passes either stop test.
		m_fScrollSpeed = fabs / fTime;
	}

	void UpdateScroll()
	{
		if(m_bScroll)
		{
			Vector3 vPos = transform.position;
			vPos.x += m_fScrollSpeed * Time.deltaTime * m_iDir;
			
			// The stop test depends on direction; any overshoot is clamped to the resting x below.
			bool bStop = (m_iDir > 0) ? vPos.x >= basicPosition.x : vPos.x <= basicPosition.x;
			if( bStop )
			{
				m_bScroll = false;

				vPos.x = basicPosition.x;
			}
			
			transform.position = vPos;
		}
	}

	/// <summary>
	/// True from a touch's start to its end; an Ended phase without it returns early.
	/// </summary>
	bool m_bTouch;
	/// <summary>
	/// Minimum world distance a quick flick must cover to turn the page.
	/// </summary>
	public float m_fTouchMove;

	void SetPopUp()
	{
		// Goes through SetScript, so re-enabling also reruns Init.
		SetScript(true);
	}

	void SetScript(bool bOn)
	{
		// Only this script's own enabled flag is toggled; the control bar is handled by callers.
		SelectManagerScript m_sScript  = GetComponent("SelectManagerScript") as SelectManagerScript;
		m_sScript.enabled = bOn;
		if(bOn)
			Init();
	}
	
	void StarNextLevel(string strNextScene)
	{
		StartCoroutine(NextLevel(strNextScene));
	}
	
	void OnStart()
	{
		m_objControlBar.SendMessage("SetScript",true);
	}
	
	protected IEnumerator NextLevel(string strScene)
	{
		CameraFade m_sFade = GetComponent<CameraFade>();
		// The screen fades toward FADE_START over 0.3 seconds while the scene loads
		// asynchronously.
		m_sFade.StartFade(GameSetting.instance.FADE_START, 0.3f);
		
		AsyncOperation async = Application.LoadLevelAsync(strScene);
		yield return async;
		
	}
	
	void SetGunInformation(GameObject objGun)
	{
		// SelectGun disables this component and hides the bars before the gun info popup gets the
		// tapped object.
		SetState (SelectState.SelectGun);
		m_objPopUpGunInfo.SendMessage ("SetScript",true);
		m_objPopUpGunInfo.SendMessage ("OnStart",objGun);
	}
	
	public GameObject m_objOption;
	public PopUpScript m_sPopUpMessage;
	public GameObject m_objPopUpMedal;
	public GameObject m_objPopUpGunInfo;	//총기 정보 팝업
	public GameObject m_objObjective;
	public GameObject m_objFacebook;
	public GameObject[] m_arrSound;


	void ObjectiveUnLock()		//새로운 총기를 구입해서 달성 목표가 True로 바뀜.
	{

		////총기구입에 해당하는 목표확인하여 Notification 
		int iTotalWeapon = 0;
		// Counts purchases for the current set only; Set is 1-based, hence the −1.
		iTotalWeapon = GameManager.instance.GetGunPurchaseCount (GameManager.instance.Set - 1);
		
		// Walks four objective lists of the current set and completes each unfinished kind-7
		// objective whose threshold iValue1 is at most the purchase count. For example, a
		// threshold of 3 with 3 guns bought succeeds and shows a notification.
		for(int iSet = 0;iSet < 4;++iSet)
		{
			ArrayList m_arrObjective = GameManager.instance.GetArrayObjective(GameManager.instance.Set - 1, iSet);
			for(int jSet = 0; jSet < m_arrObjective.Count; ++jSet)
			{
				ObjectiveData iCurrentData = (ObjectiveData)m_arrObjective[jSet];
				if(iCurrentData.iKind == 7)
				{
					if(iCurrentData.Success ==false)
					{
						if(iCurrentData.iValue1 <= iTotalWeapon)
						{
							iCurrentData.Success = true;
							m_objObjective.SendMessage("NotificationObjective",Language.Get(iCurrentData.AddressStr));
						}
					}
				}
			}
		}

		// Set-wide objectives are settled before SetObjective checks the current group for a
		// medal.
		ObjectiveAllUnlock ();
		
		SetObjective();
	}

	//전체 총기에 관련된 목표를 처리한다. ex : 총기구입을 몇번하는등 총기 전체에 해당되는 목표 
	void ObjectiveAllUnlock()		
	{
		ArrayList[] arrObjective = GameManager.instance.TotalObjective();
		int iTotalWeapon = 0;
		// Purchase counts are summed over every set, e.g. 2 + 1 + 0 gives 3.
		for(int iGroup = 0;iGroup < arrObjective.Length;++iGroup)
			iTotalWeapon += GameManager.instance.GetGunPurchaseCount(iGroup);

		for(int iGroup = 0;iGroup < arrObjective.Length;++iGroup)
		{ 
			ArrayList arrObjectiveGroup = arrObjective[iGroup];	//iGroup번째 Set의 목표리스트
			// Three levels deep: set, then difficulty list, then objective; kind 8 uses the same
			// threshold test against the total.
			for(int iDifficuly = 0;iDifficuly < arrObjectiveGroup.Count; ++iDifficuly)
			{
				ArrayList arrObjectiveDifficuly = (ArrayList)arrObjectiveGroup[iDifficuly];	//iGroup번째 Set의 iDifficuly째 list
				for(int iObjective = 0;iObjective < arrObjectiveDifficuly.Count; ++iObjective)
				{
					ObjectiveData iCurrentData = (ObjectiveData)arrObjectiveDifficuly[iObjective];
					if(iCurrentData.iKind == 8)
					{
						if(iCurrentData.Success ==false)
						{
							if(iCurrentData.iValue1 <= iTotalWeapon)
							{
								iCurrentData.Success = true;
								m_objObjective.SendMessage("NotificationObjective",Language.Get(iCurrentData.AddressStr));

							}
						}
					}
				}
			}
		}

		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			int iNum = GameManager.instance.ReportGunCollect (iTotalWeapon);
			// A notification appears only when the report returns a positive count.
			if(0 < iNum)
			{
				m_objObjective.SendMessage("NotificationAchievement", iNum.ToString()+" firearms Collection ");
			}
		}
	}	

	void SetObjective()	//Group에 해당되는 3개의 objective가 모두 true이면 medal수여.포인트 지급.
	{
		bool bSuccess = true;
		// Group −1 requests the current group's objectives; any unfinished one clears bSuccess.
		ArrayList m_arrObjective = GameManager.instance.GetArrayObjective(GameManager.instance.Set - 1, -1);
		
		for(int i = 0;i < m_arrObjective.Count; ++i)
		{
			ObjectiveData dt = (ObjectiveData)m_arrObjective[i];
			
			if(dt.Success == false)
				bSuccess = false;
		}
		
		if(bSuccess)
		{
			int iSet = GameManager.instance.Set - 1;
			int iGroup = GameManager.instance.GetCurrentGroupNum(iSet);
			
			if( false == GameManager.instance.HasMedal(iSet, iGroup) )
			{
				m_objPopUpMedal.SendMessage("SetControl",gameObject);
				m_objPopUpMedal.SendMessage("SetScript",true);
				// This component stays disabled while the medal popup has control.
				SetScript(false);
				
				//메달 포인트 수급//
				ObjectiveData obDt = (ObjectiveData)m_arrObjective[0];
				if(0 < obDt.iGp)
					GameManager.instance.Gp += obDt.iGp;
				else if(0 < obDt.iExp)
					GameManager.instance.UserExp += obDt.iExp;
			}
		}
	}
	
	void UpdateInput()
	{	
		// Only the first touch is read.
		if(0 < iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
			
			
			if(touch.phase == TouchPhase.Began)
			{
				deltaX = 0;
				deltaY = 0;
				
				touchPosition = touch.position;
				m_fTouchTime = m_fTime;
								
				m_bTouch = true;
			}
			
			if(touch.phase == TouchPhase.Moved)
			{
				// A Moved phase that arrives without a Began starts the drag instead, so that
				// frame does not move anything.
				if( m_bTouch)
				{
					
					deltaX = (touch.position.x - touchPosition.x);
					
					Vector3 vDif, vPos = basicPosition;
					// The pixel offset becomes a world offset by differencing two
					// ScreenToWorldPoint results; dragging right gives a negative x, so this
					// object moves left.
					vDif = Camera.main.ScreenToWorldPoint(new Vector3(0, 0)) - Camera.main.ScreenToWorldPoint(new Vector3(deltaX, deltaY, 0));
					
					vPos.x += vDif.x;
					
					if(LeftX > vPos.x)
						vPos.x = LeftX;
					
					if(RightX < vPos.x)
						vPos.x = RightX;
					
					transform.position = vPos;
				}
				else
				{
					deltaX = 0;
					deltaY = 0;
					touchPosition = touch.position;
					m_fTouchTime = m_fTime;
					
					m_bTouch = true;
				}				
			}
					
						
			if(touch.phase == TouchPhase.Ended)
			{
				if( m_bTouch )
				{
					m_bTouch = false;
				}
				else
				{
					return;
				}
												
				float fDif = transform.position.x - basicPosition.x;
				
				// A release within 6 units of the resting position on both axes counts as a tap,
				// not a drag.
				if(6 > Mathf.Abs(fDif)) 
				{
					if( 6> Mathf.Abs(transform.position.y - basicPosition.y ))
					{
						RaycastHit hit;
						Ray ray = Camera.main.ScreenPointToRay((Vector3)touch.position);
						
						if(Physics.Raycast (ray, out hit))
						{
							if( hit.collider.CompareTag("Ui_Gun"))
							{		
								string strName = hit.collider.gameObject.name;
								GameManager.instance.strGun = strName;
								// The set is recorded from the current page before any lock
								// checks.
								GameManager.instance.Set = m_iObjective;	
								
								m_vLastPosition = basicPosition;
								
								GunData data = GameManager.instance.GetGunData(strName);
								
								// The gun is locked while the purchased set level is below its
								// category. The message shows PurchaseSet, and both the control
								// bar and this component are disabled until the popup returns
								// control.
								if( GameManager.instance.PurchaseSet < data.iCategory )
								{
									m_sPopUpMessage.SetControl(m_objControlBar);
									int iLevel = GameManager.instance.PurchaseSet;
									int iSetNum = data.iCategory;
									
									m_sPopUpMessage.SetEnable(true);
									string strMessage = Language.Get("popup_text01") + " " + iLevel.ToString() + Language.Get("popup_text02");
									m_sPopUpMessage.SetMessage(PopUpScript.eMessagePopUp.UnLock, strMessage);
									
									m_objControlBar.SendMessage("SetScript",false);
									SetScript(false);
								}
								else if( !GameManager.instance.CompleteLevel( data ) )
								{
									m_sPopUpMessage.SetControl(m_objControlBar);
									m_sPopUpMessage.SetEnable(true);
									// Difficulty 2 picks one message key, and every other
									// difficulty picks the other.
									string strAddress = (data.iDifficulty == 2) ? "popup_text05" : "popup_text06";
									m_sPopUpMessage.SetMessage(PopUpScript.eMessagePopUp.Stage,Language.Get(strAddress));
									
									m_objControlBar.SendMessage("SetScript",false);
									SetScript(false);
								}
								else
								{
									SetGunInformation(hit.collider.gameObject);
								}
								// Returning skips the page snapping below; branches without a
								// return fall through to it.
								return;						
							}
							else if("title_store" == hit.collider.gameObject.name)
							{
								StarNextLevel("Store");
								audio.clip = m_sndSelect;
								audio.Play();
								return;
							}
							else if("title_stats" == hit.collider.gameObject.name)
							{
								SetScript(false);
								m_objControlBar.SendMessage("PressedStat");
								audio.clip = m_sndSelect;
								audio.Play();
								return;
							}
							else if("title_option" == hit.collider.gameObject.name) 
							{
								SetScript(false);
								
								m_objControlBar.SendMessage("SetScript",false);
								// The option view receives this object so it can hand control
								// back.
								m_objOption.SendMessage("CreateView",gameObject);
								audio.clip = m_sndSelect;
								audio.Play();
							}
							else if("title_achievements" == hit.collider.gameObject.name)
							{
								audio.clip = m_sndSelect;
								audio.Play();
								LeaderBoardManager.instance.ShowAchievements();
							}
							else if("title_leaderboards" == hit.collider.gameObject.name) 
							{
								audio.clip = m_sndSelect;
								audio.Play();
								LeaderBoardManager.instance.ShowLeaderBoard();
							}
							else if("title_sound_off" == hit.collider.gameObject.name)
							{
								audio.clip = m_sndSelect;
								audio.Play();
								
								// Flips the global sound flag and swaps which button graphic
								// shows.
								GameManager.instance.SoundOnOFF = !GameManager.instance.SoundOnOFF;
								SetButton(m_arrSound, GameManager.instance.SoundOnOFF);
							}
							else if("title_Editor" == hit.collider.gameObject.name)
							{
								StarNextLevel("Test");
							}
							else if("title_Editor2" == hit.collider.gameObject.name)
							{
								StarNextLevel("Test");
							}
							else if("title_Facebook" == hit.collider.gameObject.name)
							{
								EtceteraAndroid.showWebView("iGun Zombie", "http://m.facebook.com/pages/iGun-Zombie/000000000000000");
							}
							else if("Like" == hit.collider.gameObject.name)
							{				
								EtceteraAndroid.showWebView("iGun Zombie", "http://m.facebook.com/pages/iGun-Zombie/000000000000000");
							}
							else if("FacebookLike" == hit.collider.gameObject.name)
							{				
								EtceteraAndroid.showWebView("iGun Zombie", "http://m.facebook.com/pages/iGun-Zombie/000000000000000");
								// Marks this indicator as seen and hides the tapped object so it
								// is not offered again.
								GameSetting.instance.SetIndicate("INDICATE_FACEBOOKLIKE",true);
								GameManager.instance.SetView(hit.collider.gameObject, false);
							}
							else if("Rate" == hit.collider.gameObject.name)
							{				
								EtceteraAndroid.resetAskForReview();
								EtceteraAndroid.askForReviewNow( "Please rate my app!", "It will really make me happy if you do...", "com.example.igunzombie");
							}
							else if("title_FeedBack" == hit.collider.gameObject.name)
							{	
								EtceteraAndroid.showEmailComposer( "feedback@example.com", "IGUN ZOMBIE FEEDBACK(Android)", string.Empty, true );
							}
							else if("UI_sim_option" == hit.collider.gameObject.name) 
							{				
								audio.clip = m_sndSelect;
								audio.Play();
								
								StartOprion();
								return;
							}
						}
					}
				}
				
				
				
				// The current y becomes the resting y, so only x snaps.
				basicPosition.y = transform.position.y;
				
				float fValue1 = Mathf.Abs(fDif);
				// The page turns when the drag exceeds half the screen width, or on a flick
				// released within 0.8 seconds that travels farther than m_fTouchMove. With width
				// 480, a 250-unit drag turns; a 100-unit flick in 0.5 seconds turns if
				// m_fTouchMove is 50.
				if( GameSetting.SCREEN_WIDTH / 2.0f < fValue1)
				{
					MoveScorll(fDif);
				}
				else if( m_fTime < m_fTouchTime + 0.8f && m_fTouchMove < fValue1)
				{
					MoveScorll(fDif);
				}
				else
				{
					// Otherwise the direction points back toward the unchanged resting x, and
					// Scroll snaps back.
					m_iDir = (basicPosition.x <= transform.position.x) ? -1 : 1;
				}
				
				// When MoveScorll has run, basicPosition is already the new page, so this scrolls
				// there.
				Scroll( MovingTime );
			}
		}
			
		
		// Escape opens the quit dialog; alertButtonClickedEvent handles the answer.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
				EtceteraAndroid.showAlert( Language.Get("popup_quit"), Language.Get("popup_quittext"), Language.Get("popup_quityes"), Language.Get("popup_quitno") );
				return;
		}
	}
	
	void StartOprion()
	{
		// The general option tab is chosen before the view is created, and input here is disabled.
		GameManager.instance.m_bSelectOption = GameManager.EOption.Option_General;
		SetScript(false);
		m_objOption.SendMessage("CreateView",gameObject);
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_fTime += Time.deltaTime;
		
		// While a scroll runs, input is skipped entirely, including Escape.
		if(m_bScroll)
		{
			UpdateScroll();
			return;
		}

		UpdateInput();
	}

	void MoveScorll(float fDifValue)
	{
		// A positive offset means this object sits right of its rest, giving the next page (+1).
		m_iDir = (0 < fDifValue) ? 1 : -1;
		
		m_iObjective += m_iDir;
		m_objControlBarScroll.SendMessage("SetNum",m_iObjective);

		// Page 0 updates the scroll number but not the set label.
		if(m_iObjective != 0)		//적용하지 않는 경우이다.
		{
			m_objControlBar.SendMessage("SetSetNum",m_iObjective);
		}	

		// The new resting x is one screen width away, clamped: from 240 with width 480 and
		// direction +1, the result is 720 unless it exceeds RightX.
		Vector3 vPos = basicPosition + new Vector3(GameSetting.SCREEN_WIDTH*m_iDir, 0);
		
		if(LeftX > vPos.x)
			vPos.x = LeftX;

		if(RightX < vPos.x)
			vPos.x = RightX;
		
		basicPosition = vPos;
	
		// A resting x below 500 or above 3000 sends SetMove true; for example, 240 sends true and
		// 720 sends false.
		if(500 > basicPosition.x)
		{	
			m_objControlBar.SendMessage("SetMove", true);
		}
		else if(3000 < basicPosition.x)
		{
			m_objControlBar.SendMessage("SetMove", true);
		}
		else
			m_objControlBar.SendMessage("SetMove", false);
	}
	
	void SetButton(GameObject[] arrButton, bool bOn)
	{
		// Exactly one of the two renderers shows; the array needs at least two elements.
		if(bOn)
		{
			arrButton[OFF_BUTTON].renderer.enabled = false;
			arrButton[ON_BUTTON].renderer.enabled = true;
		}
		else
		{
			arrButton[OFF_BUTTON].renderer.enabled = true;
			arrButton[ON_BUTTON].renderer.enabled = false;				
		}
	}
}
