/*
 * Shows a rank-up popup for the player's current experience level, with the rank icon, the rank
 * name and the bonus text, and lets the player share the rank on Facebook or Twitter. A
 * controlling screen passes itself in through SetControl and shows the popup with SetScript(true);
 * MissionManagerScript does this through SendMessage. Share results arrive either from
 * SocialNetworkingManager events or from the Android managers, and both routes lead to one success
 * method per network. Quit, reached from Escape or the OK button, sends SetPopUp back to the
 * controller and hides the popup.
 */
using UnityEngine;

public class GradePopUpScript : MonoBehaviour
{
  GameObject m_objControl;

  public AudioClip m_sndLevelUp;
  public AudioClip m_sndSelect;
  public AudioClip m_sndSns;
  
  private GameObject m_objFaceBook;
  private GameObject m_objTwitter;

  public GameObject m_objFeedBonus;

  void Start()
  {
    // Each share button is a grandchild with the same name as its parent, for example Facebook
    // under Facebook. If either child is missing, this line throws.
    m_objFaceBook = (((Transform)transform.FindChild("Facebook")).transform.FindChild("Facebook")).gameObject;
    m_objTwitter = (((Transform)transform.FindChild("Twitter")).transform.FindChild("Twitter")).gameObject;
    
    // The popup starts hidden, with its Update switched off, until a controller calls
    // SetScript(true).
    SetScript(false);
  }

  #region SnsEvent

    /// <summary>
    /// Handlers are added here and removed in OnDisable. Because SetScript(false) disables this
    /// component, share results that arrive while the popup is hidden are not handled.
    /// </summary>
    void OnEnable()
    {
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

    private void CompleteFaceBookFeed()
    {
      SuccccesFacebook();
    }
    
    private void CompleteTwitterFeed()
    {
      SuccesTwitter();
    }

    private void RequestSucceededFacebook()
    {
      SuccccesFacebook();
    }
    
    /// <summary>
    /// The response object is ignored, so any successful request counts as a completed post.
    /// </summary>
    private void RequestSucceededTwitter(object response)
    {
      SuccesTwitter();
    }
    
    /// <summary>
    /// If the Facebook bonus for the day has not been taken yet, a bonus prefab showing the amount
    /// is spawned and destroyed after two seconds. Otherwise only the share sound plays. In both
    /// cases GameManager records the feed and refreshes the Facebook button.
    /// </summary>
    private void SuccccesFacebook()
    {
      if(!GameManager.instance.HasFacebookDayBonus)
      {
        GameObject obj = (GameObject)Instantiate(m_objFeedBonus);

        GameManager.instance.SetFeedBonus(obj, GameManager.instance.GetFaceBookBonus());

        Destroy(obj, 2.0f);
      }
      else
      {
        audio.clip = m_sndSns;
        audio.Play();
      }
      
      GameManager.instance.CompleteFaceBookFeed();

      GameManager.instance.SetFaceBook(m_objFaceBook);
    }
    
    private void SuccesTwitter()
    {
    if(!GameManager.instance.HasTwitterDayBonus)
    {
      GameObject obj = (GameObject)Instantiate(m_objFeedBonus);

      GameManager.instance.SetFeedBonus(obj, GameManager.instance.GetTwitterBonus());
      
      Destroy(obj, 2.0f);
    }
    else
    {
      audio.clip = m_sndSns;
        audio.Play();
    }
    
    GameManager.instance.CompleteTwitterFeed();

    // SetTwitter is passed true after a post, while SetScript passes false when the popup opens.
    GameManager.instance.SetTwitter(m_objTwitter, true);
    }
  #endregion

  private void SetControl(GameObject objControl)
  {
    m_objControl = objControl;
  }

  private void SetScript(bool bOn)
  {
    // The component is looked up by its type name and resolves to this same script. Disabling it
    // stops Update and runs OnDisable.
    GradePopUpScript scScript = this.GetComponent("GradePopUpScript") as GradePopUpScript;
    scScript.enabled = bOn;
    
    GameManager.instance.SetView(gameObject, bOn);
    
    if(bOn)
    {
      transform.localPosition = new Vector3(0, 0, 10.0f);
    
      // Calling Stop before Play restarts the animation from its start, even if it was still
      // running.
      animation.Stop();
      animation.Play();
      
      audio.clip = m_sndLevelUp;
      audio.Play();
      
      SetTitleLevel();

      GameManager.instance.SetFaceBook(m_objFaceBook);
      GameManager.instance.SetTwitter(m_objTwitter, false);
    }
  }

  private void SetTitleLevel()
  {
    int iExp = GameManager.instance.UserExp;
    Level scLevel = GameManager.instance.GetLevel(iExp);

    GameObject objControl = ((Transform)transform.FindChild("UI_icon")).gameObject;
    
    // The icon texture is chosen by the level id. For example, iId 3 loads Textures/Level/Level_3.
    string strPath = "Textures/Level/Level_" + scLevel.iId.ToString();
    Texture2D tex2D = (Texture2D)Resources.Load(strPath);
    objControl.renderer.material.mainTexture = tex2D;
    
    ExText scTextLevel = ((Transform)transform.FindChild("Text_Lv")).GetComponent<ExText>();
    ExText scTextLevelBenefit = ((Transform)transform.FindChild("Text_LvBenefit")).GetComponent<ExText>();
    
    scTextLevel.SetText(Language.Get(scLevel.strLevel));
    
    // Only bonuses above zero are listed, and they are joined with " / ". For example, fPlusExp 10
    // and fPlusHealth 5 give the exp label +10% / the hp label +5%. If both are zero the benefit
    // text stays empty.
    string strBenefit = string.Empty;

    if(0 < scLevel.fPlusExp)
    {
      strBenefit += (Language.Get("stat_exp") + " +" + scLevel.fPlusExp.ToString() + "%");
    }
    
    if(0 < scLevel.fPlusHealth)
    {
      if(string.Empty != strBenefit)
      {
        strBenefit += " / ";
      }
        
      strBenefit += (Language.Get("sim_playershp") + " +" + scLevel.fPlusHealth.ToString() + "%");
    }

    scTextLevelBenefit.SetText(strBenefit);
  }

  private void Quit()
  {
      audio.clip = m_sndSelect;
      audio.Play();

    // m_objControl must already have been set through SetControl. Sending SetPopUp to it lets the
    // mission screen show its next queued popup or turn itself back on.
    m_objControl.SendMessage("SetPopUp");
    
    SetScript(false);
  }

  void Update()
  {
    if(Input.GetKeyDown(KeyCode.Escape))
      {
        Quit();
      
      return;
      }
      
    // Only the first touch is looked at, and only when it ends.
    if(0 < iPhoneToMouse.touchCount)
    {
      iPhoneToMouse.pos scTouch = iPhoneToMouse.GetTouch(0);
      if(TouchPhase.Ended == scTouch.phase)
      {
          RaycastHit scHit;

          Vector3 vPosition = (Vector3)scTouch.position;
          
          Ray ray = Camera.main.ScreenPointToRay(vPosition);

            if(Physics.Raycast(ray, out scHit))
          {
              if("UI_popup_ok" == scHit.collider.gameObject.name)
              {
                Quit();
              }
              
              if("Facebook" == scHit.collider.gameObject.name)
              {
                audio.clip = m_sndSelect;
                audio.Play();

            Level scCurrnetLevel = GameManager.instance.GetLevel(GameManager.instance.UserExp);
            string strPreFix = " in the iGunZombie";
            string strPostFix = "New Rank Achieved" + strPreFix;
            string strMessage = "I've Achieved " + scCurrnetLevel.strLevel + " Rank.";
            string strAnchor = "New Rank Bonus Applied.";

            GameManager.instance.FacebookFeed(FEEDMESSAGE.FEED_GRADE, strPostFix, strMessage, strAnchor);
 
            // In test mode the success handler is called at once, without waiting for a network
            // callback.
            if(GameManager.instance.Test())
            {
              CompleteFaceBookFeed();
            }
              }
              
              if("Twitter" == scHit.collider.gameObject.name)
              {
                audio.clip = m_sndSelect;
                audio.Play();
                
            Level scCurrnetLevel = GameManager.instance.GetLevel(GameManager.instance.UserExp);
            string strMessage = "I've Achieved " + scCurrnetLevel.strLevel + " Rank.";
            
            GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_GRADE, strMessage);
          
            if(GameManager.instance.Test())
            {
              CompleteTwitterFeed();
            }
              }
          }
      }
    }
  }
}
