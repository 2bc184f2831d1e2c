using UnityEngine;
using Xunit;

public class GameOverTests
{
	[Fact]
	public void GearSelectLoadsAfterTheDuration()
	{
		World.Load("GameOver");
		GameObject.Find("GameOver").GetComponent<GameOver>().duration = 1;
		Program.Hold(0.98f);
		Assert.Equal("GameOver", Application.loadedLevelName);
		Program.Hold(0.04f);
		Assert.Equal("GearSelect", Application.loadedLevelName);
	}
}
