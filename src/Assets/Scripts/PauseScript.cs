/*
 * Drives the in-game pause panel: OnStart freezes time, shows an ad banner, fills the stage label
 * and either the hell-mode kill counts or the mission objectives and medal, then syncs the sound
 * switch and the medal collection. The component enables itself only while paused, so Update's
 * Escape and touch handling and the leaderboard subscription made in OnEnable are active only
 * then. Touches by the first finger are raycast through the UI camera and dispatched by collider
 * name to resume, restart, go to missions, open options or toggle sound. UnPause reverses OnStart:
 * it restores time, moves the panel away, sends Play to the manager object, destroys the mission
 * medal and removes the banner.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/*******************************
	일시정지시 작동
*******************************/
public class PauseScript : MonoBehaviour
{
    const float TEXT_HEIGHT = -72.0f;

    /// <summary>
    /// Indices into a two-element switch array such as m_arrSound: slot 0 holds the off graphic and
    /// slot 1 the on graphic, as SetButton reads them.
    /// </summary>
    const int OFF_BUTTON = 0;
    const int ON_BUTTON = 1;

    /// <summary>
    /// Receives a Play message from UnPause when the game resumes.
    /// </summary>
    public GameObject m_objManager = null;


    /*************
	ComtrolOption
	*************/
    public Camera m_cUiManager = null;
    /// <summary>
    /// Receives a CreateView message, with this pause object as its argument, when the option
    /// button is touched.
    /// </summary>
    public GameObject m_objControlOption = null;


    /// <summary>
    /// Medal instance created by SetMissionTitle under MedalPosition and destroyed again in
    /// UnPause, so each pause builds a fresh copy.
    /// </summary>
    private GameObject m_objMedal = null;		//미션팝업 메달 오브젝트
    private GameObject m_objMissionTitle = null;	//미션 타이틀
    private GameObject m_objHellTitle = null;		//헬모드 타이틀
    /// <summary>
    /// Parent of the medal collection children named Medal1_1 to Medal5_4 that SetMedal shows or
    /// hides.
    /// </summary>
    public GameObject m_objMedalGroup = null;	//전체 메달그룹


    private bool m_bNetWork;
    /// <summary>
    /// Filled by SetRank from leaderboard results; holds the last score whose category matched.
    /// </summary>
    private GameCenterScore m_MyScore = null;		//인게임 - 헬모드 랭킹 보기 - 점수 객체.

    /// <summary>
    /// Stored by SetHellKill and shown by OnStart as the current kill count when the stage is in
    /// hell mode; stays 0 if SetHellKill was never called.
    /// </summary>
    private int m_iHellKill = 0;				//헬모드 때의 킬 수

    //스위치 봉인
    public GameObject[] m_arrSound = null;		//스위치 저장 배열


    /// <summary>
    /// Text under the hell title that shows GameManager's best hell kill count; looked up once in
    /// Start.
    /// </summary>
    private ExText m_tHellKilled = null;			//헬모드 때의 킬 달성


    /// <summary>
    /// Disables the component first, which also removes the ad banner and, through OnDisable, the
    /// leaderboard subscription, so nothing pause-related runs until OnStart. Children named
    /// Contents and HellMode must exist, or the lookups throw.
    /// </summary>
    private void Start()
    {
        //초기 설정
        SetScript(false);

        m_bNetWork = false;


        //미션 타이틀 설정
        m_objMissionTitle = this.transform.FindChild("Contents").gameObject;
        m_objHellTitle = this.transform.FindChild("HellMode").gameObject;
        m_tHellKilled = m_objHellTitle.transform.FindChild("TextWorldKilled").
            GetComponent<ExText>();
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable ties rank updates to the enabled state,
        // which SetScript switches together with the pause menu.
        GameCenterManager.scoresForPlayerIdLoaded += SetRank;
    }


    void OnDisable()
    {
        GameCenterManager.scoresForPlayerIdLoaded -= SetRank;
    }

    /// <summary>
    /// 플레이어 랭킹 세팅
    /// </summary>
    /// <param name="scores"></param>
	void SetRank(List<GameCenterScore> scores)
    {
        //리더보드 전체 리스트.
        foreach (GameCenterScore score in scores)
        {
            //리더보드 이름 확인하고 내 정보만 따오기.
            if ("1016387" == score.category)
            {
                // If several entries share the category, the last one in the list is kept.
                m_MyScore = score;
            }
        }
    }

    /// <summary>
    /// Requests the high score for the same category string that SetRank filters on, and only when
    /// the user is logged in; on platforms other than iPhone and Android no request is made.
    /// </summary>
    protected IEnumerator GetRank()
    {
        if (LeaderBoardManager.instance.IsUserLogIn())
        {
            //애플 리더보드
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                LeaderBoardManager.instance.GetHighScore("1016387");
            }
            //안드로이드
            else if (Application.platform == RuntimePlatform.Android)
            {
                //안드로이드는 한 프레임 지나야함.
                yield return null;
                int iHellKill = LeaderBoardManager.instance.GetHighScore("1016387");
            }
        }

        yield return null;
    }


    /// <summary>
    /// 일시정지 메뉴를 킬 때, 포스트 이펙트도 켬
    /// </summary>
    /// <param name="bOn"></param>
    void SetScript(bool bOn)
    {
        // Looks up this same component by name, so the enabled flag below turns this script's own
        // Update and OnEnable/OnDisable on and off.
        PauseScript cScript
            = this.GetComponent("PauseScript") as PauseScript;

        cScript.enabled = bOn;


        //일시정지 메뉴 나오면 애드몹 배너가 나오도록.
        if (bOn)
        {
            //유료 버전 방지.
            GameSetting.instance.DestoryAd();
            // On open the old banner is removed before a new one is requested; on close it is only
            // removed.
            GameSetting.instance.Ad(-70.0f, true);
        }
        else
        {
            //유료 버전 방지.
            GameSetting.instance.DestoryAd();
        }
    }

    /// <summary>
    /// 헬모드 킬 수 세팅
    /// </summary>
    /// <param name="iKill">이 게임의 현재 킬 수</param>
    void SetHellKill(int iKill)
    {
        m_iHellKill = iKill;
    }

    /// <summary>
    /// 일시정지 메뉴 화면에 보이기
    /// </summary>
    void OnStart()
    {
        //포스트 이펙트 시작 하도록.
        SetScript(true);

        // A timeScale of 0 stops time-scaled updates and physics steps while the menu is up;
        // UnPause and the scene-change buttons set it back to 1.
        Time.timeScale = 0.0f;//일시정지

        // Moves the panel into view; UnPause moves it back out to (0, 900, 0).
        this.transform.localPosition = new Vector3(0.0f, 0.0f, 87.0f);


        /***************
		스테이지 설정 
		***************/
        ExText cStageText = this.transform.FindChild("Text_NumStage")
            .GetComponent<ExText>();

        //헬모드
        if (30 < GameManager.instance.Stage)
        {
            // Stages above 30 count as hell mode: Stage 31 shows the hell label plus
            // CurrentHellWave, while Set 2 Stage 12 shows the set label followed by "2 - 12".
            cStageText.SetText(Language.Get("ingame_pausehell") + " " + GameManager.instance.CurrentHellWave.ToString());

            SetHellTitle(m_iHellKill);

            //랭킹 갱신.
            StartCoroutine(GetRank());
        }
        //미션
        else
        {
            cStageText.SetText(Language.Get("common_set") + " " + GameManager.instance.Set.ToString()
                               + " - " + GameManager.instance.Stage.ToString());

            SetMissionTitle();
        }

        //스위치 셋팅.
        SetButton(m_arrSound, GameManager.instance.SoundOnOFF);



        /*****************
		메달 설정 
		*****************/
        SetMedal();
    }


    /// <summary>
    /// Swaps the mission title for the hell title, hides the completion text and writes the current
    /// and best kill counts, each followed by the localized killed label.
    /// </summary>
    void SetHellTitle(int iCurrentHellKill)
    {
        GameManager.instance.SetView(m_objMissionTitle, false);
        this.transform.FindChild("Text_Complete").renderer.enabled = false;

        GameManager.instance.SetView(m_objHellTitle, true);

        //현재 킬수 보이기
        ExText cCurrentHellKill = m_objHellTitle.transform.FindChild("TextKilled")
            .GetComponent<ExText>();
        cCurrentHellKill.SetText(iCurrentHellKill.ToString() + " " + Language.Get("ingame_killed"));

        //최고 킬수 보이기
        m_tHellKilled.SetText(GameManager.instance.HellWaveMaxKill.ToString() + " " + Language.Get("ingame_killed"));
    }


    /// <summary>
    /// Shows the mission panel for the current set and attaches that set's medal, then either
    /// replaces the panel with the completion text when the set objective is cleared, or fills in
    /// the reward and each objective line with its pass or fail colouring.
    /// </summary>
    void SetMissionTitle()
    {
        GameManager.instance.SetView(m_objMissionTitle, true);
        GameManager.instance.SetView(m_objHellTitle, false);

        /*************
		메달 설정
		*************/
        int iSetNum = GameManager.instance.Set - 1;
        // Set is one-based, so iSetNum is the zero-based index GameManager expects.
        int iGroupNum = GameManager.instance.GetCurrentGroupNum(iSetNum);

        //현재 얻은 메달의 번호를 계산
        int iMedal_Stage = iSetNum + 1;
        int iMedal_Group = iGroupNum + 1;
        // Example: Set 2 with group index 0 loads Common/Medal/Medal2_1; the resource must exist,
        // or the cast and parenting below fail.
        string tFileName = "Common/Medal/Medal" + iMedal_Stage + "_" + iMedal_Group;


        m_objMedal = (GameObject)Instantiate(Resources.Load(tFileName));
        m_objMedal.transform.parent
            = m_objMissionTitle.transform.FindChild("MedalPosition").transform;
        // Scale and position are reset after reparenting so the medal sits exactly on
        // MedalPosition.
        m_objMedal.transform.localScale = new Vector3(1.0f, 1.0f);
        m_objMedal.transform.localPosition = Vector3.zero;
        m_objMedal.gameObject.layer = 9;

        //미션 완수 상태면
        if (GameManager.instance.IsClearSetObjective(GameManager.instance.Set - 1))
        {
            //기존 팝업 닫기
            GameManager.instance.SetView(m_objMissionTitle, false);

            //미션 완수 텍스트 출력
            this.transform.FindChild("Text_Complete").renderer.enabled = true;
        }
        else
        {
            this.transform.FindChild("Text_Complete").renderer.enabled = false;

            /*******************
			미션 정보 받아오기 
			*******************/
            ArrayList arrObjectiveData = GameManager.instance
                .GetArrayObjective(GameManager.instance.Set - 1, -1);

            //미션 보상 출력
            ObjectiveData cObjectiveData = ((ObjectiveData)arrObjectiveData[0]);
            // The reward comes from the first objective only, so the list must hold at least one
            // entry.
            ExText cExText = m_objMissionTitle.transform.FindChild("Text_MedalBenefit")
                .GetComponent<ExText>();

            // GP takes priority over experience; when both are zero the reward text stays empty.
            string tBenefit = string.Empty;
            if (0 < cObjectiveData.iGp)
            {
                tBenefit = "GP +" + cObjectiveData.iGp;
            }
            else if (0 < cObjectiveData.iExp)
            {
                tBenefit = Language.Get("stat_exp") + " +" + cObjectiveData.iExp;
            }

            cExText.SetText(tBenefit);


            //미션 텍스트 출력
            for (int iNum = 0; iNum < arrObjectiveData.Count; iNum++)
            {
                ObjectiveData cData = ((ObjectiveData)arrObjectiveData[iNum]);
                // Objective n maps to the children Text_Objective(n+1) and ObjectiveCheck(n+1), so
                // the panel needs at least as many such children as there are objectives.
                ExText cExTextObj = m_objMissionTitle.transform.FindChild("Text_Objective" + (iNum + 1))
                    .GetComponent<ExText>();

                // Only the address is set here; SetLanguageText at the end of the loop produces
                // the displayed text.
                cExTextObj.strAddress = cData.AddressStr;


                /*********************
				미션 완료/ 실패 체크 표시 
				*********************/
                Sprite cObjectiveCheck
                    = m_objMissionTitle.transform.FindChild("ObjectiveCheck" + (iNum + 1))
                        .GetComponent<Sprite>();

                //성공
                if (cData.Success)
                {
                    cObjectiveCheck.color = GameSetting.instance.OK_COLOR;
                    cObjectiveCheck.SetLeftPixel();
                    cExTextObj._defaultColor = GameSetting.instance.OK_OBJECTIVE;
                }
                else
                {
                    cObjectiveCheck.color = GameSetting.instance.NO_COLOR;
                    cObjectiveCheck.SetLeftPixel();
                    cExTextObj._defaultColor = GameSetting.instance.NO_OBJECTIVE;
                }

                cExTextObj.SetLanguageText();
            }
        }
    }

    //메달 설정 
    void SetMedal()
    {
        // Walks 5 sets by 4 groups, 20 medals in all (set index 1, group index 2 maps to
        // Medal2_3), and shows each only if GameManager reports it owned; names not found under
        // m_objMedalGroup are skipped.
        for (int iSetNum = 0; iSetNum < 5; iSetNum++)
        {
            for (int iGroupNum = 0; iGroupNum < 4; iGroupNum++)
            {
                int iMedal_Stage = iSetNum + 1;
                int iMedal_Group = iGroupNum + 1;
                bool bHas = GameManager.instance.HasMedal(iSetNum, iGroupNum);
                string tMedal = "Medal" + iMedal_Stage + "_" + iMedal_Group;


                /*********************
				해당되는 메달 확인하고 보여주기
				*********************/
                Transform frMed = m_objMedalGroup.transform.FindChild(tMedal);
                if (frMed)
                {
                    frMed.gameObject.renderer.enabled = bHas;
                }
            }
        }
    }

    //일시정지 해제
    void UnPause()
    {
        // These steps undo OnStart's freeze, placement, medal and ad banner.
        Time.timeScale = 1.0f;

        this.transform.localPosition = new Vector3(0.0f, 900.0f, 0.0f);

        // SendMessage needs a Play method on some component of m_objManager, otherwise Unity logs
        // an error.
        m_objManager.SendMessage("Play");

        //메달 파괴
        Destroy(m_objMedal);

        //포스트 이펙트 종료 하도록.
        SetScript(false);
    }


    /// <summary>
    /// Runs the scene change as a coroutine so the fade starts before the asynchronous load is
    /// awaited.
    /// </summary>
    void StarNextLevel(string strNextScene)
    {
        StartCoroutine(NextLevel(strNextScene));
    }

    protected IEnumerator NextLevel(string strScene)
    {
        //포스트 이펙트 종료 하도록.
        SetScript(false);

        //fade in
        m_cUiManager.gameObject.AddComponent<CameraFade>();
        CameraFade m_sFade = m_cUiManager.gameObject.GetComponent<CameraFade>();

        // Starts a 0.3 second fade from the configured start value, then begins loading the scene;
        // the coroutine finishes when the load completes.
        m_sFade.StartFade(GameSetting.instance.FADE_START, 0.3f);
        AsyncOperation async = Application.LoadLevelAsync(strScene);
        yield return async;
    }




    void Update()
    {
        // Runs only while the component is enabled, that is, while the pause menu is open.
        iPhoneToMouse.pos TestPos;

        //Esc 누르면 계속 플레이로 감.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Returning here means no touch is handled in the same frame as Escape.
            UnPause();
            return;
        }


			// Only the first touch, and only in its Began phase, is handled, so holding or
			// dragging does not repeat an action.
			if (0 < iPhoneToMouse.touchCount)
			{
				//터치 정보 받아오기
				TestPos = iPhoneToMouse.GetTouch(0);

				//터치 상태
				if (TestPos.phase == TouchPhase.Began)
				{
					//닿은 놈
					RaycastHit hit = new RaycastHit();
					Vector3 screenPos = (Vector3)TestPos.position;
					// The ray is cast from the UI camera, and the name of the hit collider's
					// GameObject selects the action.
					Ray ray = m_cUiManager.ScreenPointToRay(screenPos);
		
					//닿은 곳이 있으면.
					if (Physics.Raycast(ray, out hit))
					{
						//다시 시작
						if ("UI_pause_restart" == hit.collider.gameObject.name)
						{
						// Time must be unfrozen before leaving, since Time.timeScale keeps its
						// value across scene loads.
						Time.timeScale = 1.0f;
						StarNextLevel(GameSetting.instance.SCENE_GAME);
						}

						//미션 화면으로.
						if ("UI_pause_mission" == hit.collider.gameObject.name)
						{
							Time.timeScale = 1.0f;

							StarNextLevel("Mission");
						}

						//다시 해제
						if ("UI_pause_resume" == hit.collider.gameObject.name)
						{
							UnPause();
						}

						//설정
						if ("UI_pause_option" == hit.collider.gameObject.name)
						{
							// Disabling the component stops this menu's input handling and removes
							// the banner before the option view is created.
							SetScript(false);

							GameManager.instance.m_bSelectOption = GameManager.EOption.Option_Game;

							m_objControlOption.SendMessage("CreateView", gameObject);
						}

						//사운드 켜기
						if ("UI_pause_soundoff" == hit.collider.gameObject.name)
						{
							// Flips the stored sound setting and redraws the switch to match.
							GameManager.instance.SoundOnOFF = !GameManager.instance.SoundOnOFF;
							SetButton(m_arrSound, GameManager.instance.SoundOnOFF);
						}


					}//놈 검출
				}//클릭시 
			}//터치 카운트

    }



    /*******
    스위치 조절
    *******/
    private void SetButton(GameObject[] arrButton, bool bOn)
    {
        // Exactly one of the two graphics is visible: on shows slot ON_BUTTON and hides
        // OFF_BUTTON, off does the reverse; the array needs at least two entries.
        if (bOn)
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
