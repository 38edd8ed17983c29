using UnityEngine;
using System.Xml.Serialization;
using System.Xml.Schema;

public class FacebookLikeScript : MonoBehaviour 
{
	//////////////////////////////////////////////////////////////////////////
	//[설명] 최초 실행시 설정
	//[인수] 없음
	//[반환] 없음
	void Start()
	{
        // The object is hidden when the setting does not allow this indicator. Otherwise it keeps
        // its scene state.
        if( !GameSetting.instance.CanIndicate("INDICATE_FACEBOOKLIKE") )
   		    GameManager.instance.SetView(gameObject, false);
	}
	
	//////////////////////////////////////////////////////////////////////////
	//[설명] 실제 실행하는 함수
	//[인수] 없음
	//[반환] 없음
	void Update()
	{

	}
}
