/*
 * Plays the raft mini-game through its singletons: PoolManager hands out pickups and obstacles,
 * GameManager holds the speed and raises SpeedChanged, PlayerManager moves, kills and revives the
 * raft, and the host's frames, touches and timed runs drive them. Speed starts at 7: SpeedUp adds
 * 2 and each SlowDown takes 2, so 7 + 2 − 2 − 2 gives 5.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaftTests : GameTest
{
	Transform raft;
	PlayerManager player;
	GameManager game;

	/// <summary>
	/// The references are taken after Start restores the statics, so they point at this run's
	/// objects.
	/// </summary>
	void StartRaft()
	{
		Start("Raft");
		raft = Find("Raft").transform;
		player = PlayerManager.GetInstance();
		game = GameManager.GetInstance();
	}

	/// <summary>Takes a free pooled object of the type and lets it drift onto the raft.</summary>
	GameObject Hit(PoolObjectType type, float ahead = 0)
	{
		// The object goes 0.3 above the raft and ahead along z; two frames pass before the caller
		// checks the result.
		var o = PoolManager.GetInstance().GetObject(type);
		o.transform.position = raft.position + new Vector3(0, 0.3f, ahead);
		o.SetActive(true);
		Engine.Frame();
		Engine.Frame();
		return o;
	}

	[Fact]
	public void SpawnPlacesTheChosenSequenceAheadWithItsDifficultysObjects()
	{
		StartRaft();
		// Type 0, level 0 holds two sequences; Levels offers 0 and 1 for type 0 but only 0 for
		// type 1, where Difficulties is disabled.
		Assert.Equal(2, PoolManager.GetInstance().GetListSequences(0).Count);
		Assert.Equal("0 1", string.Join(" ", Find<Dropdown>("Levels").options.Select(o => o.text)));
		Do("set Levels 1");
		Do("set Types 1");
		Assert.Equal("0", string.Join(" ", Find<Dropdown>("Levels").options.Select(o => o.text)));
		Assert.Equal(0, Find<Dropdown>("Levels").value);
		Assert.False(Find<Dropdown>("Difficulties").enabled);
		Do("set Types 0");
		Do("set Difficulties 1");
		float camera = Camera.main.transform.position.z;
		// Difficulty 1 places Pickups 36 units ahead of the camera, its active root-level bonuses
		// ordered by z being two diamonds, a slow-down and an invincibility.
		Do("click Spawn");

		var sequence = Find("Pickups").transform;
		Assert.True(sequence.gameObject.activeSelf);
		Assert.Equal(camera + 36, sequence.position.z, 1);
		var shown = Engine.SceneObjects.Where(g => g.activeSelf && g.GetComponent<BoxCollider>() != null && g.transform.parent == null && g.tag == "Bonus")
			.OrderBy(g => g.transform.position.z).Select(g => g.name);
		Assert.Equal(new[] { "Diamond", "Diamond", "SlowDown", "Invincibility" }, shown);
	}

	[Fact]
	public void SpeedFieldChangesTheGameSpeedAndRefusesText()
	{
		StartRaft();
		// Valid text sets speed 12; unparsable text ends in a FormatException, recorded by the
		// host, and leaves 12.
		Do("set SpeedField 12");
		Do("click ChangeSpeed");
		Assert.Equal(12, game.GetGameSpeed());
		Do("set SpeedField fast");
		Do("click ChangeSpeed");
		Assert.IsType<System.FormatException>(Engine.errors.Single());
		Assert.Equal(12, game.GetGameSpeed());
	}

	[Fact]
	public void TouchSteersAndTiltsTheRaftWhichRightsItselfOnRelease()
	{
		StartRaft();
		// A press right of centre slides the raft past x 1 and tilts it (negative z) while it
		// stays 4.65 ahead of the camera; release undoes only the tilt and swing.
		Engine.Press(900, 960, true);
		Engine.Run(0.5f);
		Assert.True(raft.position.x > 1);
		Assert.True(raft.rotation.z < -0.1f);
		Assert.True(Find<Animator>("Animal").GetBool("isSwingingRight"));
		Assert.Equal(Camera.main.transform.position.z + 4.65f, raft.position.z, 1);
		Engine.Release();
		Engine.Run(1);
		Assert.Equal(Quaternion.identity, raft.rotation);
		Assert.False(Find<Animator>("Animal").GetBool("isSwingingRight"));
		Assert.True(raft.position.x > 1);
	}

	[Fact]
	public void PickupsCountChangeSpeedAndGoBackToThePool()
	{
		StartRaft();
		// Each pickup returns to the pool (inactive) and updates its own label.
		var diamond = Hit(PoolObjectType.Diamond);
		Assert.Equal("1", Find<Text>("Diamonds").text);
		Assert.False(diamond.activeSelf);
		Assert.Contains("sound: pick item", Engine.log);
		Assert.Contains(Engine.SceneObjects, g => g.name == "PickUpParticle(Clone)" && g.GetComponent<ParticleSystem>().isPlaying);
		Hit(PoolObjectType.Coin);
		Assert.Equal("1", Find<Text>("Gold").text);
		Hit(PoolObjectType.SpeedUp);
		Assert.Equal(9, game.GetGameSpeed());
		Hit(PoolObjectType.SlowDown);
		Hit(PoolObjectType.SlowDown);
		Assert.Equal(5, game.GetGameSpeed());
	}

	[Fact]
	public void DiamondCountWrapsAfterAHundred()
	{
		StartRaft();
		// The label reaches 100, and the 101st diamond shows 1, not 101.
		for (int i = 0; i < 100; i++) Hit(PoolObjectType.Diamond);
		Assert.Equal("100", Find<Text>("Diamonds").text);
		Hit(PoolObjectType.Diamond);
		Assert.Equal("1", Find<Text>("Diamonds").text);
	}

	[Fact]
	public void MagnetShowsForItsTimeAndPullsPickupsIn()
	{
		StartRaft();
		Hit(PoolObjectType.Magnet);
		Assert.True(Find("Magnet").activeSelf);
		Assert.Contains("sound: magnet", Engine.log);
		// A coin 2.5 ahead is still uncollected after two frames, so only the magnet can take it
		// within 0.5 s; by 5.5 s the magnet is gone.
		var coin = Hit(PoolObjectType.Coin, 2.5f);
		Assert.True(coin.activeSelf);
		Engine.Run(0.5f);
		Assert.False(coin.activeSelf);
		Assert.Equal("1", Find<Text>("Gold").text);
		Engine.Run(5);
		Assert.False(Find("Magnet").activeSelf);
	}

	[Fact]
	public void InvincibilityAddsTwelveOnceThenBlinks()
	{
		StartRaft();
		float speed = 0;
		game.SpeedChanged += (s, e) => speed = e.newSpeed;
		// Two invincibilities add 12 only once: SpeedChanged reports 7 + 12 = 19 while
		// GetGameSpeed keeps 7. The boost ends by 5.1 s, invincibility by about 7.2 s.
		Hit(PoolObjectType.Invincibility);
		Hit(PoolObjectType.Invincibility);
		Assert.Equal(19, speed);
		Assert.Equal(7, game.GetGameSpeed());
		Assert.True(Find<ParticleSystem>("InvincibilityParticles").isPlaying);
		Assert.True(player.IsPlayerInvincible());
		Hit(PoolObjectType.LittleRock);
		Assert.False(player.IsPlayerDead());

		Engine.Run(5.1f);
		Assert.Equal(7, speed);
		Assert.True(player.IsPlayerInvincible());
		Engine.Run(2.1f);
		Assert.False(player.IsPlayerInvincible());
		Assert.True(Find("MonkeyModel").activeSelf);
	}

	[Theory]
	[InlineData(PoolObjectType.Ramp)]
	[InlineData(PoolObjectType.Barrel)]
	public void RampsAndDestroyableObstaclesDoNotKill(PoolObjectType type)
	{
		StartRaft();
		// Ramps and barrels are hit with no death.
		Hit(type);
		Assert.False(player.IsPlayerDead());
	}

	[Fact]
	public void CrashThenOneRevivalThenTheSecondCrashEndsTheGame()
	{
		StartRaft();
		// This coin is the 1 gold banked at the end.
		Hit(PoolObjectType.Coin);
		var rock = Hit(PoolObjectType.LittleRock);
		Assert.True(player.IsPlayerDead());
		Assert.Contains("sound: hit", Engine.log);
		Assert.Same(rock, ObstacleManager.GetInstance().objectHurtBeforeDeath);
		// The crash shakes the camera, sets speed 0, hides Life and detaches the monkey; the
		// revival panel opens 1.6 s later.
		Assert.NotEqual(0, Camera.main.transform.position.x);
		Assert.Equal(0, game.GetGameSpeed());
		Assert.False(Find("Life").activeSelf);
		Assert.Null(Find("Monkey").transform.parent);
		Vector3 died = raft.position;
		Engine.Run(1.6f);
		Assert.True(Find("RevivalPanel").activeSelf);

		// Revival returns the raft to its death x and z on the -0.38 water line and reattaches the
		// monkey; a 3 countdown follows, then speed 7 with invincibility.
		Do("click Revive");
		Assert.Equal(new Vector3(died.x, -0.38f, died.z), raft.position);
		Assert.Same(raft, Find("Monkey").transform.parent);
		Engine.Run(2.1f);
		Assert.Equal("3", Find<Text>("Decount").text);
		Engine.Run(3);
		Assert.Equal(7, game.GetGameSpeed());
		Assert.True(Find<ParticleSystem>("InvincibilityParticles").isPlaying);
		// 7.5 s lets that invincibility expire; the second death skips revival for the end panel,
		// with no errors.
		Engine.Run(7.5f);

		Hit(PoolObjectType.LittleRock);
		Assert.True(player.IsPlayerDead());
		Engine.Run(1.6f);
		Assert.False(Find("RevivalPanel").activeSelf);
		Assert.True(Find("EndPanel").activeSelf);
		Assert.Equal(1, Find<GameSettingsScript>("GameSettings").MyGold);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void CountdownLeftToRunOutEndsTheGame()
	{
		StartRaft();
		Hit(PoolObjectType.BigRock);
		// Left untouched, the countdown ends the game within 5 s of the panel opening.
		Engine.Run(1.6f);
		Engine.Run(5);
		Assert.False(Find("RevivalPanel").activeSelf);
		Assert.True(Find("EndPanel").activeSelf);
	}

	[Fact]
	public void DrowningSpinsTheWholeRaftThenOpensTheCountdown()
	{
		StartRaft();
		// Drowning spins the raft with the monkey still on it, unlike a crash.
		player.DrownThePlayer();
		Engine.Run(0.5f);
		Assert.NotEqual(Quaternion.identity, raft.rotation);
		Assert.Same(raft, Find("Monkey").transform.parent);
		Engine.Run(1.1f);
		Assert.True(Find("RevivalPanel").activeSelf);
	}

	[Fact]
	public void RampClimbThenJumpLandsAtTheWaterLineWithItsSpeedBack()
	{
		StartRaft();
		// Climbing lifts the raft; the jump reports speed 9, and within 3 s it lands at y -0.38
		// with 7.
		player.MakePlayerAscend();
		Engine.Run(0.2f);
		Assert.True(raft.position.y > 0);
		float speed = 0;
		game.SpeedChanged += (s, e) => speed = e.newSpeed;
		player.MakePlayerJump();
		Assert.Equal(9, speed);
		Assert.Contains("sound: jumping", Engine.log);
		Engine.Run(3);
		Assert.Equal(-0.38f, raft.position.y);
		Assert.Equal(7, speed);
		Assert.Contains("sound: falling", Engine.log);
		Assert.Contains("sound: after ramp", Engine.log);
	}

	[Fact]
	public void PushedToASideStopsAtTheBankAndABlockedSideHoldsTheRaft()
	{
		StartRaft();
		// A throw to side 1 stops at the bank, x 1.9.
		player.ThrowPlayerOnASide(1);
		Engine.Run(0.5f);
		Assert.Equal(1.9f, raft.position.x);

		// Once touched, a held press further right can't move the raft past 1.9 until
		// UnblockPlayerSide.
		player.PlayerTouched(false, true);
		Assert.Contains("isTouchedRight!", Find<Animator>("Animal").ToString());
		Engine.Press(1080, 960, true);
		Engine.Run(0.5f);
		Assert.Equal(1.9f, raft.position.x);
		player.UnblockPlayerSide(false);
		Engine.Run(0.5f);
		Assert.True(raft.position.x > 1.9f);
	}

	[Fact]
	public void FieldsKeepNeighboursApartAndAreRecycledIntoTheirSlot()
	{
		StartRaft();
		// Fields parked at x 300 are left out; the eight in use give four slots per side, numbered
		// 0 to 3 by actualPlace.
		var fields = Engine.SceneObjects.Select(g => g.GetComponent<FieldInformation>()).Where(f => f != null && f.transform.position.x != 300).ToList();
		Assert.Equal(8, fields.Count);
		foreach (var side in fields.GroupBy(f => f.transform.position.x < 0))
		{
			var ids = side.OrderBy(f => f.actualPlace).Select(f => f.ID).ToArray();
			Assert.Equal(new[] { 0, 1, 2, 3 }, side.OrderBy(f => f.actualPlace).Select(f => f.actualPlace));
			// Neighbours differ in ID, while slot 3 is expected to repeat slot 0's.
			Assert.NotEqual(ids[0], ids[1]);
			Assert.NotEqual(ids[1], ids[2]);
			Assert.Equal(ids[0], ids[3]);
		}
		var first = fields.First(f => f.actualPlace == 1);
		var slot = first.transform.position;
		// After 3 s the slot-1 field is parked at (300, 300, 0) and one other field holds its old
		// position as actualPlace 1.
		Engine.Run(3);
		Assert.Equal(new Vector3(300, 300, 0), first.transform.position);
		var replaced = Engine.SceneObjects.Single(g => g.GetComponent<FieldInformation>() != null && g.transform.position == slot).GetComponent<FieldInformation>();
		Assert.Equal(1, replaced.actualPlace);
	}

	[Fact]
	public void DeactivatorReturnsPassedSequencesToThePoolSoTheyArePlacedAgain()
	{
		StartRaft();
		string Placed() => string.Join(" ", Engine.SceneObjects.Where(g => g.activeSelf && g.tag == "Bonus").Select(g => g.name).OrderBy(n => n));
		Do("click Spawn");
		var sequence = Find("Pickups");
		string first = Placed();
		// After 8 s the passed sequence and its bonuses are inactive; spawning reuses the same
		// object and names, and the non-empty check stops two empty sets matching.
		Engine.Run(8);
		Assert.False(sequence.activeSelf);
		Assert.Equal("", Placed());
		Do("click Spawn");
		Assert.True(sequence.activeSelf);
		Assert.Equal(first, Placed());
		Assert.NotEqual("", first);
	}

	[Fact]
	public void EditorHelpersCountAndPreviewASequencesObjects()
	{
		StartRaft();
		var sequence = Find("Pickups");
		sequence.SetActive(true);
		// Difficulty 1 gives 27 entries, with two diamonds and one None.
		var counts = sequence.GetComponent<CountObjectByType>().GetAllObject(1);
		Assert.Equal(27, counts.Count);
		Assert.Equal(2, counts["Diamond"]);
		Assert.Equal(1, counts["None"]);

		// At difficultyLevel 2, GOInstantiate adds Pickups_ preview clones as children; DeleteOBJ
		// removes all of them.
		game.difficultyLevel = 2;
		InstantiateGOBJ.GOInstantiate();
		var previews = sequence.GetComponentsInChildren<Transform>().Where(t => t.name.StartsWith("Pickups_")).Select(t => t.name).ToList();
		Assert.Equal(new[] { "Pickups_Coin(Clone)", "Pickups_Diamond(Clone)", "Pickups_Magnet(Clone)", "Pickups_SpeedUp(Clone)", "Pickups_SlowDown(Clone)" }, previews);
		InstantiateGOBJ.DeleteOBJ();
		Assert.DoesNotContain(sequence.GetComponentsInChildren<Transform>(), t => t.name.StartsWith("Pickups_"));
	}

	[Fact]
	public void CameraShakeSwingsTheCameraAndStopsBackAtItsPlace()
	{
		StartRaft();
		// At 0.05 s the camera is past x 0.1; by 0.25 s it is exactly 0 again.
		CameraShake.GetInstance().StartShaking();
		Engine.Run(0.05f);
		Assert.True(Camera.main.transform.position.x > 0.1f);
		Engine.Run(0.2f);
		Assert.Equal(0, Camera.main.transform.position.x);
	}
}
