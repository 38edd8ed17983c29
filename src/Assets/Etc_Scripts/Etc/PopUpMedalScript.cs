/*
 * Shows the medal earned for the current set and objective, along with its reward, and lets the
 * player share it on Facebook or Twitter. Start builds the medal and then hides and disables the
 * popup at once. SetScript(true) later shows it, restarts its animation, refreshes the share
 * buttons and shows an ad. Share results arrive through four SDK events that are subscribed only
 * while the component is enabled, and they all lead into two success handlers. Quit returns
 * control through SetPopUp, reloads objective data and reports the medal count to a leaderboard.
 */
using UnityEngine;
using System.Collections;

public class PopUpMedalScript : MonoBehaviour {
	
	//누르는 오브젝트 처리를위해
	private GameObject m_objControl;
	private ArrayList m_arrObjective;
	public AudioClip m_sndLevelUp;
	public AudioClip m_sndSelect;
	public AudioClip m_sndSns;
	public Vector3 m_firstPostion = new Vector3(0f,0f,10f);
	
	private GameObject m_objMedal;
	
	private GameObject m_objFaceBook;
	private GameObject m_objTwitter;
	public GameObject m_objFeedBonus;
	
	/// <summary>
	/// 1-based set and objective numbers, filled in by SetTitle and used in the share messages.
	/// </summary>
	private int m_iSet = 0;
	private int m_iObjective = 0;
	
	private void Start () {
		
		m_objFaceBook = transform.FindChild("Facebook").transform.FindChild("Facebook").gameObject;
		m_objTwitter = transform.FindChild("Twitter").transform.FindChild("Twitter").gameObject;
		
		// Disabling here fires OnDisable, so the SDK events stay unsubscribed until
		// SetScript(true) re-enables the component and OnEnable subscribes again.
		SetScript(false);
		SetTitle();
	}
	
	void OnEnable () 
    {
		SocialNetworkingManager.facebookDialogCompleted += CompleteFaceBookFeed;
		SocialNetworkingManager.twitterPost 			+= CompleteTwitterFeed;
		FacebookAndroidManager.dialogDidSucceedEvent 	+= RequestSucceededFacebook;
		TwitterAndroidManager.requestSucceededEvent 	+= RequestSucceededTwitter;
	}
	
	private void OnDisable()
	{
		SocialNetworkingManager.facebookDialogCompleted -= CompleteFaceBookFeed;
		SocialNetworkingManager.twitterPost 			-= CompleteTwitterFeed;
		FacebookAndroidManager.dialogDidSucceedEvent 	-= RequestSucceededFacebook;
		TwitterAndroidManager.requestSucceededEvent 	-= RequestSucceededTwitter;	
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
	
	private void RequestSucceededTwitter( object response )
	{
		SuccesTwitter();
	}
	
	private void SuccccesFacebook()
	{		
		// The first successful share of the day spawns a bonus effect that lives 2 seconds; later
		// shares only play m_sndSns. The completion is recorded either way, and the button is
		// refreshed afterwards.
		if(!GameManager.instance.HasFacebookDayBonus)
		{
			GameObject objFeedBonus = Instantiate(m_objFeedBonus) as GameObject;
			
			GameManager.instance.SetFeedBonus(objFeedBonus,GameManager.instance.GetFaceBookBonus());
			Destroy(objFeedBonus,2f);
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
			GameObject objFeedBonus = Instantiate(m_objFeedBonus) as GameObject;
			GameManager.instance.SetFeedBonus(objFeedBonus,GameManager.instance.GetTwitterBonus());
			Destroy(objFeedBonus,2f);
		}
		else
		{
			audio.clip = m_sndSns;
			audio.Play();
		}
		
		GameManager.instance.CompleteTwitterFeed();
		
		GameManager.instance.SetTwitter(m_objTwitter,true);
	}
	
	/// <summary>
	/// The medal prefab path is built from 1-based numbers, so Set 2 with group index 0 gives
	/// Common/Medal/Medal2_1. The benefit text prefers GP over EXP from the first objective and
	/// stays empty if both are zero. The objective list must not be empty.
	/// </summary>
	private void SetTitle()
	{
		int iSetIndex = GameManager.instance.Set - 1;
		int iObjectiveIndex = GameManager.instance.GetCurrentGroupNum(iSetIndex);;
		
		m_iSet = iSetIndex + 1;
		m_iObjective = iObjectiveIndex + 1;
		m_objMedal = Instantiate(Resources.Load("Common/Medal/Medal" + m_iSet.ToString()  + "_" + m_iObjective.ToString())) as GameObject;
		m_objMedal.transform.parent = transform.FindChild("MedalPosition").transform;
		m_objMedal.transform.localPosition = new Vector3();
		
		m_arrObjective = GameManager.instance.GetArrayObjective(iSetIndex,-1);
		ObjectiveData cGroup = (ObjectiveData)m_arrObjective[0];
		
		ExText textMedalBenefit = transform.FindChild("Text_MedalBenefit").GetComponent<ExText>();	
		string str = string.Empty;
		
		if(0 < cGroup.iGp)
		{
			str = "GP +" + cGroup.iGp.ToString();
		}
		else if(0 < cGroup.iExp)
		{			
			str = Language.Get("stat_exp") + " +" + cGroup.iExp.ToString();
		}
		
		textMedalBenefit.SetText(str);
	}
	
	/// <summary>
	/// Toggles the renderer and collider on this object and every child, so a hidden popup also
	/// stops catching raycasts.
	/// </summary>
	private void SetView( GameObject objControl,bool bOn )
	{
		Transform[] arrTemp = objControl.GetComponentsInChildren<Transform>();
		
		foreach(Transform cTemp in arrTemp)
		{
			if(cTemp.gameObject.renderer)
				cTemp.gameObject.renderer.enabled = bOn;
			if(cTemp.gameObject.collider)
				cTemp.gameObject.collider.enabled = bOn;
		}
	}
	
	private void SetControl( GameObject objControl )
	{
		this.m_objControl = objControl;
	}
	
	private void SetScript( bool bOn )
	{
		PopUpMedalScript temp = (GetComponent("PopUpMedalScript")) as PopUpMedalScript;	
		temp.enabled = bOn;
		
		SetView(gameObject,bOn);
		
		// Calling Stop before Play makes the animation restart from its beginning instead of
		// continuing.
		if(bOn)
		{
			animation.Stop();
			animation.Play();
			
			transform.localPosition = m_firstPostion;
			audio.clip = m_sndLevelUp;
			audio.Play();
			
			// facebook point
			GameManager.instance.SetFaceBook(m_objFaceBook);
			GameManager.instance.SetTwitter(m_objTwitter,false);
			
			GameSetting.instance.Ad(0,true);
		}
		else
		{
			GameSetting.instance.DestoryAd();
		}
	}
	
	/// <summary>
	/// Sends SetPopUp first, so m_objControl must already have been set by SetControl before the
	/// popup closes.
	/// </summary>
	private void Quit()
	{
		audio.clip = m_sndSelect;
		audio.Play();
		
		m_objControl.SendMessage("SetPopUp");
		SetScript(false);
		Destroy(m_objMedal);
		
		GameManager.instance.LoadObjectiveData();
		GameManager.instance.InitMedal();
		
		LeaderBoardManager.instance.ReportScore("LEADERBOARD_ID",GameManager.instance.HasMedalCount());
	}

	private void Update () {
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			// Returning here keeps an Escape press and a tap from both being handled in the same
			// frame.
			return;
		}
		
		if(0 < iPhoneToMouse.touchCount)
		{
			iPhoneToMouse.pos hit = iPhoneToMouse.GetTouch(0);
			if(hit.phase == TouchPhase.Ended)
			{		
				RaycastHit touchPos;	
				Vector3 firstAct = (Vector3)hit.position;			
				
				Ray ray = Camera.main.ScreenPointToRay(firstAct);
				
				if (Physics.Raycast(ray, out touchPos))
				{	
					if("Ok" == touchPos.collider.gameObject.name)
					{
						Quit();
					}
					
					if("Facebook" == touchPos.collider.gameObject.name)
					{
						audio.clip = m_sndSelect;
						audio.Play();
						
						ArrayList arrObjective = GameManager.instance.GetArrayObjective(m_iSet - 1,-1);
						
						string language = " in the iGunZombie";
						
						string title = "I've Got Objective Medal" + language;
						string message = "I Cleared Objective " + m_iObjective.ToString() + " in the Set " + m_iSet.ToString() + ".";
						
						string strLink = string.Empty;
						
						// Joins the localized objective texts with " / " and no trailing
						// separator, so three objectives A, B and C give "A / B / C".
						for(int i = 0; i < arrObjective.Count; i ++)
						{
							ObjectiveData cObjective = (ObjectiveData)arrObjective[i];
							
							strLink += Language.Get(cObjective.AddressStr);
							
							if(arrObjective.Count - 1 != i)
								strLink += " / ";
						}
						
						GameManager.instance.FacebookFeed(FEEDMESSAGE.FEED_MEDAL,title,message,strLink);
						
						// When Test() returns true, the success path runs at once instead of
						// waiting for an SDK event.
						if(GameManager.instance.Test())
						{
							CompleteFaceBookFeed();
						}
					}
					
					if("Twitter" == touchPos.collider.gameObject.name)
					{
						audio.clip = m_sndSelect;
						audio.Play();
						
						ArrayList arrObjective = GameManager.instance.GetArrayObjective(m_iSet - 1,-1);
						
						// With m_iObjective 3 and m_iSet 2 this reads "I Cleared Objective 3 in
						// the Set 2."
						string message = "I Cleared Objective " + m_iObjective.ToString() + " in the Set " + m_iSet.ToString() + ".";
						
						GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_MEDAL,message);
						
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
