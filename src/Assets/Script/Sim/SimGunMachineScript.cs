/*
 * Machine gun variant of SimGunScript. Init loads a belt-link prefab named after the current gun,
 * and every Fire spawns one after the base firing.
 */
using UnityEngine;

public class SimGunMachineScript : SimGunScript {
	protected GameObject	m_objFireShellBelt;
	public Vector3			m_vecFireShellBelt = new Vector3(240, -120, 5);
	public override void Init() {
		base.Init();
		string strPath		= "Sim_FireShell/" + GameManager.instance.strGun + "FireShellBelt";
		m_objFireShellBelt	= Resources.Load(strPath) as GameObject;
	}
	protected override void Fire() {
		base.Fire();
		FireShellBeltExplosition();
	}
	protected void FireShellBeltExplosition() {
		// The link is placed under the gun so m_vecFireShellBelt is a local offset, then detached
		// so it moves on its own, using the gun's shell material.
		GameObject objFireShell = Instantiate(m_objFireShellBelt) as GameObject;
		objFireShell.transform.parent			= transform;
		objFireShell.transform.localPosition	= m_vecFireShellBelt;
		objFireShell.renderer.sharedMaterial	= m_matGunShell;
		objFireShell.transform.parent = null;
	}
}
