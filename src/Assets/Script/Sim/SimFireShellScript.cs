/*
 * Animates an ejected shell casing. Start picks a random spin and random horizontal and vertical
 * speeds. Update applies gravity, spin and motion each frame. Once the shell falls below y -330,
 * it sends DecreaseShellComplete to the manager set by SetControl and destroys itself.
 */
using UnityEngine;

public class SimFireShellScript : MonoBehaviour {
	private GameObject	m_objSimManager;

	private float		m_fVerticalSpeed;
	public float		GRAVITY			= 30.0f;

	private float		m_fSpeed;
	public float		SPEED_VALUE		= 0.3f;

	private float		DOWN_END		= -330.0f;

	public float		LEFT		= 50;
	public float		RIGHT		= 400;
	public float		UP			= 200;
	public float		DOWN		= 50;

	public float		MIN_ROTATE		= -1000;
	public float		MAX_ROTATE		= 2000;
	private float		m_fSpeedRotate;
	void Start () {
		m_fSpeedRotate	= Random.RandomRange(MIN_ROTATE, MAX_ROTATE);
		float LeftRight = Random.RandomRange(LEFT, RIGHT);
		float UpDown	= Random.RandomRange(UP, DOWN);
		// Dividing by SPEED_VALUE turns the range into units per second; a random 200 gives about
		// 667.
		m_fSpeed= LeftRight / SPEED_VALUE;
		m_fVerticalSpeed= UpDown / SPEED_VALUE;
	}

	void SetControl(GameObject objManager) {
		m_objSimManager = objManager;
	}
	void Update () {
		// The factor of 60 treats GRAVITY as a per-frame amount at 60 fps, so 30 removes 1800
		// units per second of vertical speed each second.
		m_fVerticalSpeed -= GRAVITY * 60.0f * Time.deltaTime;

		Vector3 vTemp = transform.position;
		transform.Rotate(new Vector3(0, 0, m_fSpeedRotate) * Time.deltaTime);

		vTemp.y	+= m_fVerticalSpeed * Time.deltaTime;
		vTemp.x += m_fSpeed * Time.deltaTime;

		transform.position = vTemp;

		// 특정 위치(Y)에 도달하면 삭제
		if(DOWN_END > transform.position.y) {
			m_objSimManager.SendMessage("DecreaseShellComplete");
			Destroy(gameObject);
		}
	}
}
