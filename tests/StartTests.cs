using UnityEngine;
using Xunit;

// J01–J09: boot, main menu, save, pause.
public class StartTests
{
	[Fact]
	public void FreshDataFolderBootsPlayWithANewTrialGame()
	{
		GameTestRun.Play();
		Assert.Contains("New Game", GameTestRun.Log);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(500f, GameController.instance.Coins);
	}
}
