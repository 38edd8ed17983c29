/*
 * Runs an in-game tutorial as a state machine over TUTORIAL values. It plays narrated intro lines,
 * then teaches looking around, shooting, reloading and bullet time, plays closing fight lines, and
 * finally hands control back to the zombie and control managers. Each frame, Update adds frame
 * time to a shared timer, calls whichever handler the UpdateInput delegate points at, then runs
 * UpdateState, which mostly waits for the current voice clip to finish. SetState does exit work
 * for the state being left and entry work for the new one, swapping the input handler, indicators,
 * text and clip. Input handlers rotate m_objMgrControl within angle windows and, on success, call
 * SetState or replace UpdateInput directly.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour
{
	//튜토리얼 대화
	//이동
	//사격
	//재장전
	//총단련
	private const float MOVE_TIMEOUT = 10.0f;
	
	/// <summary>
	/// Camera used to cast rays from tap points onto the on-screen reload and bullet-time buttons;
	/// in the fight handlers a hit on any collider keeps that touch from firing or steering.
	/// </summary>
	public Camera UiCamera;
	/// <summary>
	/// Its transform is the one every input handler rotates, and Awake requires it to carry a
	/// FpsManagerScript.
	/// </summary>
	public GameObject m_objMgrControl;
	/// <summary>
	/// Switched through SendMessage("SetScript") so zombies run only when targets are needed: off
	/// from START, on in SHOT, off again in RELOAD and BLITTIME until that step's button is hit.
	/// </summary>
	public GameObject m_objMgrZombie;
	/// <summary>
	/// Seconds since the current timed step began; Update adds Time.deltaTime, so it stops growing
	/// while Time.timeScale is zero, and MOVELEFT, SHOT, RELOAD, BLITTIME and FIGHT reset it on
	/// entry.
	/// </summary>
	float m_fTime;

	/// <summary>
	/// One clip per intro step; its Length decides how many steps play, so m_strStartMessage must
	/// hold at least as many keys, and it holds four.
	/// </summary>
	public AudioClip[] m_sndTutorialStart;
	public AudioClip m_sndTutorialMove;
	public AudioClip m_sndTutorialShot;
	public AudioClip m_sndTutorialReload;
	public AudioClip m_sndTutorialBlitTime;
	/// <summary>
	/// Same pairing rule as the intro: each fight clip needs a matching key in m_strStartFight,
	/// which holds three.
	/// </summary>
	public AudioClip[] m_sndTutorialFight;
	/// <summary>
	/// Index 0 plays on success (REACTION_OK) and index 1 on failure (REACTION_NO), so at least two
	/// clips are required.
	/// </summary>
	public AudioClip[] m_sndTutorialReaction;

	/// <summary>
	/// State left by the most recent SetState call; REACTION_NO returns to it to retry the step
	/// that timed out.
	/// </summary>
	public TUTORIAL m_ePreState;
	public TUTORIAL m_eState;
	/// <summary>
	/// Where REACTION_OK goes once its clip ends; the look-around handlers set it to SHOT just
	/// before entering REACTION_OK.
	/// </summary>
	public TUTORIAL m_eNextState;

	/// <summary>
	/// Indicator objects found by child name in Awake; Init hides their renderers and each is shown
	/// only while its step is active.
	/// </summary>
	GameObject m_objBulletTime;
	GameObject m_objMove;
	GameObject m_objReload;
	GameObject m_objShot; 
	GameObject m_objIndicateLeft;
	GameObject m_objIndicateRight;

	/// <summary>
	/// Index into the clip and message arrays for START and FIGHT; both reset it to 0 on entry.
	/// </summary>
	int m_iStep;
	float sensitivity;		//마우스 이동시 카메라 회전 속도

	/// <summary>
	/// Localization keys passed to Language.Get, indexed by m_iStep in step with the clip arrays.
	/// </summary>
	string[] m_strStartMessage = { "ingame_tutorial01", "ingame_tutorial02", "ingame_tutorial03", "ingame_tutorial04" };
	string[] m_strStartFight = { "ingame_tutorial05", "ingame_tutorial06", "ingame_tutorial07" };
	
	bool m_bZombie;

	//입력 제한
	public float UpRotateX = 353.2f;
	/// <summary>
	/// Normal aiming window in Euler degrees, used once the player may look freely: pitch may go
	/// 6.8 either side of level (353.2 is -6.8) and yaw 12.1 either side.
	/// </summary>
	public float DownRotateX = 6.8f;
	public float LeftRotateY = 347.9f;
	public float RightRotateY = 12.1f;
	/// <summary>
	/// Narrower window for the look-around step: reaching 5 degrees off centre on either axis
	/// counts as success rather than only being clamped.
	/// </summary>
	float Move_UpRotateX = 355;
	float Move_DownRotateX = 5;
	float Move_LeftRotateY = 355;
	float Move_RightRotateY = 5;
	public ExText m_txtTurorial;

	/// <summary>
	/// Finger ids that began firing and steering in the touch fight handlers; the move id is -1
	/// while no finger steers, so an ended touch releases only the action it owns.
	/// </summary>
	int m_iTouchId_FIre;
	int m_iTouchId_Move;

	/// <summary>
	/// Cached in Awake; its m_sGunScript receives every gun message this class sends.
	/// </summary>
	FpsManagerScript m_sFpsManager;

	/// <summary>
	/// UpdateInput holds the handler for the current step; Update calls it without a null check, so
	/// Init assigns NonMove before the first frame.
	/// </summary>
	private delegate void ProcessInput();
	private ProcessInput UpdateInput;

	/// <summary>
	/// Resolves the indicator children by exact name and the FpsManagerScript on the control object
	/// before Init runs. The cross and right-finger indicators are hidden through
	/// GameManager.SetView, while the rest are hidden by renderer in Init.
	/// </summary>
	void Awake()
	{
		m_objBulletTime = transform.FindChild ("Indicator_BulletTime").gameObject;
		m_objMove = transform.FindChild ("Indicator_Move").gameObject;
		m_objReload = transform.FindChild ("Indicator_Reload").gameObject;
		m_objShot = transform.FindChild ("Indicator_Shoot").gameObject;
		m_objIndicateLeft = transform.FindChild ("Indicator_Cross").gameObject;
		GameManager.instance.SetView (m_objIndicateLeft, false);
		m_objIndicateRight = transform.FindChild ("Indicator_FingerRight").gameObject;
		GameManager.instance.SetView (m_objIndicateRight, false);
		m_sFpsManager = m_objMgrControl.GetComponent<FpsManagerScript>();
		Init ();
	}

	/// <summary>
	/// Puts the tutorial into an idle state: every indicator and the text hidden, step and timer
	/// zeroed, no steering finger, input ignored, and sensitivity reloaded from the options.
	/// </summary>
	void Init()
	{
		m_objBulletTime.renderer.enabled = false;
		m_objMove.renderer.enabled = false;
		m_objReload.renderer.enabled = false;
		m_objShot.renderer.enabled = false;
		m_txtTurorial.renderer.enabled = false;
		m_iStep = 0;
		m_fTime = 0.0f;
		m_iTouchId_Move = -1;
		UpdateInput = NonMove;
		SetOption ();
	}

	/// <summary>
	/// Enables or disables this component, which stops Update and therefore both input and state
	/// handling; it answers to the same SetScript message name this class sends to the managers.
	/// </summary>
	void SetScript(bool bOn)
	{
		TutorialScript sScript = (TutorialScript)GetComponent(typeof(TutorialScript));
		sScript.enabled = bOn;
	}

	protected void SetOption()
	{
		OptionData pOption = GameManager.instance.optionData;
		sensitivity = pOption.GameSensitivity;
	}

	/// <summary>
	/// Runs after Awake, so the children found there exist before End may deactivate them.
	/// </summary>
	void Start()
	{
		End ();
	}

	/// <summary>
	/// On any stage other than 0 this deactivates every object in the hierarchy;
	/// GetComponentsInChildren includes this object's own Transform, so the tutorial object goes
	/// inactive as well.
	/// </summary>
	void End()
	{
		if (0 != GameManager.instance.Stage) {			//튜토리얼 스테이지는 이 스크립트 살려둠
			Transform[] sChildren = transform.GetComponentsInChildren<Transform>();
			foreach(Transform child in sChildren)
			{
				child.gameObject.active = false;
			}
		}
	}

	/// <summary>
	/// Empty handler used whenever input must be ignored, such as while a voice line plays.
	/// </summary>
	void NonMove()
	{
	}

	/// <summary>
	/// Polled each frame after input. The narration and reaction states advance only once the
	/// AudioSource stops, and the two timed steps fail after MOVE_TIMEOUT. SHOT and RELOAD have no
	/// timer and leave only through NextState.
	/// </summary>
	void UpdateState()
	{
		switch (m_eState) {
		case TUTORIAL.TUTORIAL_REACTION_OK:
			if(!audio.isPlaying)
			{
				SetState(m_eNextState);
			}
			break;
		// Retries the failed step, because SetState(REACTION_NO) stored that step in m_ePreState.
		// Example: MOVELEFT times out and REACTION_NO plays; SetState(MOVELEFT) then re-enters it
		// with the timer reset and time scale back at 1.
		case TUTORIAL.TUTORIAL_REACTION_NO:
			if(!audio.isPlaying)
			{
				SetState(m_ePreState);
			}
			break;
		// Each time a clip ends the step advances. Example: with four clips, steps 0 to 3 play,
		// and reaching 4 moves on to MOVELEFT.
		case TUTORIAL.TUTORIAL_START:
			if(!audio.isPlaying)
			{
				++m_iStep;
				if(m_sndTutorialStart.Length <= m_iStep)
				{
					SetState(TUTORIAL.TUTORIAL_MOVELEFT);
				}
				else{
					StepMessage(m_sndTutorialStart[m_iStep], Language.Get (m_strStartMessage[m_iStep]));
				}
			}
			break;
		// After the last fight line the tutorial ends: input is dropped, the text hidden, and both
		// managers re-enabled so normal play takes over.
		case TUTORIAL.TUTORIAL_FIGHT:
			if(!audio.isPlaying)
			{
				++m_iStep;
				if(m_sndTutorialFight.Length <= m_iStep)
				{
					UpdateInput = NonMove;
					SetState(TUTORIAL.TUTORIAL_NON);
					m_txtTurorial.renderer.enabled = false;
					m_objMgrZombie.SendMessage("SetScript", true);
					m_objMgrControl.SendMessage("SetScript", true);
				}
				else{
					StepMessage(m_sndTutorialFight[m_iStep], Language.Get (m_strStartFight[m_iStep]));
				}
			}
			break;
		case TUTORIAL.TUTORIAL_SHOT:
			break;
		case TUTORIAL.TUTORIAL_RELOAD:
			break;
		// Both steps share the 10-second limit on m_fTime; a success must reach SetState before
		// the limit passes.
		case TUTORIAL.TUTORIAL_MOVELEFT:
		case TUTORIAL.TUTORIAL_BLITTIME:
			//초과하면 실패
			if (MOVE_TIMEOUT < m_fTime)
			{
				SetState(TUTORIAL.TUTORIAL_REACTION_NO);
			}
			break;
		}
	}

	/// <summary>
	/// Input runs before UpdateState, so a state set by input this frame, such as REACTION_OK, is
	/// handled at once, and UpdateState then waits on its newly started clip.
	/// </summary>
	void Update () 
	{
		m_fTime += Time.deltaTime;
		UpdateInput();
		UpdateState ();
	}

	/// <summary>
	/// Shows the localized line and plays its clip on this object's AudioSource; UpdateState treats
	/// the end of that clip as the signal to advance.
	/// </summary>
	void StepMessage(AudioClip sMessage, string strMessage)
	{
		m_txtTurorial.SetText (strMessage);
		audio.clip = sMessage;
		audio.Play ();
	}

	/// <summary>
	/// Exit actions for the previous state run before entry actions for the new one. Leaving
	/// MOVELEFT sets time scale to 0, freezing the game while the reaction plays, and entering
	/// MOVELEFT or SHOT sets it back to 1. Leaving any firing step sends EndFire so a held trigger
	/// cannot carry into the next step. Setting the current state again runs both its exit and its
	/// entry work.
	/// </summary>
	public void SetState(TUTORIAL eTutorial)
	{
		m_ePreState = m_eState;
		m_eState = eTutorial;

		switch (m_ePreState) {
		case TUTORIAL.TUTORIAL_MOVELEFT:
			Time.timeScale = 0.0f;
			m_objMove.renderer.enabled = false;
			break;
		case TUTORIAL.TUTORIAL_SHOT:
			m_objShot.renderer.enabled = false;
			m_sFpsManager.m_sGunScript.SendMessage("EndFire");			//발사 종료
			break;
		case TUTORIAL.TUTORIAL_RELOAD:
			m_objReload.renderer.enabled = false;
			m_sFpsManager.m_sGunScript.SendMessage("EndFire");			//발사 종료
			break;
		case TUTORIAL.TUTORIAL_BLITTIME:
			m_objBulletTime.renderer.enabled = false;
			m_sFpsManager.m_sGunScript.SendMessage("EndFire");			//발사 종료
			break;
		}

		switch(m_eState)
		{
		case TUTORIAL.TUTORIAL_REACTION_OK:
			UpdateInput = NonMove;
			StepMessage(m_sndTutorialReaction[0], Language.Get ("ingame_tutorial08") );
			break;
		case TUTORIAL.TUTORIAL_REACTION_NO:
			UpdateInput = NonMove;
			StepMessage(m_sndTutorialReaction[1], Language.Get ("ingame_tutorial09")  );
			break;
		// Stops the zombie and control managers so only the tutorial drives input, then plays the
		// first intro line.
		case TUTORIAL.TUTORIAL_START:
			m_objMgrZombie.SendMessage("SetScript", false);
			m_objMgrControl.SendMessage("SetScript", false);
			m_txtTurorial.renderer.enabled = true;
			m_iStep = 0;
			StepMessage(m_sndTutorialStart[m_iStep], Language.Get (m_strStartMessage[m_iStep]));
			break;
		// The timer restarts on every entry so each retry gets the full 10 seconds, and the look
		// handler is picked by platform.
		case TUTORIAL.TUTORIAL_MOVELEFT:
			Time.timeScale = 1.0f;
			m_fTime = 0.0f;
			m_objMove.renderer.enabled = true;
			StepMessage(m_sndTutorialMove, Language.Get ("ingame_tutorial10")  );
			GameManager.instance.SetView (m_objIndicateLeft, true);
			m_objIndicateLeft.animation.Play ("Indicator_FingerL");
			SetTutorialMove();
			break;
		// Zombies are switched on to provide targets; the left finger indicator changes to its
		// second animation while the right one appears.
		case TUTORIAL.TUTORIAL_SHOT:
			Time.timeScale = 1.0f;
			m_fTime = 0.0f;
			m_objShot.renderer.enabled = true;
			StepMessage(m_sndTutorialShot, Language.Get ("ingame_tutorial11")  );
			SetTutorialShot();
			m_objMgrZombie.SendMessage("SetScript", true);
			GameManager.instance.SetView (m_objIndicateRight, true);
			m_objIndicateRight.animation.Play ("Indicator_FingerR");
			m_objIndicateLeft.animation.Play ("Indicator_FingerL2");
			m_bZombie = false;
			break;
		// Zombies stop and both finger indicators hide until the reload button is hit, which
		// TutorialReloadStart detects.
		case TUTORIAL.TUTORIAL_RELOAD:
			m_fTime = 0.0f;
			m_objMgrZombie.SendMessage("SetScript", false);
			m_objReload.renderer.enabled = true;
			StepMessage(m_sndTutorialReload,Language.Get ("ingame_tutorial12")  );
			GameManager.instance.SetView (m_objIndicateLeft, false);
			GameManager.instance.SetView (m_objIndicateRight, false);
			SetTutorialReload();
			break;
		case TUTORIAL.TUTORIAL_BLITTIME:
			m_fTime = 0.0f;
			m_objMgrZombie.SendMessage("SetScript", false);
			m_objBulletTime.renderer.enabled = true;
			StepMessage(m_sndTutorialBlitTime, Language.Get ("ingame_tutorial13")  );
			SetTutorialBlitTime();
			break;
		// Input is ignored while the closing lines play; UpdateState steps through them.
		case TUTORIAL.TUTORIAL_FIGHT:
			m_fTime = 0.0f;
			m_iStep = 0;
			UpdateInput = NonMove;
			StepMessage(m_sndTutorialFight[m_iStep],Language.Get (m_strStartFight[m_iStep])  );
			break;
		}
	}

	/// <summary>
	/// Advances only from SHOT to RELOAD and from RELOAD to BLITTIME; in any other state it does
	/// nothing.
	/// </summary>
	public void NextState()
	{
		if (m_eState == TUTORIAL.TUTORIAL_SHOT) {
			SetState(TUTORIAL.TUTORIAL_RELOAD);
		}else if (m_eState == TUTORIAL.TUTORIAL_RELOAD) {
			SetState(TUTORIAL.TUTORIAL_BLITTIME);
		}
	}

	/// <summary>
	/// Android and iPhone steer by dragging a finger; every other platform uses the W, A, S and D
	/// keys.
	/// </summary>
	void SetTutorialMove()
	{
		if (Application.platform == RuntimePlatform.Android) {
			UpdateInput = TutorialTouchMove;
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			UpdateInput = TutorialTouchMove;
		} else {
			UpdateInput = TutorialKeyMove;
		}
	}

	/// <summary>
	/// Same platform split as SetTutorialMove.
	/// </summary>
	void SetTutorialShot()
	{
		if (Application.platform == RuntimePlatform.Android) {
			UpdateInput = TutorialTouchShot;
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			UpdateInput = TutorialTouchShot;
		} else {
			UpdateInput = TutorialKeyShot;
		}
	}

	/// <summary>
	/// The reload and bullet-time starts use one handler on every platform, reading taps through
	/// iPhoneToMouse.
	/// </summary>
	void SetTutorialReload()
	{
		UpdateInput = TutorialReloadStart;
	}

	void SetTutorialBlitTime()
	{
		UpdateInput = TutorialBlitTimeStart;
	}

	/// <summary>
	/// Each moving or resting touch turns the control object: the drag delta times sensitivity
	/// gives a pitch of -dy and a yaw of +dx, and a Lerp with t = deltaTime applies only part of
	/// that per frame. Example: a 10-pixel drag to the right at sensitivity 0.5 offsets yaw by 5
	/// degrees, and with a 0.02 s frame the view turns 0.1 degrees.
	/// </summary>
	void TutorialTouchMove()
	{
		bool bInput = false;
		float fTime = Time.deltaTime;
		if (0 < Input.touchCount)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch tTouch = Input.GetTouch (i);
				if (tTouch.phase == TouchPhase.Moved || tTouch.phase == TouchPhase.Stationary)
				{
					bInput = true;
					Vector2 vMove = tTouch.deltaPosition;
					float fMoveX = vMove.x * sensitivity;
					fMoveX *= -1.0f;
					float fMoveY = vMove.y * sensitivity;
					fMoveY *= -1.0f;
					
					Vector3 sMove = m_objMgrControl.transform.localEulerAngles + new Vector3(fMoveY, -fMoveX, 0);
					m_objMgrControl.transform.localEulerAngles = Vector3.Lerp(m_objMgrControl.transform.localEulerAngles, sMove, fTime);

					// Angles above 180 stand for negative ones, so each axis is tested on its own
					// side of zero. Passing 5 degrees off centre succeeds: the next state becomes
					// SHOT, REACTION_OK starts, and the axis is pinned at the limit. Example: yaw
					// moving from 4.9 to 5.2 is pinned at 5.
					Vector3 vResult = m_objMgrControl.transform.localEulerAngles;
					if(180.0f > m_objMgrControl.transform.localEulerAngles.x)
					{
						if(Move_DownRotateX < m_objMgrControl.transform.localEulerAngles.x)
						{
							//+방향
							m_eNextState = TUTORIAL.TUTORIAL_SHOT;
							SetState(TUTORIAL.TUTORIAL_REACTION_OK);
							vResult.x = Move_DownRotateX;
						}
					}
					if(180.0f < m_objMgrControl.transform.localEulerAngles.x)
					{
						if(Move_UpRotateX > m_objMgrControl.transform.localEulerAngles.x)
						{
							//-방향
							m_eNextState = TUTORIAL.TUTORIAL_SHOT;
							SetState(TUTORIAL.TUTORIAL_REACTION_OK);
							vResult.x = Move_UpRotateX;
						}
					}
					if(180.0f > m_objMgrControl.transform.localEulerAngles.y)
					{
						if(Move_RightRotateY < m_objMgrControl.transform.localEulerAngles.y)
						{
							m_eNextState = TUTORIAL.TUTORIAL_SHOT;
							SetState(TUTORIAL.TUTORIAL_REACTION_OK);
							vResult.y = Move_RightRotateY;
						}
					}
					if(180.0f < m_objMgrControl.transform.localEulerAngles.y)
					{
						if(Move_LeftRotateY > m_objMgrControl.transform.localEulerAngles.y)
						{
							m_eNextState = TUTORIAL.TUTORIAL_SHOT;
							SetState(TUTORIAL.TUTORIAL_REACTION_OK);
							vResult.y = Move_LeftRotateY;
						}
					}
					m_objMgrControl.transform.localEulerAngles = vResult;
				}
			}
		}
		
		// With no steering touch, the view eases back to centre at t = 5 × deltaTime.
		if (!bInput)
		{//이동 후 원위치
			// Example of the short-way target: yaw 357 heads for 360 and reaches 357.3 at t = 0.1,
			// whereas a target of 0 would sweep back through 180.
			Vector3 sTemp = Vector3.zero;
			//180도를 넘으면 0도로가 아니라 360도로 가야함
			if(180.0f < m_objMgrControl.transform.localEulerAngles.y)
			{
				sTemp.y = 360.0f;
			}
			if(180.0f < m_objMgrControl.transform.localEulerAngles.x)
			{
				sTemp.x = 360.0f;
			}
			m_objMgrControl.transform.localEulerAngles = Vector3.Lerp(m_objMgrControl.transform.localEulerAngles, sTemp, 5.0f * fTime);
		}
	}

	/// <summary>
	/// W and S set pitch and A and D set yaw; when both keys of a pair are held, the later test (S
	/// or D) wins. The limit tests read the angle before this frame's step is written, and this
	/// handler does not ease the view back to centre.
	/// </summary>
	void TutorialKeyMove()
	{
		bool bInput = false;
		Vector3 sInputRotate = Vector3.zero;
		
		if(Input.GetKey(KeyCode.W))
		{
			sInputRotate.x = -sensitivity;
			bInput = true;
		}
		
		if(Input.GetKey(KeyCode.S))
		{
			sInputRotate.x = sensitivity;
			bInput = true;
		}
		
		if(Input.GetKey(KeyCode.A))
		{
			sInputRotate.y = -sensitivity;
			bInput = true;
		}
		
		if(Input.GetKey(KeyCode.D))
		{
			sInputRotate.y = sensitivity;
			bInput = true;
		}
		Vector3 endPos = m_objMgrControl.transform.localEulerAngles;
		float fTime = Time.deltaTime;
		Vector3 prePos = m_objMgrControl.transform.localEulerAngles + sInputRotate;
		
		endPos = Vector3.Lerp(m_objMgrControl.transform.localEulerAngles, prePos, fTime);
		
		if(bInput)
		{
			if(180.0f > m_objMgrControl.transform.localEulerAngles.x)
			{
				if(Move_DownRotateX < m_objMgrControl.transform.localEulerAngles.x)
				{
					m_eNextState = TUTORIAL.TUTORIAL_SHOT;
					SetState(TUTORIAL.TUTORIAL_REACTION_OK);
					endPos.x = Move_DownRotateX;
				}
			}
			if(180.0f < m_objMgrControl.transform.localEulerAngles.x)
			{
				if(Move_UpRotateX > m_objMgrControl.transform.localEulerAngles.x)
				{
					m_eNextState = TUTORIAL.TUTORIAL_SHOT;
					SetState(TUTORIAL.TUTORIAL_REACTION_OK);
					endPos.x = Move_UpRotateX;
				}
			}
			if(180.0f > m_objMgrControl.transform.localEulerAngles.y)
			{
				if(Move_RightRotateY < m_objMgrControl.transform.localEulerAngles.y)
				{
					m_eNextState = TUTORIAL.TUTORIAL_SHOT;
					SetState(TUTORIAL.TUTORIAL_REACTION_OK);
					endPos.y = Move_RightRotateY;
				}
			}
			if(180.0f < m_objMgrControl.transform.localEulerAngles.y)
			{
				if(Move_LeftRotateY > m_objMgrControl.transform.localEulerAngles.y)
				{
					m_eNextState = TUTORIAL.TUTORIAL_SHOT;
					SetState(TUTORIAL.TUTORIAL_REACTION_OK);
					endPos.y = Move_LeftRotateY;
				}
			}
			m_objMgrControl.transform.localEulerAngles = endPos;
		}
	}

	/// <summary>
	/// Free keyboard look used by the key shot and fight handlers. It uses the wider public window,
	/// where reaching a limit only clamps the view. The Lerp factor comes from
	/// GameManager.GetInputTime, and releasing all keys eases the view back to centre.
	/// </summary>
	void KeyMove()
	{
		bool bInput = false;
		Vector3 sInputRotate = Vector3.zero;
		
		if(Input.GetKey(KeyCode.W))
		{
			sInputRotate.x = -sensitivity;
			bInput = true;
		}
		
		if(Input.GetKey(KeyCode.S))
		{
			sInputRotate.x = sensitivity;
			bInput = true;
		}
		
		if(Input.GetKey(KeyCode.A))
		{
			sInputRotate.y = -sensitivity;
			bInput = true;
		}
		
		if(Input.GetKey(KeyCode.D))
		{
			sInputRotate.y = sensitivity;
			bInput = true;
		}
		Vector3 endPos = m_objMgrControl.transform.localEulerAngles;
		float fTime = GameManager.instance.GetInputTime();
		Vector3 prePos = m_objMgrControl.transform.localEulerAngles + sInputRotate;
		
		endPos = Vector3.Lerp(m_objMgrControl.transform.localEulerAngles, prePos, fTime);
		
		if(bInput)
		{
			if(180.0f > m_objMgrControl.transform.localEulerAngles.x)
			{
				if(DownRotateX < m_objMgrControl.transform.localEulerAngles.x)
				{
					endPos.x = DownRotateX;
				}
			}
			if(180.0f < m_objMgrControl.transform.localEulerAngles.x)
			{
				if(UpRotateX > m_objMgrControl.transform.localEulerAngles.x)
				{
					endPos.x = UpRotateX;
				}
			}
			if(180.0f > m_objMgrControl.transform.localEulerAngles.y)
			{
				if(RightRotateY < m_objMgrControl.transform.localEulerAngles.y)
				{
					endPos.y = RightRotateY;
				}
			}
			if(180.0f < m_objMgrControl.transform.localEulerAngles.y)
			{
				if(LeftRotateY > m_objMgrControl.transform.localEulerAngles.y)
				{
					endPos.y = LeftRotateY;
				}
			}
			m_objMgrControl.transform.localEulerAngles = endPos;
		}
		
		if (!bInput)
		{//이동 후 원위치
			Vector3 sTemp = Vector3.zero;
			//180도를 넘으면 0도로가 아니라 360도로 가야함
			if(180.0f < m_objMgrControl.transform.localEulerAngles.y)
			{
				sTemp.y = 360.0f;
			}
			if(180.0f < m_objMgrControl.transform.localEulerAngles.x)
			{
				sTemp.x = 360.0f;
			}
			m_objMgrControl.transform.localEulerAngles = Vector3.Lerp(m_objMgrControl.transform.localEulerAngles, sTemp, 5.0f * fTime);
		}
	}

	/// <summary>
	/// Splits the screen at half its width: a touch that begins on the right starts automatic fire
	/// and clears the text, and touches moving on the left steer within the wider window.
	/// Screen.width / 2 is integer division, so a touch exactly at that x does neither.
	/// </summary>
	void TutorialTouchShot()
	{
		bool bInput = false;
		float fTime = Time.deltaTime;
		if (0 < Input.touchCount)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch tTouch = Input.GetTouch (i);
				if (tTouch.phase == TouchPhase.Began)
				{
					if (Screen.width / 2 < tTouch.position.x)
					{
						m_sFpsManager.m_sGunScript.SendMessage("StartFire", FireRateMode.AUTO_SHOT);
						m_txtTurorial.SetText(string.Empty);
					}
				}else if(tTouch.phase == TouchPhase.Ended)
				{
					// Fire ends here only for a touch whose finger id matches the stored fire id.
					if(m_iTouchId_FIre == tTouch.fingerId)
					{
						m_sFpsManager.m_sGunScript.SendMessage("EndFire");
					}
					if(m_iTouchId_Move == tTouch.fingerId)
					{
						m_iTouchId_Move = -1;
					}
				}

				if (tTouch.phase == TouchPhase.Moved || tTouch.phase == TouchPhase.Stationary)
				{
					if(Screen.width / 2 > tTouch.position.x)
					{
						bInput = true;
						Vector2 vMove = tTouch.deltaPosition;
						float fMoveX = vMove.x * sensitivity;
						fMoveX *= -1.0f;
						float fMoveY = vMove.y * sensitivity;
						fMoveY *= -1.0f;
						
						Vector3 sMove = m_objMgrControl.transform.localEulerAngles + new Vector3(fMoveY, -fMoveX, 0);
						m_objMgrControl.transform.localEulerAngles = Vector3.Lerp(m_objMgrControl.transform.localEulerAngles, sMove, fTime);

						Vector3 vResult = m_objMgrControl.transform.localEulerAngles;
						if(180.0f > m_objMgrControl.transform.localEulerAngles.x)
						{
							if(DownRotateX < m_objMgrControl.transform.localEulerAngles.x)
							{
								//+방향
								vResult.x = DownRotateX;
							}
						}
						if(180.0f < m_objMgrControl.transform.localEulerAngles.x)
						{
							if(UpRotateX > m_objMgrControl.transform.localEulerAngles.x)
							{
								//-방향
								vResult.x = UpRotateX;
							}
						}
						if(180.0f > m_objMgrControl.transform.localEulerAngles.y)
						{
							if(RightRotateY < m_objMgrControl.transform.localEulerAngles.y)
							{
								vResult.y = RightRotateY;
							}
						}
						if(180.0f < m_objMgrControl.transform.localEulerAngles.y)
						{
							if(LeftRotateY > m_objMgrControl.transform.localEulerAngles.y)
							{
								vResult.y = LeftRotateY;
							}
						}
						m_objMgrControl.transform.localEulerAngles = vResult;
					}
				}
			}
		}
		
		if (!bInput)
		{//이동 후 원위치
			Vector3 sTemp = Vector3.zero;
			//180도를 넘으면 0도로가 아니라 360도로 가야함
			if(180.0f < m_objMgrControl.transform.localEulerAngles.y)
			{
				sTemp.y = 360.0f;
			}
			if(180.0f < m_objMgrControl.transform.localEulerAngles.x)
			{
				sTemp.x = 360.0f;
			}
			m_objMgrControl.transform.localEulerAngles = Vector3.Lerp(m_objMgrControl.transform.localEulerAngles, sTemp, fTime * 5.0f);
		}
	}


	/// <summary>
	/// Taps come through iPhoneToMouse: a tap that begins on the right half sends Fire, and any tap
	/// that ends sends EndFire. Aiming is left to KeyMove, which runs every frame.
	/// </summary>
	void	TutorialKeyShot()
	{
		if (0 < iPhoneToMouse.touchCount)
		{
			for (int i = 0; i < iPhoneToMouse.touchCount; i++)
			{
				iPhoneToMouse.pos sTouch = iPhoneToMouse.GetTouch (i);
				
				if (sTouch.phase == TouchPhase.Began)
				{
					if (Screen.width / 2 < sTouch.position.x)
					{
						m_sFpsManager.m_sGunScript.SendMessage ("Fire");
						m_txtTurorial.SetText(string.Empty);
					}
				}
				else if (sTouch.phase == TouchPhase.Ended)
				{
					m_sFpsManager.m_sGunScript.SendMessage ("EndFire");
				}
			}
		}
		
		KeyMove ();
	}

	/// <summary>
	/// Waits for a tap whose UI ray hits a collider named reload. That reloads the gun, releases
	/// the zombies and swaps in the fight handler for the platform, so later frames no longer run
	/// this check; other taps are ignored.
	/// </summary>
	void TutorialReloadStart()
	{
		if (0 < iPhoneToMouse.touchCount)
		{
			for (int i = 0; i < iPhoneToMouse.touchCount; i++)
			{
				iPhoneToMouse.pos sTouch = iPhoneToMouse.GetTouch (i);
				if (sTouch.phase == TouchPhase.Began)
				{
					RaycastHit sInfo;
					Vector3 vVector = sTouch.position;
					Ray ray = UiCamera.ScreenPointToRay(vVector);
					//재장전 타켓
					if (Physics.Raycast(ray, out sInfo))
					{
						if("reload" == sInfo.collider.gameObject.name)
						{
							m_sFpsManager.m_sGunScript.SendMessage("Reload");
							m_objMgrZombie.SendMessage("SetScript", true);
							m_txtTurorial.SetText(string.Empty);

							if (Application.platform == RuntimePlatform.Android) {
								UpdateInput = TutorialTouchReloadFight;
							} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
								UpdateInput = TutorialTouchReloadFight;
							} else {
								UpdateInput = TutorialKeyReloadFight;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// A touch that begins over any UI collider is used only for the button, never for firing or
	/// steering. Touches that miss start fire on the right or become the steering finger on the
	/// left, and only that finger's moves turn the view, with t taken from GetInputTime.
	/// </summary>
	void TutorialTouchReloadFight()
	{
		bool bInput = false;
		float fTime = GameManager.instance.GetInputTime();
		if (0 < Input.touchCount)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch tTouch = Input.GetTouch (i);
				if (tTouch.phase == TouchPhase.Began)
				{
					RaycastHit sInfo;
					Vector3 vVector = tTouch.position;
					Ray ray = UiCamera.ScreenPointToRay(vVector);
					//재장전 타켓
					if (Physics.Raycast(ray, out sInfo))
					{
						if("reload" == sInfo.collider.gameObject.name)
						{
							m_sFpsManager.m_sGunScript.SendMessage("Reload");
						}
						
					}else{
						if (Screen.width / 2 < tTouch.position.x)
						{
							m_sFpsManager.m_sGunScript.SendMessage("StartFire", FireRateMode.AUTO_SHOT);
							m_iTouchId_FIre = tTouch.fingerId;
						}

						if(Screen.width / 2 > tTouch.position.x)
						{
							m_iTouchId_Move = tTouch.fingerId;
						}
					}
				}else if(tTouch.phase == TouchPhase.Ended)
				{
					if(m_iTouchId_FIre == tTouch.fingerId)
					{
						m_sFpsManager.m_sGunScript.SendMessage("EndFire");
					}
					if(m_iTouchId_Move == tTouch.fingerId)
					{
						m_iTouchId_Move = -1;
					}
				}
				
				if (tTouch.phase == TouchPhase.Moved || tTouch.phase == TouchPhase.Stationary)
				{
					if(m_iTouchId_Move == tTouch.fingerId)
					{
						bInput = true;
						Vector2 vMove = tTouch.deltaPosition;
						float fMoveX = vMove.x * sensitivity;
						fMoveX *= -1.0f;
						float fMoveY = vMove.y * sensitivity;
						fMoveY *= -1.0f;
						
						Vector3 sMove = m_objMgrControl.transform.localEulerAngles + new Vector3(fMoveY, -fMoveX, 0);
						m_objMgrControl.transform.localEulerAngles = Vector3.Lerp(m_objMgrControl.transform.localEulerAngles, sMove, fTime);

						Vector3 vResult = m_objMgrControl.transform.localEulerAngles;
						if(180.0f > m_objMgrControl.transform.localEulerAngles.x)
						{
							if(DownRotateX < m_objMgrControl.transform.localEulerAngles.x)
							{
								//+방향
								vResult.x = DownRotateX;
							}
						}
						if(180.0f < m_objMgrControl.transform.localEulerAngles.x)
						{
							if(UpRotateX > m_objMgrControl.transform.localEulerAngles.x)
							{
								//-방향
								vResult.x = UpRotateX;
							}
						}
						if(180.0f > m_objMgrControl.transform.localEulerAngles.y)
						{
							if(RightRotateY < m_objMgrControl.transform.localEulerAngles.y)
							{
								vResult.y = RightRotateY;
							}
						}
						if(180.0f < m_objMgrControl.transform.localEulerAngles.y)
						{
							if(LeftRotateY > m_objMgrControl.transform.localEulerAngles.y)
							{
								vResult.y = LeftRotateY;
							}
						}
						m_objMgrControl.transform.localEulerAngles = vResult;
					}
				}
			}
		}
		
		if (!bInput)
		{//이동 후 원위치
			Vector3 sTemp = Vector3.zero;
			//180도를 넘으면 0도로가 아니라 360도로 가야함
			if(180.0f < m_objMgrControl.transform.localEulerAngles.y)
			{
				sTemp.y = 360.0f;
			}
			if(180.0f < m_objMgrControl.transform.localEulerAngles.x)
			{
				sTemp.x = 360.0f;
			}
			m_objMgrControl.transform.localEulerAngles = Vector3.Lerp(m_objMgrControl.transform.localEulerAngles, sTemp, 5.0f * fTime);
		}
	}

	/// <summary>
	/// Keyboard counterpart: a tap that misses the UI and lands on the right sends Fire, every
	/// ended tap sends EndFire, and KeyMove handles aiming.
	/// </summary>
	void TutorialKeyReloadFight()
	{
		if (0 < iPhoneToMouse.touchCount)
		{
			for (int i = 0; i < iPhoneToMouse.touchCount; i++)
			{
				iPhoneToMouse.pos sTouch = iPhoneToMouse.GetTouch (i);
				if (sTouch.phase == TouchPhase.Began)
				{
					RaycastHit sInfo;
					Vector3 vVector = sTouch.position;
					Ray ray = UiCamera.ScreenPointToRay(vVector);
					//재장전 타켓
					if (Physics.Raycast(ray, out sInfo))
					{
						if("reload" == sInfo.collider.gameObject.name)
						{
							m_sFpsManager.m_sGunScript.SendMessage("Reload");
						}
					}else{
						if (Screen.width / 2 < sTouch.position.x)
						{
							m_sFpsManager.m_sGunScript.SendMessage("Fire");
						}
					}
				}
				else if (sTouch.phase == TouchPhase.Ended)
				{
					m_sFpsManager.m_sGunScript.SendMessage("EndFire");
				}
			}
		}
		KeyMove ();
	}


	/// <summary>
	/// Works like TutorialReloadStart but for the collider named BlitTime: it calls BlitTime on the
	/// FpsManagerScript, releases the zombies and swaps in the bullet-time fight handler.
	/// </summary>
	void TutorialBlitTimeStart()
	{
		if (0 < iPhoneToMouse.touchCount)
		{
			for (int i = 0; i < iPhoneToMouse.touchCount; i++)
			{
				iPhoneToMouse.pos sTouch = iPhoneToMouse.GetTouch (i);
				if (sTouch.phase == TouchPhase.Began)
				{
					RaycastHit sInfo;
					Vector3 vVector = sTouch.position;
					Ray ray = UiCamera.ScreenPointToRay(vVector);
					if (Physics.Raycast(ray, out sInfo))
					{
						if("BlitTime" == sInfo.collider.gameObject.name)
						{
							m_sFpsManager.BlitTime();
							m_objMgrZombie.SendMessage("SetScript", true);
							m_txtTurorial.SetText(string.Empty);

							if (Application.platform == RuntimePlatform.Android) {
								UpdateInput = TutorialTouchBlitFight;
							} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
								UpdateInput = TutorialTouchBlitFight;
							} else {
								UpdateInput = TutorialKeyBlitTimeFight;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Same flow as TutorialTouchReloadFight, except both the reload and BlitTime buttons respond
	/// and the Lerp factor is Time.deltaTime.
	/// </summary>
	void TutorialTouchBlitFight()
	{
		bool bInput = false;
		float fTime = Time.deltaTime;
		if (0 < Input.touchCount)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch tTouch = Input.GetTouch (i);
				if (tTouch.phase == TouchPhase.Began)
				{
					RaycastHit sInfo;
					Vector3 vVector = tTouch.position;
					Ray ray = UiCamera.ScreenPointToRay(vVector);
					//재장전 타켓
					if (Physics.Raycast(ray, out sInfo))
					{
						if("reload" == sInfo.collider.gameObject.name)
						{
							m_sFpsManager.m_sGunScript.SendMessage("Reload");
						}
						
						if("BlitTime" == sInfo.collider.gameObject.name)
						{
							m_sFpsManager.BlitTime();
						}
					}else{
						if (Screen.width / 2 < tTouch.position.x)
						{
							m_sFpsManager.m_sGunScript.SendMessage("StartFire", FireRateMode.AUTO_SHOT);
							m_iTouchId_FIre = tTouch.fingerId;
						}

						if(Screen.width / 2 > tTouch.position.x)
						{
							m_iTouchId_Move = tTouch.fingerId;
						}
					}
				}else if(tTouch.phase == TouchPhase.Ended)
				{
					if(m_iTouchId_FIre == tTouch.fingerId)
					{
						m_sFpsManager.m_sGunScript.SendMessage("EndFire");
					}
					if(m_iTouchId_Move == tTouch.fingerId)
					{
						m_iTouchId_Move = -1;
					}
				}
				
				if (tTouch.phase == TouchPhase.Moved || tTouch.phase == TouchPhase.Stationary)
				{
					if(m_iTouchId_Move == tTouch.fingerId)
					{
						bInput = true;
						Vector2 vMove = tTouch.deltaPosition;
						float fMoveX = vMove.x * sensitivity;
						fMoveX *= -1.0f;
						float fMoveY = vMove.y * sensitivity;
						fMoveY *= -1.0f;
						
						Vector3 sMove = m_objMgrControl.transform.localEulerAngles + new Vector3(fMoveY, -fMoveX, 0);
						m_objMgrControl.transform.localEulerAngles = Vector3.Lerp(m_objMgrControl.transform.localEulerAngles, sMove, fTime);

						Vector3 vResult = m_objMgrControl.transform.localEulerAngles;
						if(180.0f > m_objMgrControl.transform.localEulerAngles.x)
						{
							if(DownRotateX < m_objMgrControl.transform.localEulerAngles.x)
							{
								//+방향
								vResult.x = DownRotateX;
							}
						}
						if(180.0f < m_objMgrControl.transform.localEulerAngles.x)
						{
							if(UpRotateX > m_objMgrControl.transform.localEulerAngles.x)
							{
								//-방향
								vResult.x = UpRotateX;
							}
						}
						if(180.0f > m_objMgrControl.transform.localEulerAngles.y)
						{
							if(RightRotateY < m_objMgrControl.transform.localEulerAngles.y)
							{
								vResult.y = RightRotateY;
							}
						}
						if(180.0f < m_objMgrControl.transform.localEulerAngles.y)
						{
							if(LeftRotateY > m_objMgrControl.transform.localEulerAngles.y)
							{
								vResult.y = LeftRotateY;
							}
						}
						m_objMgrControl.transform.localEulerAngles = vResult;
					}
				}
			}
		}
		
		if (!bInput)
		{//이동 후 원위치
			Vector3 sTemp = Vector3.zero;
			//180도를 넘으면 0도로가 아니라 360도로 가야함
			if(180.0f < m_objMgrControl.transform.localEulerAngles.y)
			{
				sTemp.y = 360.0f;
			}
			if(180.0f < m_objMgrControl.transform.localEulerAngles.x)
			{
				sTemp.x = 360.0f;
			}
			m_objMgrControl.transform.localEulerAngles = Vector3.Lerp(m_objMgrControl.transform.localEulerAngles, sTemp, fTime * 5.0f);
		}
	}

	/// <summary>
	/// Keyboard fight handler with both buttons active; taps that miss the UI on the right half
	/// fire, and KeyMove aims.
	/// </summary>
	void TutorialKeyBlitTimeFight()
	{
		if (0 < iPhoneToMouse.touchCount)
		{
			for (int i = 0; i < iPhoneToMouse.touchCount; i++)
			{
				iPhoneToMouse.pos sTouch = iPhoneToMouse.GetTouch (i);
				if (sTouch.phase == TouchPhase.Began)
				{
					RaycastHit sInfo;
					Vector3 vVector = sTouch.position;
					Ray ray = UiCamera.ScreenPointToRay(vVector);
					//재장전 타켓
					if (Physics.Raycast(ray, out sInfo))
					{
						if("reload" == sInfo.collider.gameObject.name)
						{
							m_sFpsManager.m_sGunScript.SendMessage("Reload");
						}
						
						if("BlitTime" == sInfo.collider.gameObject.name)
						{
							m_sFpsManager.BlitTime();
						}
					}else{
						if (Screen.width / 2 < sTouch.position.x)
						{
							m_sFpsManager.m_sGunScript.SendMessage("Fire");
						}
					}
				}
				else if (sTouch.phase == TouchPhase.Ended)
				{
					m_sFpsManager.m_sGunScript.SendMessage("EndFire");
				}
			}
		}
		KeyMove ();
	}
}
