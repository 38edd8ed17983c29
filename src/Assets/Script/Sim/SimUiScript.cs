/*
 * Toggles the renderer of this object and every child that has one, so a whole panel appears or
 * disappears at once.
 */
using UnityEngine;

public class SimUiScript : MonoBehaviour {


	private void Start()
	{
	}

	private void Update() 
	{
	}

	private void Show()
	{
		Transform[] arrObj = GetComponentsInChildren<Transform>();
		foreach ( Transform obj in arrObj)
		{
			if ( obj.gameObject.renderer )
			{
				obj.gameObject.renderer.enabled = true;
			}
		}
	}

	private void Hide()
	{
		Transform[] arrObj = GetComponentsInChildren<Transform>();
		foreach ( Transform obj in arrObj)
		{
			if ( obj.gameObject.renderer )
			{
				obj.gameObject.renderer.enabled = false;
			}
		}
	}
}
