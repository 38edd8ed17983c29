/*
 * Gives each language one Font, made on first use and named "Font_" plus the language code, and
 * sets it on the TextMesh of every active object tagged "Local". Texts created later keep their
 * font until SetFont runs again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 언어별 글꼴: 언어를 바꾸면 "Local" 태그 글자의 글꼴을 그 언어의 것으로 바꾼다.
public class LocalizeManager
{
	private static LocalizeManager s_Instance = null;

	// 글꼴은 아트 (빈 글꼴)
	private Dictionary<LanguageCode, Font> m_dicFont = new Dictionary<LanguageCode, Font>();

	public static LocalizeManager instance
	{
		get
		{
			if (null == s_Instance)
			{
				s_Instance = new LocalizeManager();
			}
			return s_Instance;
		}
	}

	public void SetFont()
	{
		LanguageCode eCode = Language.CurrentLanguage();
		if (!m_dicFont.ContainsKey(eCode))
		{
			Font font = new Font();
			font.name = "Font_" + eCode.ToString();
			m_dicFont[eCode] = font;
		}

		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Local"))
		{
			TextMesh textMesh = go.GetComponent<TextMesh>();
			if (textMesh)
				textMesh.font = m_dicFont[eCode];
		}
	}
}
