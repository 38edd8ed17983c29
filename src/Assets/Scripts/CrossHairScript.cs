using UnityEngine;

public class CrossHairScript : MonoBehaviour
{
	public Material		m_matShared;
	
	//  Use this for initialization
	void Start ()
	{
		for(int i=0; i<transform.childCount; i++)
		{
			//크로스 헤어에 쉐잌터로 material 적용
			GameObject obj = transform.GetChild(i).gameObject;
			// Every direct child shares one material, so changing m_matShared changes all of them
			// together.
			obj.renderer.sharedMaterial = m_matShared;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
