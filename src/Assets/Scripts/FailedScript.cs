/*
 * Shows a failure prefab once OnStart runs, waits for its animation to stop, then counts the play
 * and loads a scene: stages above 30 use the hell prefab and scene, while others mark the mission
 * failed and load the store.
 */
using UnityEngine;

public class FailedScript : MonoBehaviour
{
	private GameObject	m_objResult;
	private bool		m_bEnd;
	private bool		m_bUpgrade;

	// Use this for initialization
	void Start ()
	{
	}
	
	public void			OnStart()
	{
		m_bEnd = true;
		
		// Later OnStart calls reuse the prefab already created.
		if( null == m_objResult )
		{
			if( 30 < GameManager.instance.Stage )
			{
				m_objResult = (GameObject)Instantiate( Resources.Load("Game/HellOver"));
			}
			else
			{
				m_objResult = (GameObject)Instantiate( Resources.Load("Game/Failed") );
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if( m_bEnd )
		{
			if( !m_objResult.animation.isPlaying )
			{
				++GameManager.instance.MissionPlayCount;
				
				if( 30 < GameManager.instance.Stage )
				{
					Application.LoadLevel( "ResultHell" );
				}
				else
				{
					GameManager.instance.m_bMissionFailed = true;
					Application.LoadLevel( "store" );
				}
			}
		}
	}
}
