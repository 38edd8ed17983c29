/*
 * Drives one enemy's life cycle on a sprite rig. It stays inert until ViewOrganic with a matching
 * organic id starts ViewProcess, then waits hidden until the manager's zombie clock passes its
 * view time, when Show enables its sprites, colliders and mover. A mover component chosen in
 * SetMove handles travel, and once SetMoveEnd marks arrival, Update repeats the attack clip on a
 * timer. Damage and HeadShot subtract from Energy and play a hit shake and sound; below zero,
 * ProcessDie runs DeadZombie, which reports to the manager and destroys the object. Color and
 * hit-offset changes are staged in fields and applied in LateUpdate.
 */
using UnityEngine;
using System.Collections;

public class ZombieScript : MonoBehaviour{
	public static float	UP_ENERGY		= 0.3f;
	public float		PERCENT_HEADSHOT	= 1.3f;		//headshot dmg
	public float		ALPHA_TIME		= 0.15f;	//All Zombie
	public float		END_ZOMBIE_LINE;
	
	/// <summary>
	/// Remaining health, scaled once by UpgradeEnergy and reduced by hits; death happens only once
	/// it drops below zero, not at exactly zero.
	/// </summary>
	public float		Energy;
	protected GameObject		m_objUser;
	protected FpsManagerScript	m_sUser;
	
	protected ZombieManagerScript	m_objZombieManager;
	
	public AudioClip	sndHitHeadShot;
	public AudioClip	sndHitBody;
	public AudioClip	sndDie;
	public AudioClip[]	m_arrSndJump;
	
	protected ZOMBIEGROUP		m_iGroup;
	protected int			m_iId;
	protected int			m_iOrganic;
	protected ZOMBIE_MOVE		m_zMove;
	public float			m_fAttackDamage;
	
	public string			m_strAniDefault;
	public string			m_strAniAttack;
	public string			m_strAniMove;
	public string			m_strAniHeadShotDie;
	public string[]			m_strAniJump;
	public string[]			m_strAniDie;
	
	protected bool			m_bMoveEnd;
	public float			m_fAttackTime;
	protected float			m_fWaitTimeAttack;
	protected	string			m_strScript;

	protected bool			m_bDie;
	/// <summary>
	/// Speed and move kind read by SetMove, where m_iTempMove is cast to ZOMBIE_MOVE to pick the
	/// mover component.
	/// </summary>
	public float			m_fTempSpeed;
	public int			m_iTempMove;
	
	/// <summary>
	/// Copied in Awake from whether the first item is equipped; without it, ZOMBIE_DEFENSE2 zombies
	/// ignore Damage.
	/// </summary>
	protected bool			m_bIronBullet;
	protected float			m_fTime;
	protected bool			m_bAppearance;
	
	/// <summary>
	/// Hit-shake state: the sprite offset swings around m_vOffSetBase starting at m_fDamageMove,
	/// shrinking by m_fDamageMoveDecrease per second until it is inside plus or minus
	/// m_fDamageMoveEnd.
	/// </summary>
	protected bool			m_bDamage;
	protected Vector3		m_vOffSetBase;
	public float			m_fDamageMove;
	public float			m_fDamageMoveDecrease;
	public float			m_fDamageMoveEnd;
	
	protected float 		m_fViewTime;

	/// <summary>
	/// Pending tint; while this is set, ChangeColor pushes m_cColor to the sprite every LateUpdate.
	/// </summary>
	protected bool			m_bChangeColor;
	protected Color			m_cColor;
	
	public	Color 			m_cBaseColor = new Color(0.5f, 0.5f, 0.5f, 0.5f );
	public	Sprite			m_sprite;
	
	/// <summary>
	/// m_bOn gates Update and LateUpdate, m_bHide stays true until Show, and m_bView true keeps
	/// sprites hidden even while shown.
	/// </summary>
	protected bool			m_bHide;
	protected bool			m_bOn;
	protected bool			m_bView;
	
	public virtual void Awake()
	{	
		m_bMoveEnd			= false;
		m_fTime				= 0.0f;
		m_fViewTime			= 0.0f;
		m_bAppearance		= true;
		m_bOn				= false;
		
		// iOrganic 체크
		m_iOrganic = 0;
		
		SItem itemTemp		= GameManager.instance.ItemData[0];
		m_bIronBullet		= itemTemp.Equip;	
		
		m_fWaitTimeAttack	= 0.0f;
		// m_bMoveEnd was just cleared, so this plays m_strAniMove unless m_zMove already reads
		// MOVE_FLY.
		DefaultAnimation();
		
		m_bDamage			= false;
		m_bChangeColor		= false;
		
		if ( m_sprite )
		{
			m_vOffSetBase = m_sprite.offset;
		}
		
		// Starts hidden and fully transparent; Appearance fades the alpha back in after Show.
		m_bHide		= true;
		
		Color cColor	= m_sprite.color;
		cColor.a		= 0.0f;
		SetColor( cColor );
	}
	
	/// <summary>
	/// Tints every child renderer's _TintColor with m_cBaseColor plus the given RGB, e.g. base red
	/// 0.5 plus 0.2 gives 0.7, while alpha stays at the base 0.5.
	/// </summary>
	protected void ChangeStageColor( Color cCol )
	{
		Color cColor = m_cBaseColor;
		
		cColor.r += cCol.r;
		cColor.g += cCol.g;
		cColor.b += cCol.b;
		
		Renderer[] vRender = GetComponentsInChildren<Renderer>();
		foreach( Renderer renderer in vRender )
		{
			if ( renderer.material )
			{
				renderer.material.SetColor( "_TintColor", cColor );
			}
		}
	}
	
	/// <summary>
	/// Always records the flag for later Show calls, but only touches the sprites once the zombie
	/// is switched on and no longer hidden; a true value hides them.
	/// </summary>
	protected virtual void View( bool bView )
	{
		m_bView = bView;
		
		if ( !m_bOn )
		{
			return;
		}
		
		if ( m_bHide )
		{
			return;
		}
		
		Sprite[] vSprite = GetComponentsInChildren<Sprite>();
		foreach ( Sprite sprite in vSprite )
		{
			sprite.Hide( bView );
		}
	}
	
	/// <summary>
	/// Scales Energy and attack damage once from the current set, using the manager's hell wave set
	/// on stages above 30. Set 3 picks index 2, so 100 energy becomes 142 before the difficulty
	/// factor and flooring. The set must be 1 to 5 to stay inside the table. On hell stages only
	/// Energy gets the HELL_ENERGY factor, and damage is not difficulty-scaled.
	/// </summary>
	protected void UpgradeEnergy()
	{
		int iSet = 0;
		
		if ( 30 < GameManager.instance.Stage )
		{
			iSet = m_objZombieManager.HellWaveSet - 1;
		}
		else
		{
			iSet = GameManager.instance.Set - 1;
		}
		
		float[] up_energy = {0.0f, 0.30f, 0.42f, 0.59f, 0.95f};
		Energy *= 1.0f + up_energy[iSet];
		m_fAttackDamage *= 1.0f + up_energy[iSet];
		
		if ( 30 < GameManager.instance.Stage )
		{
			Energy *= ZombieManagerScript.HELL_ENERGY;
		}
		else
		{
			Energy *= 1.0f + m_objZombieManager.DifficultyEnergy();
			m_fAttackDamage *= 1.0f + m_objZombieManager.DifficultyEnergy();
		}	
		
		// Flooring keeps both values whole after the fractional multipliers.
		Energy			= Mathf.Floor( Energy );
		m_fAttackDamage	= Mathf.Floor( m_fAttackDamage );
	}
	
	public bool OnHide()
	{
		return m_bHide;
	}
	
	protected void SetHide( bool bHide )
	{
		m_bHide = bHide;
	}
	
	public virtual void Start()
	{
	
	}
	
	protected void ViewTime( float fViewTime )
	{
		m_fViewTime = fViewTime;
	}
	
	protected void SetOrganic( int iOrganic )
	{
		m_iOrganic = iOrganic;
	}
	
	/// <summary>
	/// Switches the zombie on and re-enables this component, then enables animation one frame
	/// later.
	/// </summary>
	protected IEnumerator ViewProcess()
	{
		m_bOn = true;
		
		SetManagerScript( true );
	
		yield return	null;
		animation.enabled	= true;
		
		yield return	null;
	}
	
	/// <summary>
	/// Only the zombie whose organic id matches the broadcast value starts up.
	/// </summary>
	protected void ViewOrganic( int iViewOrganic )
	{
		if ( iViewOrganic == m_iOrganic )
		{
			StartCoroutine( ViewProcess() );
		}
	}

	protected void  SetManagerScript( bool bOn )
	{
		ZombieScript	temp	= GetComponent( "ZombieScript" ) as ZombieScript;
		temp.enabled			= bOn;
	}
	
	/// <summary>
	/// Freezes animations, disables the mover via SetScript, and moves every collider-bearing child
	/// to the default layer with its collider off, so shots pass through while hidden.
	/// </summary>
	public virtual void Hide()
	{
		animation.enabled = false;
		
		foreach (AnimationState state in animation)
		{
			state.speed = 0.0f;
		}
		
		SendMessage( "SetScript", false );
		gameObject.layer = (int)LAYERGROUP.DEFUALT_LAYER;
		
		SetManagerScript( false );
		
		Sprite[] vSprite = GetComponentsInChildren<Sprite>();
		foreach ( Sprite sprite in vSprite )
		{
			sprite.Hide( true );	
			sprite.enabled	= false;
			
			if ( sprite.collider )
			{
				sprite.collider.enabled	= false;
				sprite.gameObject.layer	= (int)LAYERGROUP.DEFUALT_LAYER;
			}
		}
		
		Transform[] vTransform = GetComponentsInChildren<Transform>();
		foreach ( Transform trans in vTransform )
		{
			if ( trans.collider )
			{
				trans.collider.enabled	= false;
				trans.gameObject.layer	= (int)LAYERGROUP.DEFUALT_LAYER;
			}
		}
		
		m_bHide		= true;
	}
	
	public bool GetDead()
	{
		return m_bDie;
	}
	
	/// <summary>
	/// Reverses Hide: restores animation speed, re-enables the mover and the colliders on the
	/// ZOMBIE_BODY layer, and plays a jump sound for jumping movers.
	/// </summary>
	public virtual void Show()
	{	
		foreach (AnimationState state in animation)
		{
			state.speed = 1.0f;
		}
		
		SendMessage( "SetScript", true );
		gameObject.layer = (int)LAYERGROUP.ZOMBIE_BODY;
		
		if ( m_zMove == ZOMBIE_MOVE.MOVE_JUMP || m_zMove == ZOMBIE_MOVE.MOVE_ONEJUMP )
		{
			JumpSound();
		}
		
		Sprite[] vSprite = GetComponentsInChildren<Sprite>();
		foreach ( Sprite sprite in vSprite )
		{
			// Sprites stay hidden when View(true) was requested earlier.
			if ( !m_bView	)
			{
				sprite.Hide( false );	
			}
			
			sprite.enabled	= true;
			
			if ( sprite.collider )
			{
				sprite.collider.enabled	= true;
				sprite.gameObject.layer	= (int)LAYERGROUP.ZOMBIE_BODY;
			}
		}
		
		Transform[] vTransform = GetComponentsInChildren<Transform>();
		foreach ( Transform trans in vTransform )
		{
			if ( trans.collider )
			{
				trans.collider.enabled	= true;
				trans.gameObject.layer	= (int)LAYERGROUP.ZOMBIE_BODY;
			}
		}
		
		m_bHide		= false;
	}
	
	/// <summary>
	/// Marks arrival and, unless dead, starts the attack clip at once; Update then repeats it every
	/// m_fAttackTime.
	/// </summary>
	public virtual void SetMoveEnd()
	{
		m_bMoveEnd	= true;
		if ( !m_bDie )
		{
			animation.Play( m_strAniAttack );
		}
	}
	
	/// <summary>
	/// Adds the mover component named by the move kind and sends it OnStart; side movers also get
	/// their direction through SetDir. The speed message goes out last, after the mover exists.
	/// </summary>
	protected virtual void SetMove( ZOMBIE_MOVE	zMove )
	{	
		// zMove로 들어오는 값이 불안정할 수 있으므로 미리 목적지를 초기화 한다.
		m_zMove				= (ZOMBIE_MOVE)m_iTempMove;
		
		DefaultAnimation();
		switch ( m_zMove )
		{
		case ZOMBIE_MOVE.MOVE_BASE:
		case ZOMBIE_MOVE.MOVE_WARP:
			m_strScript	= "MoveDirectScript";
			gameObject.AddComponent( m_strScript );
			gameObject.SendMessage( "OnStart" );
			break;
		case ZOMBIE_MOVE.MOVE_LEFTSIDE:
			m_strScript	= "MoveSideScript";
			gameObject.AddComponent( m_strScript );
			gameObject.SendMessage( "OnStart" );
			gameObject.SendMessage( "SetDir", false );
			break;
		case ZOMBIE_MOVE.MOVE_RIGHTSIDE:
			m_strScript	= "MoveSideScript";
			gameObject.AddComponent( m_strScript );
			gameObject.SendMessage( "OnStart" );
			gameObject.SendMessage( "SetDir", true );
			break;
		case ZOMBIE_MOVE.MOVE_JUMP:
			m_strScript	= "MoveJumpScript";
			gameObject.AddComponent( m_strScript );
			gameObject.SendMessage( "OnStart" );
			break;
		case ZOMBIE_MOVE.MOVE_ONEJUMP:
			m_strScript	= "MoveOneShotScript";
			gameObject.AddComponent( m_strScript );
			gameObject.SendMessage( "OnStart" );
			break;
		case ZOMBIE_MOVE.MOVE_FLY:
			m_strScript	= "MoveFlyScript";
			gameObject.AddComponent( m_strScript );
			gameObject.SendMessage( "OnStart" );
			break;
		case ZOMBIE_MOVE.MOVE_DOWN:
			m_strScript	= "MoveDownScript";
			gameObject.AddComponent( m_strScript );
			gameObject.SendMessage( "OnStart" );
			break;
		case ZOMBIE_MOVE.MOVE_CHANGESPEED:
			m_strScript	= "MoveSpeedChangeScript";
			gameObject.AddComponent( m_strScript );
			gameObject.SendMessage( "OnStart" );
			break;
		case ZOMBIE_MOVE.MOVE_CHANGESPEEDSIDE:
			m_strScript	= "MoveSideSpeedChangeScript";
			gameObject.AddComponent( m_strScript );
			gameObject.SendMessage( "OnStart" );
			gameObject.SendMessage( "SetDir", false );
			break;
		}
		
		SendMessage( "SetSpeed", m_fTempSpeed );
	}
	
	public virtual void SetAttackTime( float fTime )
	{
	}
	
	public virtual void SetPosZ( float fPosZ )
	{
	}
	
	protected void SetColor( Color cColor )
	{
		m_bChangeColor	= true;
		m_cColor		= cColor;
	}
	
	/// <summary>
	/// Keeps the sprite's current RGB and only replaces alpha; the change is applied in the next
	/// LateUpdate.
	/// </summary>
	protected void SetAlpha( float fAlpha )
	{
		m_bChangeColor		= true;
		m_cColor			= m_sprite.color;
		m_cColor.a		= fAlpha;
	}
	
	protected void SetEndLine( float fEnd )
	{
		END_ZOMBIE_LINE = fEnd;
	}
	
	protected void SetiD( int iId )
	{
		m_iId = iId;
	}
	
	protected void SetGroup( ZOMBIEGROUP eGroup )
	{
		m_iGroup = eGroup;
	}
	
	/// <summary>
	/// Each call reapplies UpgradeEnergy, so calling it twice compounds the scaling.
	/// </summary>
	protected void SetManager( ZombieManagerScript objManager )
	{
		m_objZombieManager = objManager;
		UpgradeEnergy();
	}
	
	/// <summary>
	/// Drops layers to default so the body stops taking hits, plays the headshot clip or a random
	/// death clip (m_strAniDie must not be empty), and stops the mover if it had not arrived. The
	/// manager is told 0.1 s later, and the object is destroyed one second after that.
	/// </summary>
	public virtual IEnumerator DeadZombie( bool bHeadShot, bool bComboShot = false )
	{
		gameObject.layer	= (int)LAYERGROUP.DEFUALT_LAYER;
		
		if ( 0 < transform.GetChildCount() )
		{
			transform.GetChild( 0 ).gameObject.layer	= (int)LAYERGROUP.DEFUALT_LAYER;
		}
		animation.Stop();
		
		if (bHeadShot == true)
		{
			animation.Play( m_strAniHeadShotDie );
		}
		else
		{
			int	iRandDie	= Random.RandomRange( 0, m_strAniDie.Length );
			string	strAniDie	= m_strAniDie[iRandDie];
			animation.Play( strAniDie );
		}
		
		if ( !m_bMoveEnd )
		{
			SendMessage( "SetScript", false );
		}
			
		yield return	new WaitForSeconds(0.1f);
		
		m_objZombieManager.ZombieDead( bHeadShot, bComboShot );

		yield return new WaitForSeconds( 1.0f );
		Destroy (gameObject);
	}
	
	protected void SetUser( GameObject objUser )
	{
		m_objUser = objUser;
		m_sUser   = (FpsManagerScript)m_objUser.GetComponent( typeof(FpsManagerScript) );
	}
	
	/// <summary>
	/// Hands the scaled attack damage, position and group to the user's FpsManagerScript; SetUser
	/// must have run first.
	/// </summary>
	protected void AttackUser()
	{
		m_sUser.Damage( m_fAttackDamage, transform.position, m_iGroup);
	}
	
	/// <summary>
	/// Plays a random clip from m_arrSndJump; an empty array is skipped.
	/// </summary>
	public void JumpSound()
	{
		if ( 0 < m_arrSndJump.Length )
		{
			int iRand = Random.RandomRange( 0, m_arrSndJump.Length );
			
			audio.clip = m_arrSndJump[iRand];
			audio.Play();
		}
	}
	
	/// <summary>
	/// Headshots skip Damage's hidden and armor checks and multiply damage by PERCENT_HEADSHOT, so
	/// 10 becomes 13. Energy at exactly zero survives, and only a value below zero dies.
	/// </summary>
	public virtual	void HeadShot( float fDamage )
	{
		if ( m_bDie )
		{
			return;
		}
	
		if ( m_zMove == ZOMBIE_MOVE.MOVE_CHANGESPEED || m_zMove == ZOMBIE_MOVE.MOVE_CHANGESPEEDSIDE )
		{
			SendMessage( "ChangeSpeed" );	
		}
		
		Energy -= (fDamage * PERCENT_HEADSHOT);
		
		if ( 0.0f > Energy )
		{
			ProcessDie( true );
		}
		else
		{
			StartDamage();
			audio.clip = sndHitHeadShot;
			audio.Play();
		}
	}
	
	/// <summary>
	/// Returns false when the hit is ignored (dead, hidden, or a ZOMBIE_DEFENSE2 without iron
	/// bullets), and true otherwise, even when the hit kills.
	/// </summary>
	public virtual	bool Damage(float fDamage)
	{	
		if ( m_bDie )
		{
			return false;
		}
		
		if ( m_bHide )
		{
			return false;
		}
		
		if (m_iGroup == ZOMBIEGROUP.ZOMBIE_DEFENSE2 && !m_bIronBullet)
		{
			return false;
		}
		
		if ( m_zMove == ZOMBIE_MOVE.MOVE_CHANGESPEED || m_zMove == ZOMBIE_MOVE.MOVE_CHANGESPEEDSIDE )
		{
			SendMessage( "ChangeSpeed" );	
		}
		
		Energy -= fDamage;
		
		if ( 0.0f > Energy )
		{
			ProcessDie( false );
		}
		else
		{
			StartDamage();
			audio.clip = sndHitBody;
			audio.Play();
		}
		
		return true;	
	}
	
	/// <summary>
	/// The m_bDie guard makes the death sound and DeadZombie start only once, however many hits
	/// land.
	/// </summary>
	public virtual void ProcessDie( bool bHead )
	{	
		if ( 0.0f > Energy && !m_bDie )
	 	{
			m_bDie					= true;
			
			audio.clip				= sndDie;
			audio.Play();
			
			EndDamageView();

			StartCoroutine(DeadZombie( bHead ));
		}
	}

	protected void ChangeColor()
	{
		if ( m_bChangeColor )
		{
			m_sprite.SetColor( m_cColor );	
		}
	}
	
	/// <summary>
	/// Restarts the shake from the base offset pushed to m_fDamageMove along x; ViewDamage then
	/// winds it down.
	/// </summary>
	protected void StartDamage()
	{
		if ( !m_sprite )
		{
			return;
		}
		
		EndDamageView();
		
		m_bDamage		= true;
		Vector3 vecPos	= m_vOffSetBase;
		vecPos.x		= m_fDamageMove;
		m_sprite.SetOffset( vecPos );
	}
	
	/// <summary>
	/// Each frame shrinks the offset magnitude by deltaTime times m_fDamageMoveDecrease and flips
	/// its side. With move 0.2, decrease 1, deltaTime 0.05 and end 0.06, x goes 0.2, -0.15, 0.1,
	/// -0.05 and stops there. The sprite stays red until EndDamageView restores m_cColor.
	/// </summary>
	public virtual void ViewDamage()
	{
		if ( m_bDamage )
		{
			Vector3 vecPos	= m_sprite.offset;
			float fPos	= Mathf.Abs( vecPos.x );
			fPos		-= Time.deltaTime * m_fDamageMoveDecrease;		
			
			if ( 0.0f < vecPos.x )
			{
				fPos *= -1;
			}
			
			vecPos.x		= fPos;
			
			m_sprite.SetOffset( vecPos );
			m_sprite.SetColor( Color.red );
			
			if ( m_fDamageMoveEnd > vecPos.x && -m_fDamageMoveEnd < vecPos.x )
			{
				EndDamageView();
			}
		}
	}
	
	protected void EndDamageView()
	{
		m_bDamage		= false;
		
		if ( m_sprite )
		{	
			m_sprite.SetOffset( m_vOffSetBase );
			m_sprite.SetColor( m_cColor );
		}
	}
	
	/// <summary>
	/// Fades alpha in over ALPHA_TIME using m_fTime, so at 0.075 s with 0.15 the alpha is 0.5. Once
	/// the time has passed, alpha snaps to 1 on one frame and color updates stop on the next.
	/// </summary>
	protected void Appearance()
	{
		if ( m_bAppearance	)
		{
			Color cColor	= m_sprite.color;
			
			if ( ALPHA_TIME > m_fTime )
			{
				cColor.a	= m_fTime / ALPHA_TIME;
				SetColor( cColor );
			}
			else if ( 1.0f > cColor.a )
			{
				cColor.a	= 1.0f;
				SetColor( cColor );
			}
			else
			{
				m_bChangeColor	= false;
				m_bAppearance	= false;
			}
		}
	}
	
	/// <summary>
	/// Does nothing before switch-on; afterwards it runs SetLeftPixel, then the hit shake, then the
	/// pending color, in that order each frame.
	/// </summary>
	public virtual void LateUpdate()
	{
		if ( !m_bOn )
		{
			return;
		}
		
		if ( m_sprite )
		{
			m_sprite.SetLeftPixel();	
		}
		
		ViewDamage();
		ChangeColor();
	}
	
	/// <summary>
	/// Hidden zombies only wait for the manager's clock to pass m_fViewTime and then Show; visible
	/// ones advance m_fTime, fade in, and attack once they have arrived.
	/// </summary>
	public virtual void Update()
	{
		if ( !m_bOn )
		{
			return;
		}
		
		if ( m_bHide )
		{
			if ( m_objZombieManager.GetZombieTiem() > m_fViewTime )
			{
				Show();	
			}
			
			return;	
		}
		
		m_fTime += Time.deltaTime;
		
		Appearance();
		
		if ( m_bMoveEnd )
		{
			Attack();
		}
	}
	
	/// <summary>
	/// Replays the attack clip each time the accumulated wait exceeds m_fAttackTime, then resets
	/// the wait.
	/// </summary>
	public virtual void Attack()
	{
		if ( m_bDie )
		{
			return;
		}
		
		m_fWaitTimeAttack	+= Time.deltaTime;
		
		if ( m_fAttackTime < m_fWaitTimeAttack )
		{
			animation.Stop();
			animation.Play( m_strAniAttack );
			m_fWaitTimeAttack = 0.0f;
		}
	}
	
	public void SetJumpAni( int iId )
	{
		// Ids past the end of m_strAniJump are ignored.
		if ( m_strAniJump.Length > iId )
		{
			animation.Play( m_strAniJump[iId] );
		}
	}
	
	/// <summary>
	/// Fly movers always use the default clip; other movers use the move clip before arriving and
	/// the default clip after.
	/// </summary>
	public void DefaultAnimation()
	{
		if ( m_zMove == ZOMBIE_MOVE.MOVE_FLY )
		{
			animation.Play( m_strAniDefault );
			return;	
		}
		
		if ( m_bMoveEnd )
		{
			animation.Play( m_strAniDefault );
		}
		else
		{
			animation.Play( m_strAniMove );
		}
	}
}
