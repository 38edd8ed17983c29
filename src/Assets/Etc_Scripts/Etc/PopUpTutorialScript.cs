/*
 * On start, sends the first supply entry, then this object as controller, then SetScript(true) to
 * the supply popup, so its data and controller are set before it shows.
 */
using UnityEngine;
using System.Collections;

public class PopUpTutorialScript : MonoBehaviour {
	
	public GameObject m_objPopUpSupply;
	
	private void Start()
	{
		ArrayList arrSupply = GameManager.instance.GetArrSupply();
		SupplyData cSupplyData = (SupplyData)arrSupply[0];
		
		m_objPopUpSupply.SendMessage("SetSupply",cSupplyData);
		m_objPopUpSupply.SendMessage("SetControl",gameObject);
		m_objPopUpSupply.SendMessage("SetScript",true);		
	}
	
	private void Update(){
	}	
}
