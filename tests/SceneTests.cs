/*
 * Checks through the shared game-test helpers that a game speed change moves the raft forward, and
 * that each listed scene runs one second without logging errors.
 */
using UnityEngine;
using Xunit;

public class SceneTests : GameTest
{
	[Fact]
	public void GameSpeedReachesForwardMovement()
	{
		Start("Raft");
		var raft = Find("Raft").transform;
		float start = raft.position.z;

		GameManager.GetInstance().ChangeSpeed(10, true);
		Engine.Run(1);

		Assert.Equal(start + 10, raft.position.z, 2);
	}

	[Theory]
	[InlineData("Home")]
	[InlineData("Raft")]
	public void SceneRunsASecondWithoutError(string scene)
	{
		Start(scene);
		Engine.Run(1);
		Assert.Empty(Engine.errors);
	}
}
