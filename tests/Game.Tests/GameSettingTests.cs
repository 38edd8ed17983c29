using UnityEngine;
using Xunit;

// GameSetting's own rules: the English rank endings of the clear bonus messages.
[Collection("World")]
public class GameSettingTests
{
	public GameSettingTests() { World.Fresh(); }

	[Fact]
	public void RankEndings()
	{
		string[] expected = { "1st", "2nd", "3rd", "4th", "11th", "12th", "13th", "21st", "22nd", "111th" };
		foreach (string e in expected)
		{
			// The number is the text before the two-letter ending: "111th" gives 111, and the
			// game's ending must rebuild the whole text.
			int n = int.Parse(e.Substring(0, e.Length - 2));
			Assert.Equal(e, n + GameSetting.instance.GetRankString(n));
		}
	}
}
