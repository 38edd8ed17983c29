// Replacement for TinyXmlReader (the Unify community's small XML tokenizer), written from the game's parsers:
// Read() steps to the next tag; tagName, isOpeningTag and content (the text after the tag, trimmed) describe it;
// Read(tag) is Read() that answers false at that tag's closing tag.
public class TinyXmlReader
{
	readonly string m_Xml;
	int m_Index;

	public string tagName = "";
	public bool isOpeningTag;
	public string content = "";

	public TinyXmlReader(string xml) { m_Xml = xml ?? ""; }

	public bool Read()
	{
		while (true)
		{
			int start = m_Xml.IndexOf('<', m_Index);
			if (start < 0) return false;
			if (string.CompareOrdinal(m_Xml, start, "<!--", 0, 4) == 0)
			{
				int close = m_Xml.IndexOf("-->", start + 4, System.StringComparison.Ordinal);
				if (close < 0) return false;
				m_Index = close + 3;
				continue;
			}
			int end = m_Xml.IndexOf('>', start);
			if (end < 0) return false;
			string inner = m_Xml.Substring(start + 1, end - start - 1).Trim();
			m_Index = end + 1;
			if (inner.Length == 0 || inner[0] == '?' || inner[0] == '!') continue;
			isOpeningTag = inner[0] != '/';
			string name = inner.TrimStart('/').TrimEnd('/');
			int space = name.IndexOfAny(new[] { ' ', '\t', '\r', '\n' });
			tagName = space < 0 ? name : name.Substring(0, space);
			int next = m_Xml.IndexOf('<', m_Index);
			content = isOpeningTag ? (next < 0 ? m_Xml.Substring(m_Index) : m_Xml.Substring(m_Index, next - m_Index)).Trim() : "";
			return true;
		}
	}

	public bool Read(string endingTag)
	{
		bool read = Read();
		return read && !(tagName == endingTag && !isOpeningTag);
	}
}
