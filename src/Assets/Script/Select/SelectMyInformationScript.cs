/*
 * Shows the player's profile panel: level name and icon, experience bar, level benefits, lifetime
 * statistics and two world-rank lines. Awake records the bar's original width, fills the panel,
 * and then parks it off screen with the script disabled. SetScript(true) brings the panel back,
 * refills it and shows an ad. Quit hides it and hands control back to m_objBar. Rank text is
 * written directly by the GetRank coroutine on Android, or by SetRank when scoresForPlayerIdLoaded
 * fires.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SelectMyInformationScript : MonoBehaviour
{
	public GameObject		m_objBar;
	public AudioClip		m_sndSelect;
	
	private TextMesh		m_txtTotalRank;
	private TextMesh		m_txtTotalHellWaveRank;
	
	/// <summary>
	/// Width of the experience bar at load time; SetInfo scales from this value so that repeated
	/// calls never compound the shrink.
	/// </summary>
	private float			m_fFirstSize;

	//처음에 꺼줌.
	void Awake(){

		GameObject objExp	= this.transform.FindChild("UI_bar_exp").gameObject;
		Vector3 scale		= objExp.transform.localScale;
		// Must be read before SetInfo changes the bar's scale, or the stored base would already be
		// reduced.
		m_fFirstSize		= objExp.transform.localScale.x;
		SetInfo();
		SetScript(false);
	}
	
	//플레이어 정보를 셋팅한다.
	void SetInfo()
	{	
		//메달을 획득함에 따라서 경험치가 증가한 레벨이 나타난다.
		int fExp = GameManager.instance.UserExp;
		Level level = GameManager.instance.GetLevel(fExp);
		
		//레벨 이름
		ExText txtLv	= this.transform.FindChild("Text_Lv").GetComponent<ExText>();
		txtLv.SetText(Language.Get(level.strLevel));
		
		
		string strPath = "Textures/Level/Level_" + level.iId;
		GameObject objIcon  = this.transform.FindChild("UI_icon").gameObject;
		Texture2D texLevel	= (Texture2D)Resources.Load(strPath);
		objIcon.renderer.material.mainTexture = texLevel;
		
		
		ExText txtLvBenefit	= this.transform.FindChild("Text_LvBenefit").GetComponent<ExText>();
		txtLvBenefit.SetText(string.Empty);
		
		
		GameObject objBar	= this.transform.FindChild("UI_bar_exp").gameObject;
		Vector3 scale		= objBar.transform.localScale;
		// Bar width is the base width times LevelRate of the current experience, e.g. a base of
		// 200 at a rate of 0.25 gives 50.
		scale.x    			= m_fFirstSize*GameManager.instance.LevelRate(GameManager.instance.UserExp);
		objBar.transform.localScale = scale;
		
		//매며칠 와서 바뀔 때마다 로컬라이징해야 하니까..
		string strBenefit = string.Empty;
		// Each bonus is listed only when positive, and the separator is added only if an earlier
		// part exists. So exp 5 and health 10 gives "<exp> +5% / <hp> +10%", while health alone
		// has no leading slash.
		if(0.0f < level.fPlusExp){
			strBenefit += Language.Get("stat_exp") + " +" + level.fPlusExp.ToString() + "%";
		}
		
		if(0.0f < level.fPlusHealth){
			if(string.Empty != strBenefit)
			{
				strBenefit += @" / ";
			}
			strBenefit += Language.Get("sim_playershp") + " +" + level.fPlusHealth.ToString() + "%";
		}
		txtLvBenefit.SetText(strBenefit);

		//------ 전체 활동 기록 --------
		TextMesh totalKill	= this.transform.FindChild("Text_NumTotalKill").GetComponent<TextMesh>();
		totalKill.text		= GameManager.instance.TotalKill.ToString();
		
		TextMesh hellWaveKill	= this.transform.FindChild("Text_NumHellWaveBest").GetComponent<TextMesh>();
		hellWaveKill.text	= GameManager.instance.HellWaveMaxKill.ToString();
		
		TextMesh headShoot	= this.transform.FindChild("Text_NumHeadShot").GetComponent<TextMesh>();
		headShoot.text		= GameManager.instance.TotalHeadShot.ToString();
		
		TextMesh headShootCombo	= this.transform.FindChild("Text_NumHeadShotCombo").GetComponent<TextMesh>();
		headShootCombo.text	= GameManager.instance.HeadShotCombo.ToString();
		
		TextMesh gunCollection	= this.transform.FindChild("Text_NumGunCollection").GetComponent<TextMesh>();
		gunCollection.text	= GameManager.instance.GetGunAllPurchaseCount().ToString();
		
		TextMesh missionCount	= this.transform.FindChild("Text_NumMissionPlayCount").GetComponent<TextMesh>();
		missionCount.text	= GameManager.instance.MissionPlayCount.ToString();

		TextMesh totalEarn	= this.transform.FindChild("Text_NumTotalEarn").GetComponent<TextMesh>();
		totalEarn.text		= GameManager.instance.TotalEarn.ToString();
		
		TextMesh bossKill	= this.transform.FindChild("Text_NumBossKill").GetComponent<TextMesh>();
		bossKill.text		= GameManager.instance.GetBossClearCount().ToString();
		 
		 
		// Rank lines start as "Not Connecting" and keep that text if the user is not logged in,
		// because GetRank then writes nothing.
		m_txtTotalRank	= this.transform.FindChild("Text_RankTotalKill").GetComponent<TextMesh>();
		m_txtTotalRank.text= "Not Connecting";

		m_txtTotalHellWaveRank	= this.transform.FindChild("Text_RankHellWaveBest").GetComponent<TextMesh>();
		m_txtTotalHellWaveRank.text= "Not Connecting";
		
		// 리더보드 보고하기.
		LeaderBoardManager.instance.ReportScore("1043957", GameManager.instance.GetBossClearCount());
	
		// Started on every SetInfo call, so each reopening of the panel queries the ranks again.
		StartCoroutine(GetRank());
	}
	
	protected IEnumerator GetRank()
	{

		if(true == LeaderBoardManager.instance.IsUserLogIn()){
			m_txtTotalRank.text= "Loading...";
			m_txtTotalHellWaveRank.text= "Loading...";
			
			// On iPhone the returned values are discarded; there the rank lines change only when
			// SetRank handles scoresForPlayerIdLoaded.
			if(RuntimePlatform.IPhonePlayer == Application.platform)
			{
				LeaderBoardManager.instance.GetHighScore("1016397");
				LeaderBoardManager.instance.GetHighScore("1016387");
			}					
			else if(RuntimePlatform.Android == Application.platform)
			{
				//딜레이를 한 프레임 넘겨줘야 한다.
				yield return null;
				// The two reads are a frame apart, and both rank lines are written only after the
				// second one returns.
				int iTotalKill = LeaderBoardManager.instance.GetHighScore("1016397");

				//딜레이를 한 프레임 넘겨줘야 한다.
				yield return null;
				int iHellKill = LeaderBoardManager.instance.GetHighScore("1016387");
					
				m_txtTotalHellWaveRank.text= "WORLD RANK: " + iHellKill.ToString();
				m_txtTotalRank.text= "WORLD RANK: " + iTotalKill.ToString();
			}
		}
		
		yield return null;
	}
	
	void OnEnable()
	{
		// Subscribed only while the component is enabled, so rank results that arrive while the
		// panel is hidden are not applied.
		GameCenterManager.scoresForPlayerIdLoaded += SetRank;
	}
	
	void OnDisable()
	{
		GameCenterManager.scoresForPlayerIdLoaded -=  SetRank;
	}
		
	private void SetRank( List<GameCenterScore> scores )
	{
		// Scores of any other category are ignored; an empty list leaves both lines unchanged.
		foreach( GameCenterScore score in scores )
		{
			if("L001" == score.category)
			{
				m_txtTotalHellWaveRank.text = "WORLD RANK: " + score.rank.ToString();
			}
			
			if("L002" == score.category)
			{
				m_txtTotalRank.text = "WORLD RANK: " + score.rank.ToString();
			}
				
		}
	}

	
	
	void SetScript(bool bOn)
	{
		SelectMyInformationScript i = GetComponent("SelectMyInformationScript") as SelectMyInformationScript;
		i.enabled = bOn;
		
		// The shown panel sits at y -320 and the hidden one at y 500; showing it also refreshes
		// all data.
		float fSetY = bOn ? -320.0f : 500.0f;
		transform.localPosition = new Vector3(480.0f, fSetY, -30.0f);
		if(bOn)
		{
			SetInfo();
			GameSetting.instance.Ad(0.0f, true);
		}
		else
		{
			GameSetting.instance.DestoryAd();
		}
	}
	
	private void Quit()
	{
		// Hides this panel and re-enables the bar by sending it SetScript(true).
		audio.clip = m_sndSelect;
		audio.Play();
		
		SetScript(false);
		m_objBar.SendMessage("SetScript", true);
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
			return;
		}
		
		// Buttons react only when the first touch ends, and only to the named colliders hit by a
		// ray from the main camera.
		if(0 < iPhoneToMouse.touchCount)
	    {
			iPhoneToMouse.pos touch = iPhoneToMouse.GetTouch(0);
            if (touch.phase == TouchPhase.Ended) 
	        {
		        Ray ray 	= Camera.main.ScreenPointToRay(touch.position);
			    RaycastHit hit;
				if (Physics.Raycast (ray, out hit)) 
				{				
				    if("UI_popup_Info_quit" == hit.collider.gameObject.name)
					{
						Quit();
						return;
					} else if ("UI_popup_LeaderBoard" == hit.collider.gameObject.name){
						audio.clip = m_sndSelect;
						audio.Play();
									
						LeaderBoardManager.instance.ShowLeaderBoard();
						return;
					}
				}
			}
		}
	
	}
}
