using UnityEngine;
using Xunit;

// The third-party replacements, through the game's own callers.
[Collection("World")]
public class PluginTests
{
	public PluginTests() { World.Fresh(); }

	[Fact]
	public void ALanguageSwitchChangesWhatExTextShows()
	{
		ExText text = new GameObject("Text_Quit", typeof(MeshRenderer), typeof(TextMesh)).AddComponent<ExText>();
		text.strAddress = "popup_quityes";
		text.SetLanguageText();
		Assert.Equal("Yes", text.GetComponent<TextMesh>().text);

		// as OptionScript switches it
		if (Language.CurrentLanguage() == LanguageCode.KO) Language.SwitchLanguage(LanguageCode.EN);
		else Language.SwitchLanguage(LanguageCode.KO);
		text.SetLanguageText();
		Assert.Equal("예", text.GetComponent<TextMesh>().text);

		text.strAddress = "no_such_key";
		text.SetLanguageText();
		Assert.Equal("no_such_key", text.GetComponent<TextMesh>().text);
	}

	[Fact]
	public void TheHelicopterFliesToItsTargetAndIsToldItArrived()
	{
		GameManager.instance.Stage = 10;
		Host.LoadScene("Game1");
		ZombieManagerScript manager = GameObject.Find("ZombieManager").GetComponent<ZombieManagerScript>();
		GameObject heli = (GameObject)Object.Instantiate(Resources.Load("Game/ZombieTest/Group9/Zombie3"));
		heli.SendMessage("SetManager", manager);

		Host.Step();
		Vector3 target = World.Field<Vector3>(heli.GetComponent<ZombieScript>(), "m_vMoveTarget");
		Assert.NotNull(heli.GetComponent<iTween>());
		Assert.True(Host.RunUntil(() => World.Field<bool>(heli.GetComponent<ZombieScript>(), "m_bCompleteMove"), 10));
		Assert.Equal(target, heli.transform.position);
		Host.Step();
		Assert.Null(heli.GetComponent<iTween>());
	}
}
