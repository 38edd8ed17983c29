using UnityEngine;
using System.Collections;

// 스프라이트 컴포넌트: 왼쪽 아래 픽셀 기준의 크기(width, height), 오프셋, 색을 렌더러에 반영한다.
public class Sprite : MonoBehaviour
{
	public float width;
	public float height;
	public Vector3 offset;
	public Color color = Color.white;

	public void Hide(bool bHide)
	{
		if (renderer)
			renderer.enabled = !bHide;
	}

	public void SetColor(Color cColor)
	{
		color = cColor;
		SetLeftPixel();
	}

	public void SetOffset(Vector3 vOffset)
	{
		offset = vOffset;
		SetLeftPixel();
	}

	// 현재 색, 크기, 오프셋을 다시 반영한다. (메쉬는 그리지 않으므로 색만 렌더러에 남는다)
	public void SetLeftPixel()
	{
		if (renderer)
			renderer.material.color = color;
	}
}
