/*
 * Shows one scroll label and its matching bar marker by index, turning off every other renderer in
 * both arrays.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Xml.Schema;


public class BarScrollScript : MonoBehaviour 
{
	public GameObject[] m_arrTextScroll;
	public GameObject[] m_arrOnBarScroll;
	
	private void SetNum(int iSet)
	{
		if(0 >= iSet)
			iSet = 0;
		
		// The clamp uses the label count for both arrays, so 7 with three labels becomes 2.
		if(m_arrTextScroll.Length <= iSet)
			iSet = m_arrTextScroll.Length - 1;
		
		for(int i = 0; i < m_arrTextScroll.Length; i++)
		{
			if(i == iSet)
				m_arrTextScroll[i].renderer.enabled = true;
			else
				m_arrTextScroll[i].renderer.enabled = false;
		}
		
		for(int i = 0; i < m_arrOnBarScroll.Length; i++)
		{
			if(i == iSet)
				m_arrOnBarScroll[i].renderer.enabled = true;
			else
				m_arrOnBarScroll[i].renderer.enabled = false;
		}
	}
}
