/*
 * Drives the mission select screen for the current gun and set. It builds 30 stage slots over
 * three horizontally scrolled pages, shows the gun's level and experience gauge and the hell wave
 * record and rank, and queues reward popups. Start does the setup in a fixed order and ends with
 * SetPopUp, which either hands input to a medal or unlock popup (disabling this script and the
 * bar) or enables this script. A popup given this object through SetControl, such as
 * GradePopUpScript, sends SetPopUp back when it closes. Update follows a single touch: a drag
 * moves the row, and a release either snaps a page through Scroll and AutoScroll or, for a tap,
 * raycasts to choose a button or a stage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MissionManagerScript : MonoBehaviour
{
    /// <summary>
    /// Width of one page of ten stages. Page positions, slot offsets and scroll targets all step by
    /// this amount.
    /// </summary>
    private const float SCROLL_INTERVAL = 480.0f;
    
    public GameObject m_objSmallItem;
    
    /// <summary>
    /// m_vLeft is the row's position before SetPosition moves it, which is page 0. m_vRight lies
    /// 1440 further right, three steps of 480, which is page 3.
    /// </summary>
    private Vector3 m_vLeft;
    private Vector3 m_vRight;
    Vector3 m_vMove;
    /// <summary>
    /// Position of the row when the current touch began. A drag is drawn as an offset from it, and
    /// Scroll aims one page away from it.
    /// </summary>
    Vector3 m_vBasePosition;
    
    private bool m_bScroll;
    private float m_fScrollSpeed;
    /// <summary>
    /// Scroll direction: +1 moves the row toward higher x, -1 toward lower x.
    /// </summary>
    private float m_fDir;

    /// <summary>
    /// m_fTime adds up frame time in Update. m_fTouchTime stores its value when a touch begins, so
    /// Scroll can spot a flick released within 0.8 seconds.
    /// </summary>
    private float m_fTouchTime;
    
    private Vector3 m_vTarget;
    
    /// <summary>
    /// A snap always takes this long whatever the distance, because Scroll sets the speed to
    /// distance divided by this value.
    /// </summary>
    private float m_fMoveTime = 0.15f;
    
    private float m_fTime;
    
    const float SMALLITEM_INTERVAL = 28.0f;
    
    /// <summary>
    /// Local position of the first small icon. Each further icon sits SMALLITEM_INTERVAL units to
    /// the left.
    /// </summary>
    Vector3 VSmallITem = new Vector3(207.5f, 53.5f, 15.0f);

    public AudioClip m_sndSelect;

    public GameObject m_objBar;
    public GameObject m_objBarScroll;

    public GameObject m_objMissionCleared;
    public GameObject m_objMissionPlay;
    public GameObject m_objLock;

    public GameObject m_objPopUpMessage;
    public GameObject m_objPopUpMedal;

    /// <summary>
    /// These flags only take effect when GameManager.instance.Test() is true; see TestPopUp.
    /// </summary>
    public bool bTestMedal;
    public bool bTestComplete;
    
    private TextMesh m_txtTotalHellWaveRank;
    
    /// <summary>
    /// Start x minus current x of the touch, so it is positive when the finger moves toward lower
    /// screen x.
    /// </summary>
    float fDeltaX;
    Vector2 touchPosition;
    
    /// <summary>
    /// Set when a touch is picked up through Began or a first Moved. A release is ignored unless
    /// this is set.
    /// </summary>
    bool m_bTouch;
    
    private int m_iMissionNum;
    
    ArrayList m_arrObjective;
    
    /// <summary>
    /// Queue of popups still to show, keyed "Medal" and "MissionComplete". SetPopUp serves Medal
    /// first.
    /// </summary>
    Dictionary<string, bool> m_arrPopUp = new Dictionary<string, bool>();

    /// <summary>
    /// Being static, this value survives scene loads. Start turns it into a queued MissionComplete
    /// popup and clears it.
    /// </summary>
    public static bool m_bMissionCompletePopUp = false;

  #region private functions

  private void MissionBack()
  {
    GameObject objControl = GameObject.Find("UI_mission_back").gameObject;

        // The background depends on the set number. For example, set 2 loads
        // Textures/BackGround/MissionBack2.
        string strPath = "Textures/BackGround/MissionBack" + GameManager.instance.Set.ToString();
    Texture2D tex2D = (Texture2D)Resources.Load(strPath);
    objControl.renderer.material.mainTexture = tex2D;
  }

  private void FadeIn()
  {
    CameraFade scFade = GetComponent<CameraFade>();
    
    scFade.SetScreenOverlayColor(GameSetting.instance.FADE_START);
    scFade.StartFade(GameSetting.instance.FADE_END, 1.5f);
  }

  private void Awake()
  {
    
  }

  private void SetMissionHell()
  {
    GameObject objControl = GameObject.Find("UI_mission_hell").gameObject;

        // The hell button is placed by platform. On Android its HellRank child is also hidden.
        // Other platforms keep the position from the scene.
        if(Application.platform == RuntimePlatform.IPhonePlayer)
    {
      objControl.transform.position =  new Vector3(1680, -192, -50.0f);
    }
    else if(Application.platform == RuntimePlatform.Android)
    {
      objControl.transform.position =  new Vector3(1710, -192, -50.0f);
      GameManager.instance.SetView(objControl.transform.FindChild("HellRank").gameObject, false);
    }

    TextMesh scText = GameObject.Find("Text_NumHell").GetComponent<TextMesh>();
    
    scText.text = GameManager.instance.HellWaveMaxKill.ToString();
    
    // The rank text starts empty. GetRank fills it on Android, and SetRank fills it when a Game
    // Center score list arrives.
    m_txtTotalHellWaveRank = GameObject.Find("Text_Rank").GetComponent<TextMesh>();
    m_txtTotalHellWaveRank.text = string.Empty;
  }

  #endregion

    void Start()
    {
        // Order matters: SetMissionHell must run before the login check, because it assigns
        // m_txtTotalHellWaveRank, which the else branch, GetRank and SetRank all write to.
        FadeIn();
    
        MissionBack();
    
        CreateStage();

    SetMissionHell();

    GunData scGunData = GameManager.instance.GetGunData(string.Empty);
    // Kills are loaded before Level and ExpRate are read below.
    scGunData.LoadKill();
    
    TextMesh scText = GameObject.Find("Text_WeaponName").GetComponent<TextMesh>();
    scText.text = GameManager.instance.strGun;
    
        TextMesh scTextWeapon = GameObject.Find("Text_NumWeaponLv").GetComponent<TextMesh>();
        // For example, level 3 of 10 shows "Lv. 3/10".
        scTextWeapon.text = "Lv. " + scGunData.Level.ToString() + "/" + scGunData.iMaxLevel.ToString();

    ExText objText = GameObject.Find("Text_Set").GetComponent<ExText>();
    objText.SetText(Language.Get("common_set") + " "+ GameManager.instance.Set.ToString());

    GameObject obj = (GameObject)Instantiate(Resources.Load("Sim_Guns/" + GameManager.instance.strGun));
    obj.transform.parent = GameObject.Find("GunPosition").transform;
    obj.transform.localPosition = new Vector3(0, 0, 0);
    
    obj.SendMessage("SetMissionSelectTitle");
    obj.BroadcastMessage("SetName", GameManager.instance.strGun);
    
    GameObject objControll = GameObject.Find("UI_mission_weaponguage").gameObject;
    
    // The gauge width is the scene's x scale multiplied by ExpRate. For example, x 2.0 with
    // ExpRate 0.25 becomes 0.5.
    Vector3 vScale = objControll.transform.localScale;
    float fValue = vScale.x;
    vScale.x = fValue * scGunData.ExpRate;
    objControll.transform.localScale = vScale;

    m_bScroll = false;

    SetPosition();
    
    m_bTouch = false;
    
    TextMesh scTextWeaphone = GameObject.Find("Text_Connect").GetComponent<TextMesh>();
    
    // From set 2 onward the tutorial button is deactivated and its renderers and colliders are
    // switched off.
    if(1 < GameManager.instance.Set)
    {
      GameObject objTutorial = GameObject.Find("Tutorial").gameObject;
      objTutorial.active = false;
      SetView(objTutorial, false);
    }

    if(LeaderBoardManager.instance.IsUserLogIn())
    {
      scTextWeaphone.text = string.Empty;

      StartCoroutine(GetRank());
    }
    else
    {
      m_txtTotalHellWaveRank.text = string.Empty;
    }
    
    if(m_bMissionCompletePopUp)
    {
      m_arrPopUp.Add("MissionComplete", true);
      
      m_bMissionCompletePopUp = false;
    }

    // The queue is filled by the saved flag, then SetObjective, then TestPopUp, before SetPopUp
    // reads it. The ContainsKey checks keep Add from throwing on a key that is already present.
    SetObjective();

    TestPopUp();
    
    SetPopUp();
    }
    
    /// <summary>
    /// On iPhone the return value is not used; SetRank fills the text when scoresForPlayerIdLoaded
    /// is raised. On Android it waits one frame and then writes the returned score directly.
    /// </summary>
    protected IEnumerator GetRank()
    {
      if(LeaderBoardManager.instance.IsUserLogIn())
      {
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
          LeaderBoardManager.instance.GetHighScore("1016387");
        }
        else if(Application.platform == RuntimePlatform.Android)
        {
          yield return null;
          
          int iHellKill = LeaderBoardManager.instance.GetHighScore("1016387");
          
          m_txtTotalHellWaveRank.text = iHellKill.ToString() + GameSetting.instance.GetRankString(iHellKill);
        }
      }
      
      yield return null;
    }

    private void SetObjective()
    {
    // Objectives are fetched for the zero-based set index, Set - 1. A medal is queued only when
    // every objective succeeded and the medal is not already owned. An empty list counts as
    // success.
    m_arrObjective = GameManager.instance.GetArrayObjective(GameManager.instance.Set - 1, -1);
      
      bool bSuccess = true;
      
      for(int i = 0; i < m_arrObjective.Count; i++)
      {
      ObjectiveData scData = (ObjectiveData)m_arrObjective[i];
        
        if(false == scData.Success)
        {
          bSuccess = false;
        }
      }
      
      if(bSuccess)
      {
      int iWeapon = GameManager.instance.Set - 1;
      int iSet = GameManager.instance.GetCurrentGroupNum(iWeapon);
        
        if(!GameManager.instance.HasMedal(iWeapon, iSet))
        {
          if(!m_arrPopUp.ContainsKey("Medal"))
          {
            m_arrPopUp.Add("Medal", true);
          }
        }
      }
    }
    
    private void TestPopUp()
    {
      if(GameManager.instance.Test())
      {
        if(bTestMedal)
        {
          if(!m_arrPopUp.ContainsKey("Medal"))
          {
            m_arrPopUp.Add("Medal", true);
          }
        }
        
        if(bTestComplete)
        {
          if(!m_arrPopUp.ContainsKey("MissionComplete"))
          {
            m_arrPopUp.Add("MissionComplete", true);
          }
        }
      }
    }

    /// <summary>
    /// Shows at most one popup per call. Medal is removed from the queue, so when that popup closes
    /// and calls back, MissionComplete is next. With nothing queued, this script and the bar are
    /// re-enabled.
    /// </summary>
    private void SetPopUp()
    {
      if(0 < m_arrPopUp.Count)
      {
        if(m_arrPopUp.ContainsKey("Medal"))
        {
          m_objPopUpMedal.SendMessage("SetControl", gameObject);
          m_objPopUpMedal.SendMessage("SetScript", true);
          
          SetScript(false);
          m_objBar.SendMessage("SetScript", false);
          
          m_arrPopUp.Remove("Medal");
          
        // The reward comes from the first objective: Gp if iGp is above zero, otherwise Exp if
        // iExp is above zero. For example, iGp 0 and iExp 50 add 50 experience. m_arrObjective
        // must hold at least one entry here.
        ObjectiveData scData = (ObjectiveData)m_arrObjective[0];
          
          if(0 < scData.iGp)
          {
            GameManager.instance.Gp = (GameManager.instance.Gp + scData.iGp);
          }
          else if(0 < scData.iExp)
          {
            GameManager.instance.UserExp = (GameManager.instance.UserExp + scData.iExp);
          }
        }
        else if(m_arrPopUp.ContainsKey("MissionComplete"))
        {
          // The unlock popup reports to the bar, not to this object. It names the next set; for
          // example, Set 2 shows "play 3 set".
          m_objPopUpMessage.SendMessage("SetControl", m_objBar);
          
          m_objPopUpMessage.GetComponent<PopUpScript>().SetMessage(PopUpScript.eMessagePopUp.UnLock, "Now, You can play " + (GameManager.instance.Set + 1).ToString() + " set");

          m_objPopUpMessage.SendMessage("SetEnable", true);

          m_objBar.SendMessage("SetScript", false);
          SetScript(false);
        }
      }
      else
      {
        SetScript(true);

        m_objBar.SendMessage("SetScript", true);
      }
    }

    private void SetPosition()
    {
        m_vLeft = transform.position;
        m_vRight = m_vLeft;
        m_vRight.x += 1440.0f;

    // The page is (LastStage - 1) / 10, with the stage clamped at zero. For example, LastStage 15
    // gives page 1 and shifts the row by 480, and LastStage 31 gives page 3, which equals
    // m_vRight.
    int stage = GameManager.instance.LastStage - 1;
      if(0 > stage)
      {
        stage = 0;
      }
      
    int numScrollArea = stage / 10;
      
        Vector3 vPosition = transform.position;
        vPosition.x += (SCROLL_INTERVAL * numScrollArea);
        transform.position = vPosition;

      m_objBar.SendMessage("SetMove", false);
      
      m_iMissionNum = numScrollArea;
      m_objBarScroll.SendMessage("SetNum", m_iMissionNum);
    }
    
    /// <summary>
    /// iCount is passed by reference and increased, so repeated calls lay icons out leftward. For
    /// example, iCount 2 places an icon at x 207.5 - 56 = 151.5.
    /// </summary>
    private void CreateSmallIcon(ref int iCount, int iIConCount, SItem Idata)
    {
      GameObject obj = (GameObject)Instantiate(m_objSmallItem);
  
  
      Vector3 vPositionIcon = VSmallITem;
      vPositionIcon.x -= (iCount * SMALLITEM_INTERVAL);

      obj.transform.parent = transform;
      obj.transform.localPosition = vPositionIcon;
      
      obj.renderer.material.mainTexture = GameSetting.instance.ItemIconTex(false, Idata.iType);
      
      GameSetting.instance.SetIconCount(Idata, obj);


      iCount = iCount + 1;
    }
    
  #region SnsEvent

  void OnEnable()
  {
    // Removing the handler before adding it stops it being registered twice. OnEnable runs again
    // every time SetScript re-enables this component.
    GameCenterManager.scoresForPlayerIdLoaded -= SetRank;
    GameCenterManager.scoresForPlayerIdLoaded += SetRank;
  }
  
  void OnDestroy()
  {
    GameCenterManager.scoresForPlayerIdLoaded -= SetRank;
    
    GameSetting.instance.S_PRESCENE = "mission";
  }

  void SetRank(List<GameCenterScore> scores)
  {
    foreach(GameCenterScore score in scores)
    {
      // Only scores with this category update the text. If several match, the last one wins.
      if("1016387" == score.category)
      {
        m_txtTotalHellWaveRank.text = score.rank.ToString() + GameSetting.instance.GetRankString(score.rank);
      }
    }
  }
  
  #endregion

  #region CallMethod
  private void SetScript(bool bOn)
  {
    // Disabling this component stops Update, so touch and scroll input is ignored while a popup is
    // open. Enabling removes any current ad and requests a new one; disabling only removes it.
    MissionManagerScript scScript = this.GetComponent("MissionManagerScript") as MissionManagerScript;
    scScript.enabled = bOn;
    
    if(bOn)
    {
      GameSetting.instance.DestoryAd();
      GameSetting.instance.Ad(35, false);
    }
    else
    {
      GameSetting.instance.DestoryAd();
    }
  }
  
   void StarNextLevel(string strNextScene)
    {
    if(strNextScene == "Select")
    {
      // The progress display is shown only when returning to the Select scene.
      GameSetting.instance.ProgressLoad();
    }


        StartCoroutine(NextLevel(strNextScene));
    }

    protected IEnumerator NextLevel(string strScene)
    {
    // Input is switched off first, so no further taps or scrolls are handled during the fade and
    // the load.
    SetScript(false);
        
        CameraFade cameraFade = GetComponent<CameraFade>();
    
    cameraFade.StartFade(GameSetting.instance.FADE_START, 0.3f);
      
        AsyncOperation async = Application.LoadLevelAsync(strScene);
        yield return async;
    }
    
  #endregion

    void CreateStage()
    {
      Vector3 vPosition = new Vector3(59.0f, -162.0f, -50.0f);
    
      int iWeapon = GameManager.instance.Set - 1;

      int iSuccessStage = 1;
    
      // Slot i sits on page i / 10, in column i % 5, and on the second row when i % 10 is 5 or
      // more. For example, i = 17 gives x = 59 + 180 + 480 = 719 and y = -162 - 71 = -233.
      for(int i = 0; i < 30; i++)
      {
      int iScrollAreaE = i / 10;
      int iColE = i % 5;
      int iRowE = i % 10;
        
        Vector3 vPositionE = vPosition;
        vPositionE.x += (iColE * 90.0f) + (iScrollAreaE * SCROLL_INTERVAL);
        
        if(5 <= iRowE)
        {
          vPositionE.y -= 71;
        }
    
      // Grades are looked up by stage number, i + 1. MissionScript slots get the same number
      // through SetStage.
      GRADE iGrade = (GRADE)GameManager.instance.GetStgageGrade(GameManager.instance.strGun, i + 1);

      GameObject objE;
      
        if(GRADE.GRADE_NON == iGrade)
        {
          objE = (GameObject)Instantiate(m_objMissionPlay, vPositionE, m_objMissionCleared.transform.rotation);
          
          if(iSuccessStage == i + 1)
          {
            TextMesh scText = objE.transform.FindChild("Text_NumArea").GetComponent<TextMesh>();
            scText.text = (i + 1).ToString();
          }
          else if(iSuccessStage < i + 1)
          {
            objE.transform.FindChild("Text_NumArea").active = false;
            
            GameObject objLock = (GameObject)Instantiate(m_objLock);
            
            objLock.transform.parent = objE.transform;
            objLock.transform.localPosition =  new Vector3(0.0f, 10.0f, -1f);
          }
        }
        else
        {
        // iSuccessStage becomes the stage after the last graded one seen so far. The ungraded
        // stage equal to it shows its number, and later ungraded stages get a lock. For example,
        // if stages 1 and 2 are graded, stage 3 is open and stage 4 onward is locked.
        iSuccessStage = i + 1 + 1;
          
          objE = (GameObject)Instantiate(m_objMissionCleared, vPositionE, m_objMissionCleared.transform.rotation);

          GameObject objGrade = objE.transform.FindChild("UI_mission_grade").gameObject;
            
          bool bSRank = false;
          if(GRADE.GRADE_S == iGrade)
          {
            bSRank = true;
          }
          
          // The grade particle plays only on an S grade.
          objE.transform.FindChild("GradeParticle").gameObject.GetComponent<ParticleEmitter>().enabled = bSRank;
            
        string strGradeE = "Textures/Grade/UI_result_grade" + GameManager.instance.GradeToString(iGrade);
          Texture2D texGradeE = (Texture2D)Resources.Load(strGradeE);
          objGrade.renderer.material.mainTexture = texGradeE;
            
          TextMesh scTextE = objE.transform.FindChild("Text_NumArea").GetComponent<TextMesh>();
          scTextE.text = (i + 1).ToString();
        }

        objE.SendMessage("SetStage", i + 1);
      }
    }

    private void SetView(GameObject objControl, bool bOn)
    {
      // GetComponentsInChildren includes the object's own Transform, so the root is switched along
      // with its children.
      Transform[] arrTransform = objControl.GetComponentsInChildren<Transform>();
        
      foreach(Transform transformNext in arrTransform)
      {
        if(transformNext.gameObject.renderer)
        {
          transformNext.gameObject.renderer.enabled = bOn;
        }
        
        if(transformNext.gameObject.collider)
        {
          transformNext.gameObject.collider.enabled = bOn;
        }
      }
    }

    /// <summary>
    /// m_bScroll keeps a running snap from being restarted. By default the direction follows which
    /// side of the base position the row was dragged to. A release within 0.8 seconds of the touch,
    /// away from a page edge (more than 2 units), uses the sign of fDeltaX instead. Either way the
    /// target is one full page from the base, so any drag past the tap threshold moves a page.
    /// </summary>
    void Scroll()
    {
      if(m_bScroll)
      {
        return;
      }
        
      m_bScroll = true;

      float fMod = Mathf.Abs(transform.position.x - m_vLeft.x) % SCROLL_INTERVAL;
      
      m_fDir = (transform.position.x > m_vBasePosition.x) ? 1.0f : -1.0f;

      if(m_fTouchTime + 0.8f > m_fTime && 2.0f < fMod)
      {
        if(0 < fDeltaX)
        {
          m_fDir = 1.0f;
        }
        else
        {
          m_fDir = -1.0f;
        }
      }

      m_vTarget = m_vBasePosition;
      
      if(1.0f == m_fDir)
      {
        m_vTarget.x += SCROLL_INTERVAL;
      }
      else
      {
        m_vTarget.x -= SCROLL_INTERVAL;
      }
      
      // The target is clamped between the first and last pages, and the direction is flipped to
      // match. For example, dragging past page 0 targets m_vLeft, and the row slides back.
      if(m_vLeft.x > m_vTarget.x)
      {
        m_vTarget.x = m_vLeft.x;
        m_fDir = 1.0f;
      }
      if(m_vRight.x < m_vTarget.x)
      {
        m_vTarget.x = m_vRight.x;
        m_fDir = -1.0f;
      }

      // Page index for the scroll bar. For example, a target of m_vLeft.x + 960 gives page 2.
      float fValue = (m_vTarget.x - m_vLeft.x) / SCROLL_INTERVAL;

      m_objBarScroll.SendMessage("SetNum", (int)fValue);
        
      // For example, from x 600 toward 960 the speed is 360 / 0.15 = 2400 units per second.
      m_fScrollSpeed = Mathf.Abs(m_vTarget.x - transform.position.x) / m_fMoveTime;
    }

    void AutoScroll()
    {
      if(m_bScroll)
      {
        Vector3 vPosition = transform.position;

        vPosition.x += (m_fScrollSpeed * Time.deltaTime * m_fDir);

        // The snap ends once a step passes the target, and the position is set exactly on the
        // target, so a long frame cannot leave the row overshooting.
        bool bScroll = (0 < m_fDir) ? (vPosition.x > m_vTarget.x) : (vPosition.x < m_vTarget.x); 
        if(bScroll)
        {
          m_bScroll = false;
          vPosition.x = m_vTarget.x;
        }
        
        transform.position = vPosition;
      }
    }
    
    private void Quit()
    {
      audio.clip = m_sndSelect;
      audio.Play();
      
      StarNextLevel("Select");
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
          {
            Quit();
          return;
          }
          
      m_fTime += Time.deltaTime;
      
      // While a snap is running, touches are not read at all.
      if(m_bScroll)
      {
        AutoScroll();
      }
      else
      {
        if(0 < iPhoneToMouse.touchCount)
        {
          iPhoneToMouse.pos scTouch = iPhoneToMouse.GetTouch(0);

          if(TouchPhase.Began == scTouch.phase)
          {
            fDeltaX = 0.0f;
            touchPosition = scTouch.position;
            
            m_vBasePosition = transform.position;
            
            m_bScroll = false;
            
            m_fTouchTime = m_fTime;
            
            m_bTouch = true;
          }
          
          if(TouchPhase.Moved == scTouch.phase)
          {
            if(m_bTouch)
            {
              // The row follows the drag: its x becomes the base plus fDeltaX.
              fDeltaX = touchPosition.x - scTouch.position.x;
              
              m_vMove = new Vector3(0.0f, 0.0f, 0.0f);
              m_vMove.x = fDeltaX;

              transform.position = m_vBasePosition + m_vMove;
            }
            else
            {
              fDeltaX = 0.0f;
              
              touchPosition = scTouch.position;
              
              m_vBasePosition = transform.position;
              
              m_bScroll = false;
              
              m_fTouchTime = m_fTime;
              
              m_bTouch = true;
            }
          }
          
          if(TouchPhase.Ended == scTouch.phase)
          {
            if(m_bTouch)
            {
              m_bTouch = false;
            }
            else
            {
              return;
            }
            
            RaycastHit scHit;
            
            Ray ray = Camera.main.ScreenPointToRay(scTouch.position);

            // Movement under 6 units counts as a tap and is raycast; anything larger snaps a page.
            if(6.0f > Mathf.Abs(fDeltaX))
            {
              if(Physics.Raycast(ray, out scHit))
              {
                if("UI_mission_quit" == scHit.collider.gameObject.name)
                {
                  Quit();
                }
                else if("UI_mission_hell" == scHit.collider.gameObject.name)
                {
                  audio.clip = m_sndSelect;
                  audio.Play();
                  
                  // Hell mode uses stage 31 for Stage and LastStage, so on return SetPosition
                  // opens page (31 - 1) / 10 = 3.
                  GameManager.instance.Stage = 31;
                  GameManager.instance.LastStage = 31;

                  StarNextLevel(GameSetting.instance.SCENE_GAME);
                }
                else if("Tutorial" == scHit.collider.gameObject.name)
                {
                  audio.clip = m_sndSelect;
                  audio.Play();

                  GameManager.instance.Stage = 0;
                  
                  StarNextLevel(GameSetting.instance.SCENE_GAME);
                }
                else if("HellRank" == scHit.collider.gameObject.name)
                {
                  audio.clip = m_sndSelect;
                  audio.Play();
                }
                else if(scHit.collider.CompareTag("MissionSlot"))
                {
                  audio.clip = m_sndSelect;
                  audio.Play();
                  
                  MissionScript scMission = scHit.collider.gameObject.GetComponent<MissionScript>();
                
                  int iStage = scMission.GetStage();

                  // The grade checked is that of the previous stage. The slot can be played if
                  // that value is not -1, or if it is stage 1 or stage 31. For example, stage 5
                  // checks stage 4.
                  int iGrade = GameManager.instance.GetStgageGrade(GameManager.instance.strGun, iStage - 1);
                  
                  if(-1 != iGrade || 1 == iStage || 31 == iStage)
                  {
                    // On the first play of set 1, the game starts at stage 0 instead of the chosen
                    // stage.
                    if((1 == GameManager.instance.MissionPlayCount) && (1 == GameManager.instance.Set))
                    {
                      GameManager.instance.Stage = 0;
                      
                      StarNextLevel(GameSetting.instance.SCENE_GAME);
                    }
                    else
                    {
                      scMission.Pressed();
                      
                      StarNextLevel(GameSetting.instance.SCENE_GAME);
                    }
                  }
                }
              }
            }
            else
            {
              Scroll();
            }
          }
        }
      }
    }
}
