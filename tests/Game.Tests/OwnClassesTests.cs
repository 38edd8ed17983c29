using UnityEngine;
using Xunit;

// The game's own classes written for the gaps: the rules the jobs rest on.
[Collection("World")]
public class OwnClassesTests
{
	public OwnClassesTests() { World.Fresh(); }

	[Fact]
	public void RankEndings()
	{
		string[] expected = { "1st", "2nd", "3rd", "4th", "11th", "12th", "13th", "21st", "22nd", "111th" };
		foreach (string e in expected)
		{
			int n = int.Parse(e.Substring(0, e.Length - 2));
			Assert.Equal(e, n + GameSetting.instance.GetRankString(n));
		}
	}
}
