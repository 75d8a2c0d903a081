using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void LapsStepBetweenOneAndFiveAndAreSaved(){
		PlayerPrefs.values.Clear();
		GameObject next=new GameObject("next_laps");
		arrow_setting a=next.AddComponent<arrow_setting>();
		a.text_laps=next.AddComponent<GUIText>();
		a.text_difficulty=new GameObject("difficulty").AddComponent<GUIText>();
		next.SendMessage("Start");
		Assert.Equal("1", a.text_laps.text);
		for(int i=0;i<5;i++) next.SendMessage("OnMouseUp");
		Assert.Equal("5", a.text_laps.text);
		Assert.Equal(5, PlayerPrefs.GetInt("total_laps_1"));
	}
}
