/*
 * Places one horizontal page at SCREEN_WIDTH times its index, sizes its backgrounds per platform
 * and registers with the 2D Camera. After that it keeps the page's vertical position inside a band
 * that follows the main camera.
 */
using UnityEngine;

public class UpdatePageScript : MonoBehaviour
{
	public int m_iPageCount;
	public float fPageHeight;
	private float	m_fPosFirstCameraHeight;
	public Color m_cNonComplete = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	
	void Start()
	{
		transform.position = new Vector3(GameSetting.SCREEN_WIDTH*m_iPageCount, 0.0f, 0.0f);
		
		SetSize();
		GameObject.Find("2D Camera").SendMessage("IncreasePageCount");
		m_fPosFirstCameraHeight	= Camera.main.transform.position.y;
		
	}

	void SetSize(){
		GameObject objBase	= this.transform.FindChild("back_black").gameObject;
		Sprite sprBase		= objBase.GetComponent<Sprite>();

		// Other platforms keep the sprite sizes set in the scene.
		if(RuntimePlatform.IPhonePlayer == Application.platform){
			sprBase.width		= 960;
			sprBase.height		= 640;
		
			transform.FindChild("UI_popup_back1").GetComponent<Sprite>().width	= 960;
			transform.FindChild("UI_popup_back2").GetComponent<Sprite>().width	= 960;
		} else if(RuntimePlatform.Android == Application.platform){
			sprBase.width		= 1068;
			sprBase.height		= 712;
		
			transform.FindChild("UI_popup_back1").GetComponent<Sprite>().width	= 1068;
			transform.FindChild("UI_popup_back2").GetComponent<Sprite>().width	= 1068;
				
		}
	}
	
	void LateUpdate()
	{
		Vector3 pos	= transform.position;
		// The band is measured from the camera's start height, e.g. fPageHeight 3 and a camera
		// that has not moved give y between 0.5 and 640.5.
		float fMinY		= Camera.main.transform.position.y - m_fPosFirstCameraHeight + 0.5f;
		if(fMinY > pos.y){
			pos.y		= fMinY;
		}
		
		float fMaxY		= Camera.main.transform.position.y - m_fPosFirstCameraHeight + (fPageHeight-1)*320+0.5f;
		if(fMaxY < pos.y){
			pos.y		= fMaxY;
		}
		transform.position	= pos;
	}
	
}
