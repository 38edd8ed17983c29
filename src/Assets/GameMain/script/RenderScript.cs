/*
 * Hides the target's renderer on Awake. SetView shows it for any nonzero int and hides it for 0.
 */
using UnityEngine;
using System;

public class RenderScript : MonoBehaviour 
{	
	public GameObject			target;

	void Awake() 
	{
		target.renderer.enabled	= false;
	}

	void SetView(int iRender)
	{
		target.renderer.enabled = Convert.ToBoolean(iRender);
	}

}	
