using UnityEngine;
using Xunit;

public class SmokeTests : GameTest
{
	[Fact]
	public void RoundStarts ()
	{
		StartRound();
		Assert.Equal(GameState.GAMEPLAY, GameData.gameState);
		Do("wait 2");
		Assert.True(Player.lifeValue < 100);
		Assert.DoesNotContain("[exception]", Output());
	}

	[Fact]
	public void FreshAgain ()
	{
		Assert.Equal(GameState.GAMEMENU, GameData.gameState);
		Assert.Equal(100f, Player.lifeValue);
	}
}
