/*
 * Fades the store camera in from FADE_START over 1.5 s. On StarNextLevel it fades out over 0.3 s
 * while loading the named scene asynchronously.
 */
using UnityEngine;
using System.Collections;

public class StoreCameraScript : MonoBehaviour {
	
	void FadeIn()
	{
		CameraFade fade = GetComponent<CameraFade>();
		
		fade.SetScreenOverlayColor(GameSetting.instance.FADE_START);
		fade.StartFade(GameSetting.instance.FADE_END, 1.5f);
	}
	
	void StarNextLevel(string strNextScene)
	{
		// Leaving for Select runs ProgressLoad before the fade and load begin.
		if( strNextScene == "Select")
		{
			GameSetting.instance.ProgressLoad();
		}
		
		StartCoroutine(NextLevel(strNextScene));
	}
	
	protected IEnumerator NextLevel(string strScene)
	{
		CameraFade fade = GetComponent<CameraFade>();
		
		fade.StartFade(GameSetting.instance.FADE_START, 0.3f);
		
		AsyncOperation async = Application.LoadLevelAsync(strScene);
 
		yield return async;
	}
	
	// Use this for initialization
	void Start () {
		FadeIn();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
