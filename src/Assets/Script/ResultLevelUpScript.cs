/*
 * Shows a weapon level-up panel. OnStart places the panel, spawns a model of the current gun and
 * fills the stat texts with level-scaled values. Update handles Escape, an OK button and the
 * Facebook and Twitter share buttons. Post-success events from both sets of social managers are
 * subscribed only while the component is enabled. Each leads to one handler per network, which
 * grants a feed bonus or plays a sound. Quit hides the panel, sends "SetPopUp" to the control
 * object and destroys the spawned gun.
 */
using UnityEngine;

public class ResultLevelUpScript : MonoBehaviour {
	GameObject m_objSmallGun;
	
	public Vector3 m_vecView;
	public AudioClip m_sndLevelUp;
	public AudioClip m_sndSelect;
	public AudioClip m_sndSns;
	public GameObject m_objFeedBonus;

	GameObject m_objControl;
	GameObject m_objFaceBook;
	GameObject m_objTwitter;

	// Use this for initialization
	void Start () {
		// Each share button is a child with the same name as its parent, and both must be found
		// before SetScript(true) refreshes them.
		m_objFaceBook = ((Transform)transform.FindChild("Facebook")).transform.FindChild("Facebook").gameObject;
		m_objTwitter = ((Transform)transform.FindChild("Twitter")).transform.FindChild("Twitter").gameObject;
		SetScript(false);
	}
	/// <summary>
	/// SetScript toggles enabled, so these handlers are attached only while the panel is shown, and
	/// OnDisable removes what OnEnable added so that reopening does not stack them.
	/// </summary>
	void OnEnable() {
		SocialNetworkingManager.facebookDialogCompleted += CompleteFaceBookFeed;
		SocialNetworkingManager.twitterPost += CompleteTwitterFeed;
		
		// The Android managers' events lead to the same success handlers as the events above.
		FacebookAndroidManager.dialogDidSucceedEvent += RequestSucceededFacebook;
		TwitterAndroidManager.requestSucceededEvent += RequestSucceededTwitter;
	}
	void OnDisable() {
		SocialNetworkingManager.facebookDialogCompleted -= CompleteFaceBookFeed;
		SocialNetworkingManager.twitterPost -= CompleteTwitterFeed;
		
		FacebookAndroidManager.dialogDidSucceedEvent -= RequestSucceededFacebook;
		TwitterAndroidManager.requestSucceededEvent -= RequestSucceededTwitter;
	}
	void RequestSucceededFacebook() {
		SuccccesFacebook();
	}
	void RequestSucceededTwitter(object response) {
		SuccesTwitter();
	}
	void CompleteFaceBookFeed() {
		SuccccesFacebook();
	}
	void CompleteTwitterFeed() {
		SuccesTwitter();
	}
	/// <summary>
	/// The day-bonus flag is read before CompleteFaceBookFeed is called; when it is false a bonus
	/// object is spawned and destroyed after 2 seconds, otherwise only the share sound plays.
	/// </summary>
	void SuccccesFacebook() {
		if (false == GameManager.instance.HasFacebookDayBonus) {
			GameObject obj = (GameObject)Instantiate(m_objFeedBonus);
			GameManager.instance.SetFeedBonus(obj, GameManager.instance.GetFaceBookBonus());
			Destroy(obj, 2.0f);
		} else {
			audio.clip = m_sndSns;
			audio.Play ();
		}
		GameManager.instance.CompleteFaceBookFeed();
		GameManager.instance.SetFaceBook(m_objFaceBook);
	}
	void SuccesTwitter() {
		// Same flow as the Facebook handler, but the Twitter button is refreshed with true rather
		// than through the one-argument call.
		if (false == GameManager.instance.HasTwitterDayBonus) {
			GameObject obj = (GameObject)Instantiate(m_objFeedBonus);
			GameManager.instance.SetFeedBonus(obj, GameManager.instance.GetTwitterBonus());
			Destroy(obj, 2.0f);		
		} else {
			audio.clip = m_sndSns;
			audio.Play ();
		}
		GameManager.instance.CompleteTwitterFeed();
		GameManager.instance.SetTwitter(m_objTwitter, true);
	}
	void SetScript(bool bOn) {
		ResultLevelUpScript script = GetComponent("ResultLevelUpScript") as ResultLevelUpScript;
		script.enabled = bOn;
		GameManager.instance.SetView(gameObject, bOn);
		if (bOn) {
			GameManager.instance.SetFaceBook(m_objFaceBook);
			GameManager.instance.SetTwitter(m_objTwitter, false);
			OnStart();
			// Showing opens an ad and hiding removes it, so any exit through SetScript(false),
			// including the one in Start, clears the ad.
			GameSetting.instance.Ad(0.0f, true);
		} else {
			GameSetting.instance.DestoryAd();
		}
	}
	void SetControl(GameObject objControl) {
		m_objControl = objControl;
	}	
	public void OnStart() {
		animation.Stop();
		animation.Play();
		transform.position = m_vecView;
		
		{
			GunData gunData = GameManager.instance.GetGunData(string.Empty);
			gunData.LoadKill();
			string strPath = "Sim_Guns/" + GameManager.instance.strGun;
			// A new gun model is spawned on each call from the current gun name, and Quit destroys
			// it, so each show and quit pair up.
			m_objSmallGun = (GameObject)Instantiate(Resources.Load(strPath));
			m_objSmallGun.transform.parent = transform.FindChild("WeaponImage").transform;
			m_objSmallGun.transform.localPosition = new Vector3(0, 0, 0);
			m_objSmallGun.SendMessage("SetUpgradeSize");
			m_objSmallGun.BroadcastMessage("SetScript", false);
			m_objSmallGun.BroadcastMessage("SetName", GameManager.instance.strGun);

			// Text_Weapon_Name
			TextMesh objName = transform.FindChild("Text_WeaponName").GetComponent<TextMesh>();
			objName.text = gunData.strName;
			
			// Text_NumWeaponLv
			int iLvl = gunData.Level;
			{
				// Level bonuses are added to the loaded stats before display; for example a damage
				// of 10 with an upgrade of 2 at level 3 shows 16, while Speed is reduced by its
				// upgrade times the level.
				gunData.fDamage += gunData.fUpgradeDamage * iLvl;
				gunData.iBullet += gunData.iUpgradeBullet * iLvl;
				gunData.Speed -= (iLvl * gunData.fUpgradeShootingSpeed);
				gunData.fDuration += (iLvl * gunData.fUpgradeDuration);
				gunData.iTotalBullet += (iLvl * gunData.iUpgradeTotalBullet);
			}
			{
				ExText objLevel = transform.FindChild("Text_NumWeaponLv").GetComponent<ExText>();
				objLevel.SetText("LEVEL " + gunData.Level.ToString());			
			}
			// Text_NumDamage
			TextMesh objDamage = transform.FindChild("Text_NumDamage").GetComponent<TextMesh>();
			objDamage.text = gunData.fDamage.ToString ();
			
			// Text_NumRate
			TextMesh objRate = transform.FindChild("Text_NumRate").GetComponent<TextMesh>();
			// The rate text comes from ShootingSpeed(), not directly from the Speed field adjusted
			// above.
			objRate.text = gunData.ShootingSpeed().ToString ();
			
			// Text_NumCartridge
			TextMesh objCartridge = transform.FindChild("Text_NumCartridge").GetComponent<TextMesh>();
			objCartridge.text = gunData.iBullet.ToString ();
			
			// Text_Duration			
			TextMesh objDuration = transform.FindChild("Text_NumDuration").GetComponent<TextMesh>();
			objDuration.text = gunData.fDuration.ToString();		
					
			audio.clip = m_sndLevelUp;
			audio.Play();
			// The leaderboard gets GetMaxLevelGun(), not the level shown on this panel.
			LeaderBoardManager.instance.ReportScore("YOUR_LEADERBOARD_ID", GameManager.instance.GetMaxLevelGun());
		}	
	}
	
	void Quit() {
		audio.clip = m_sndSelect;
		audio.Play ();
		// The panel is moved away before hiding, and OnStart puts it back at m_vecView on the next
		// show.
		transform.position = new Vector3(0, 300, -10);		
		SetScript(false);
		m_objControl.SendMessage("SetPopUp");
		Destroy(m_objSmallGun);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Quit();
			return;
		}
		// Every touch is checked, so several taps ending in the same frame are each handled;
		// disabling the component in Quit stops later frames, not the rest of this loop.
		for(int i=0; i<iPhoneToMouse.touchCount; ++i) {
		{
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(i);
			if (touch.phase == TouchPhase.Ended) {
				RaycastHit hit;
				Vector3 pos = touch.position;
				Ray ray = Camera.main.ScreenPointToRay(pos);
				if(Physics.Raycast(ray, out hit)){
					if ("UI_popup_ok" == hit.collider.gameObject.name) {
						Quit();
					}
					if ("Facebook" == hit.collider.gameObject.name) {
						audio.clip = m_sndSelect;
						audio.Play ();
						GunData gunData = GameManager.instance.GetGunData(string.Empty);
						gunData.LoadKill();
						string d = " in the iGunZombie";
						string strTitle = "Gun Level Up" + d;
						// A gun named "Shotgun" at level 3 gives the caption "Shotgun Level: 3".
						string strCaption = (gunData.strName + " Level: "+ gunData.Level.ToString());
						string strDescription = "Damage: " + gunData.fDamage.ToString()+" / Rate of Fire: "+gunData.Speed.ToString();
						
						GameManager.instance.FacebookFeed(FEEDMESSAGE.FEED_GUNLEVEL, strTitle, strCaption, strDescription);
						// When Test() is true, the success handler runs at once instead of waiting
						// for a network event.
						if (GameManager.instance.Test()) {
							CompleteFaceBookFeed();
						}				
					}
					if ("Twitter" == hit.collider.gameObject.name) {
						audio.clip = m_sndSelect;
						audio.Play ();
						
						GunData gunData = GameManager.instance.GetGunData(string.Empty);
						gunData.LoadKill();
						string strDescription = gunData.strName + " Level: "+gunData.Level.ToString();
						
						GameManager.instance.TwitterFeed(FEEDMESSAGE.FEED_GUNLEVEL, strDescription);				
						// As with Facebook, Test() runs the Twitter success path immediately.
						if (GameManager.instance.Test()) {
							CompleteTwitterFeed();
						}
					}
				}
			}}
		}
	}
}
