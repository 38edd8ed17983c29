/*
 * Pistol variant of SimGunScript that adds a sliding bolt. Fire does nothing when arrShell is
 * empty. Otherwise it resets the fire timers, snaps the gun to its recoil pose, shows the flashes,
 * plays Fire_02, adds smoke, decreases the shells, pushes the bolt back and ejects a shell.
 * CloseAniFire fades the flash and eases the gun and bolt back to their base.
 */
using UnityEngine;

public class SimGunPistolScript : SimGunScript {
	public GameObject	m_objBolt;
	public Vector3		m_vecMoveBolt;
	public float		m_fSpeedBolt;
	private Vector3		m_vecBaseBolt;

	private bool		m_bMoveBlot;

	public override void Init() {
		base.Init();
		m_bMoveBlot		= false;
		// The bolt's resting position is captured here, so Init must run before Fire or
		// CompleteFire.
		m_vecBaseBolt	= m_objBolt.transform.localPosition;
	}
	protected override void Fire() {
		if(1 > arrShell.Count) {
			return;
		}
		m_fTimeReFire		= 0;
		m_bFireAniStart		= true;
		m_fFireTime			= 0;
		// 기본위치 + 기본위치에서 m_vecBound위치(랜덤으로 가져오며 연출이나 발사시에만 바뀜)
		Vector3 vecPosition	= m_vecBasePos + m_vecBound;
		transform.position	= vecPosition;
		transform.rotation	= m_qTargetQut;

		objGunFire.renderer.enabled = true;
		objFire.renderer.enabled = true;
		objFire.animation.Stop();
		objFire.animation.Play("Fire_02");
		CreateSmoke();
		DecreaseShell();

		m_bMoveBlot = true;
		m_objBolt.transform.localPosition	= m_vecBaseBolt + m_vecMoveBolt;
		FireShellExplosition();
	}
	/// <summary>
	/// After the base completion, the bolt snaps straight back to rest.
	/// </summary>
	public override void CompleteFire() {
		base.CompleteFire();
		m_objBolt.transform.localPosition	= m_vecBaseBolt;
	}
	// 여기서 스피드는 Fire_Speed로 고정
	public override void CloseAniFire() {
		if(m_bFireAniStart) {
			m_fFireTime			+= Time.deltaTime;
			if(objGunFire.renderer.enabled) {
				// The elapsed time is clamped to TIME_FIRE, and the flash is hidden once that time
				// has passed.
				if(TIME_FIRE < m_fFireTime) {
					m_fFireTime = TIME_FIRE;
					objGunFire.renderer.enabled = false;
				}
				// The tint is the first colour scaled by 1 - fPer; halfway through TIME_FIRE it is
				// half the starting colour, and at the end it is black.
				float fPer			= m_fFireTime / TIME_FIRE;
				m_cGunColor.r		= m_cFireColorFirst.r - (m_cFireColorFirst.r * fPer);
				m_cGunColor.g		= m_cFireColorFirst.g - (m_cFireColorFirst.g * fPer);
				m_cGunColor.b		= m_cFireColorFirst.b - (m_cFireColorFirst.b * fPer);
				objGunFire.renderer.material.SetColor("_TintColor", m_cGunColor);
			}

			Vector3 vecPosion	= Vector3.Lerp(transform.position, m_vecBasePos, Time.deltaTime * fSpeed);
			transform.position	= vecPosion;
			transform.rotation	= Quaternion.Lerp(transform.rotation, m_qBaseQut, Time.deltaTime * fSpeed);
			// The bolt eases back only while arrShell still has entries; otherwise it stays where
			// it is.
			if(0 < arrShell.Count && m_bMoveBlot) {
				m_objBolt.transform.localPosition 	= Vector3.Lerp(m_objBolt.transform.localPosition, m_vecBaseBolt, Time.deltaTime * m_fSpeedBolt);
				if(m_objBolt.transform.localPosition == m_vecBaseBolt) {
					m_bMoveBlot = false;
				}
			}
			// Unity's Vector3 equality allows a tiny tolerance, so the Lerp eventually counts as
			// arrived, and the pose is then snapped exactly.
			if(m_vecBasePos == transform.position) {
				transform.position	= m_vecBasePos;
				transform.rotation	= m_qBaseQut;
				m_bFireAniStart		= false;
			}
		}
	}
}
