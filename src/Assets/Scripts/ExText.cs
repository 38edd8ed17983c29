using UnityEngine;
using System.Collections;

// 텍스트 컴포넌트: 같은 오브젝트의 TextMesh 에 글자를 쓰고, strAddress 가 있으면 현재 언어의 글자를 쓴다.
public class ExText : MonoBehaviour
{
	// 언어 키
	public string strAddress;
	// SetLanguageText 때의 글자색
	public Color _defaultColor = Color.white;

	void Start()
	{
		if (!string.IsNullOrEmpty(strAddress))
			SetLanguageText();
	}

	public void SetText(string strText)
	{
		TextMesh textMesh = GetComponent<TextMesh>();
		if (textMesh)
			textMesh.text = strText;
	}

	public void SetLanguageText()
	{
		SetText(Language.Get(strAddress));
		if (renderer)
			renderer.material.color = _defaultColor;
	}
}
