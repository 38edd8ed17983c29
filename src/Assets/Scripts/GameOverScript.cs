using UnityEngine;

public class GameOverScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			//카메라로부터 마우스의 좌표로 레이캐스트
			RaycastHit	hit;
			Vector3		mpos = Input.mousePosition;
			// Casts a ray from the main camera through the clicked screen point.
			Ray 		ray = Camera.mainCamera.ScreenPointToRay (mpos);
			
			if (Physics.Raycast (ray, out hit)) {
				// Buttons are matched by GameObject name, so renaming them in the scene breaks
				// these checks.
				if ("Button_Quit" == hit.collider.gameObject.name) {
					Application.LoadLevel("mission");
				}
				
				if ("Button_Retry" == hit.collider.gameObject.name) {
					Application.LoadLevel(GameSetting.instance.SCENE_GAME);
				}
			}
		}
	}
}
