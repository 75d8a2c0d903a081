using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void LapsStepBetweenOneAndFiveAndAreSaved(){
		Scene s=Scene.Load("settings");
		Assert.Equal("1", s.Find("laps").GetComponent<GUIText>().text);
		for(int i=0;i<5;i++) s.Run("click next_laps");
		Assert.Equal("5", s.Find("laps").GetComponent<GUIText>().text);
		Assert.Equal(5, PlayerPrefs.GetInt("total_laps_1"));
	}
}
