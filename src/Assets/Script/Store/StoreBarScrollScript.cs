/*
 * Shows one step of a ten-step scroll bar: Start caches the Text_NumMp0-9 and UI_bar_scroll0-9
 * children, and SetNum shows only the text and bar at the given index.
 */
using UnityEngine;

public class StoreBarScrollScript : MonoBehaviour {

	const int MAX_BARSCROLL = 10;
	GameObject[]	m_arrTextScroll = new GameObject[MAX_BARSCROLL];
	GameObject[]	m_arrOnBarScroll = new GameObject[MAX_BARSCROLL];

	// Use this for initialization
	void Start () 
	{	
		for ( int i = 0; i < MAX_BARSCROLL; i++ )
		{
		
			m_arrTextScroll[i] = transform.FindChild("Text_NumMp" + i.ToString()).gameObject;
			m_arrOnBarScroll[i] = transform.FindChild("UI_bar_scroll" + i.ToString()).gameObject;
		}
	}

	void SetNum( int iSet )
	{
		// Clamps the index to 0 through 9, so SetNum(-3) shows index 0 and SetNum(12) shows index
		// 9.
		if ( 0 >= iSet )
		{
			iSet = 0;
		}
		if ( m_arrTextScroll.Length <= iSet )
		{
			iSet = m_arrTextScroll.Length-1;
		}

		for ( int i = 0; i < m_arrTextScroll.Length; i++ )
		{
			if ( i == iSet )
			{
				m_arrTextScroll[i].renderer.enabled = true;
			}
			else
			{
				m_arrTextScroll[i].renderer.enabled = false;
			}
		}
		for ( int i = 0; i < m_arrOnBarScroll.Length; i++ )
		{
			if ( i == iSet )
			{
				m_arrOnBarScroll[i].renderer.enabled = true;
			}
			else
			{
				m_arrOnBarScroll[i].renderer.enabled = false;
			}
		}
	}
}
