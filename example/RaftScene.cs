/*
 * Builds the Raft scene from code: managers first, then the pools' prefabs and the inactive
 * sequences made of positioners. Next come the raft with the monkey and its particles, the
 * trailing deactivator, the side fields and the dropdowns of the sequence test screen. Prefabs and
 * sequences are built as scene objects and passed through Engine.Prefab before the pool keeps
 * them. Camera, raft and deactivator each carry a ForwardMovement.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The Raft scene (build index 1), reached through its sequence test screen: the raft, its
/// managers, the pools' prefabs, the sequences of each type and the scenery.
/// </summary>
static class RaftScene
{
	/// <summary>
	/// Matched against PoolObjectType names in Prefab. A type whose name is not listed here is
	/// built as an obstacle.
	/// </summary>
	static readonly string[] bonuses = { "Diamond", "Coin", "SpeedUp", "SlowDown", "Magnet", "Invincibility" };

	/// <summary>A pool prefab: pickups are tagged Bonus, the rest Obstacle; a barrel can be destroyed.</summary>
	static GameObject Prefab(PoolObjectType type)
	{
		string name = type.ToString();
		// The type is classified by its name. Coin gives "Coin", which is found in bonuses, so it
		// is tagged Bonus and gets MagnetBonusAttraction. Barrel is tagged Obstacle and is the
		// only destroyable type.
		bool bonus = bonuses.Contains(name);
		var g = Make(name, tag: bonus ? "Bonus" : "Obstacle").Box(0.5f, 0.5f, 0.5f, true);
		if (bonus) g.Add<MagnetBonusAttraction>();
		else g.Add<ObstacleBehavior>().destroyable = type == PoolObjectType.Barrel;
		if (type == PoolObjectType.RotatingTrunk) g.Add<TurnAround>();
		return Engine.Prefab(g);
	}

	/// <summary>An inactive sequence, its start marked by its own trigger box so that the Deactivator
	/// returns it whole to the pool, and positioners that name a type for each of three difficulty levels.</summary>
	static GameObject Sequence(string name, params (float x, float z, PoolObjectType[] types)[] places)
	{
		// A hidden 4 by 1 by 0.2 trigger tagged BeginDetector, carrying the counting and
		// instantiating components.
		var g = Make(name, active: false, tag: "BeginDetector").Box(4, 1, 0.2f, true);
		g.Add<CountObjectByType>();
		g.Add<InstantiateGOBJ>();
		// Each place gives one Positioner child at (x, 0, z), whose objectType array holds one
		// type per difficulty level; every call below passes three.
		foreach (var (x, z, types) in places) Make("Positioner", g.transform, new Vector3(x, 0, z)).Add<ObjectPositioner>().objectType = types;
		return Engine.Prefab(g);
	}

	/// <summary>
	/// Lets a type list be written inline as the last member of a place tuple.
	/// </summary>
	static PoolObjectType[] T(params PoolObjectType[] types) => types;

	public static void Build()
	{
		Make("GameSettings").Add<GameSettingsScript>();
		Make("ObstacleManager").Add<ObstacleManager>();
		Make("TutorialManager").Add<TutorialManager>();
		var canvas = Ui("Canvas", null).transform;

		var cameraObject = Make("Main Camera", position: new Vector3(0, 1, 0), tag: "MainCamera");
		var camera = cameraObject.Add<Camera>();
		cameraObject.Add<CameraShake>();
		cameraObject.Add<ForwardMovement>();

		var gameManager = Make("GameManager").Add<GameManager>();
		gameManager.gameSpeed = 7;
		gameManager.diamondsText = Label("Diamonds", canvas, "0");
		gameManager.goldText = Label("Gold", canvas, "0");
		gameManager.decountText = Label("Decount", canvas, active: false);
		gameManager.life = Ui("Life", canvas);
		gameManager.endPanel = Ui("EndPanel", canvas, false);

		var sounds = Make("SoundManager").Add<SoundManager>();
		sounds.pickItemClip = Clip("pick item"); sounds.aimantClip = Clip("magnet"); sounds.powerClip = Clip("power");
		sounds.hitClip = Clip("hit"); sounds.fallingClip = Clip("falling"); sounds.afterRampClip = Clip("after ramp");
		sounds.reviveClip = Clip("revive"); sounds.jumpingClip = Clip("jumping");

		// A one-shot particle of 0.5 seconds. The pool manager receives the particle system
		// itself, and its object is then passed to Engine.Prefab.
		var particlesPool = Make("RaftParticlesPoolManager").Add<RaftParticlesPoolManager>();
		var pickUp = Make("PickUpParticle");
		var pickUpParticle = pickUp.Add<ParticleSystem>();
		pickUpParticle.loop = false;
		pickUpParticle.duration = 0.5f;
		particlesPool.pickUpParticlePrefab = pickUpParticle;
		Engine.Prefab(pickUp);

		var revival = Make("RaftRevivalManager").Add<RaftRevivalManager>();
		revival.revivalPanel = Ui("RevivalPanel", canvas, false);
		revival.countDownText = Label("RevivalCountDown", revival.revivalPanel.transform);
		Button("Revive", revival.revivalPanel.transform, revival.Revive);

		var pool = Make("PoolManager").Add<PoolManager>();
		// Each pool gets a one-element array holding the single prefab of its type;
		// flowerLotusPrefabs takes Lotus.
		GameObject[] P(PoolObjectType type) => new[] { Prefab(type) };
		pool.littleRockPrefabs = P(PoolObjectType.LittleRock); pool.mediumRockPrefabs = P(PoolObjectType.MediumRock); pool.bigRockPrefabs = P(PoolObjectType.BigRock);
		pool.diamondPrefabs = P(PoolObjectType.Diamond); pool.coinPrefabs = P(PoolObjectType.Coin); pool.trunkPrefabs = P(PoolObjectType.Trunk);
		pool.rotatingTrunkPrefabs = P(PoolObjectType.RotatingTrunk); pool.movingTrunkPrefabs = P(PoolObjectType.MovingTrunk); pool.magnetPrefabs = P(PoolObjectType.Magnet);
		pool.rampPrefabs = P(PoolObjectType.Ramp); pool.invincibilityPrefabs = P(PoolObjectType.Invincibility); pool.arkPrefabs = P(PoolObjectType.Ark);
		pool.bonusArkPrefabs = P(PoolObjectType.BonusArk); pool.sharkPrefabs = P(PoolObjectType.Shark); pool.dangerSignPrefabs = P(PoolObjectType.DangerSign);
		pool.speedUpPrefabs = P(PoolObjectType.SpeedUp); pool.slowDownPrefabs = P(PoolObjectType.SlowDown); pool.vortexPrefabs = P(PoolObjectType.Vortex);
		pool.minePrefabs = P(PoolObjectType.Mine); pool.pillarPrefabs = P(PoolObjectType.Pillar); pool.barrelPrefabs = P(PoolObjectType.Barrel);
		pool.flowerLotusPrefabs = P(PoolObjectType.Lotus); pool.bambooPrefabs = P(PoolObjectType.Bamboo); pool.arrivalLinePrefabs = P(PoolObjectType.ArrivalLine);
		// Each place picks its type by difficulty. In Pickups, the place at (0, 10) yields
		// Invincibility from its first entry, None from its second and SlowDown from its third. In
		// Obstacles, two places share z 8, one centred and one at x 1.5.
		pool.normalSequencePrefabs = new[]
		{
			Sequence("Pickups", (-1, 2, T(PoolObjectType.Diamond, PoolObjectType.Diamond, PoolObjectType.Coin)), (0, 4, T(PoolObjectType.Coin, PoolObjectType.Diamond, PoolObjectType.Diamond)),
				(1, 6, T(PoolObjectType.SpeedUp, PoolObjectType.SlowDown, PoolObjectType.Magnet)), (-1, 8, T(PoolObjectType.Magnet, PoolObjectType.Invincibility, PoolObjectType.SpeedUp)),
				(0, 10, T(PoolObjectType.Invincibility, PoolObjectType.None, PoolObjectType.SlowDown))),
			Sequence("Obstacles", (0, 2, T(PoolObjectType.Ramp, PoolObjectType.Barrel, PoolObjectType.Ramp)), (0, 5, T(PoolObjectType.Barrel, PoolObjectType.Ramp, PoolObjectType.Pillar)),
				(0, 8, T(PoolObjectType.LittleRock, PoolObjectType.MediumRock, PoolObjectType.BigRock)), (1.5f, 8, T(PoolObjectType.Trunk, PoolObjectType.Shark, PoolObjectType.Mine))),
		};
		// The bonus sequence is coins then diamonds at every difficulty. The hardcore one keeps
		// big rocks throughout, while its second place goes from rotating trunk to moving trunk to
		// vortex.
		pool.bonusSequencePrefabs = new[] { Sequence("BonusCoins", (0, 2, T(PoolObjectType.Coin, PoolObjectType.Coin, PoolObjectType.Coin)), (0, 4, T(PoolObjectType.Diamond, PoolObjectType.Diamond, PoolObjectType.Diamond))) };
		pool.hardcoreSequencePrefabs = new[] { Sequence("Hardcore", (0, 2, T(PoolObjectType.BigRock, PoolObjectType.BigRock, PoolObjectType.BigRock)), (-1, 3, T(PoolObjectType.RotatingTrunk, PoolObjectType.MovingTrunk, PoolObjectType.Vortex))) };

		// The raft, the monkey and the particles.
		var raftObject = Make("Raft", position: new Vector3(0, -0.38f, 4.65f), tag: "Player").Box(1, 1, 1.5f);
		var raft = raftObject.transform;
		raftObject.Add<Rigidbody>().useGravity = false;
		var monkey = Make("Monkey", raft, new Vector3(0, 0.5f, 0));
		var animal = Make("Animal", monkey.transform);
		animal.Add<Animator>();
		Make("RaftObject", raft).Add<Animator>();
		Make("Animator").Add<AnimationManager>();
		// The magnet zone is a hidden 4 by 2 by 8 trigger under the raft, tagged Magnet and handed
		// to BonusManager.
		var magnet = Make("Magnet", raft, tag: "Magnet", active: false).Box(4, 2, 8, true);
		// The object stays active, but its AfterDeathBehavior starts disabled.
		Make("AfterDeath", raft).Add<AfterDeathBehavior>().enabled = false;
		var player = raftObject.Add<PlayerManager>();
		player.mainCamera = camera;
		player.speed = 3;
		player.temporaryInvincibilityTime = 2;
		player.monkey = monkey;
		player.singeModelisation = Make("MonkeyModel", animal.transform);
		player.invincibilityParticles = Particles("InvincibilityParticles", raft);
		player.resurrectionLight = Particles("ResurrectionLight", raft);
		player.starParticle = Particles("StarParticle", raft);
		player.foamParticles = Particles("FoamParticles", raft);
		// The falling particles are a one-shot root object, not a child of the raft, so their
		// transform does not follow it.
		player.fallingParticles = Particles("FallingParticles", null, false);
		raftObject.Add<ForwardMovement>();
		var bonus = raftObject.Add<BonusManager>();
		bonus.magnet = magnet;
		bonus.magnetBonusTime = 5;
		bonus.invincibilityBonusTime = 5;
		bonus.highSpeedParticles = Particles("HighSpeedParticles", raft);
		raftObject.Add<InstantDeathChecker>();

		// A 20 by 4 by 1 trigger starting at z -3, 7.65 behind the raft at z 4.65, that moves with
		// its own ForwardMovement.
		var deactivator = Make("Deactivator", position: new Vector3(0, 0, -3)).Box(20, 4, 1, true);
		deactivator.Add<Deactivator>();
		deactivator.Add<ForwardMovement>();

		// The scenery: three types of field on each side, four slots a side.
		var fields = Make("FieldManager").Add<FieldManager>();
		// Makes three fields of one type for one side, named from the side, "Field", the letter at
		// position id and an index, so Left with id 1 gives LeftFieldB0 to LeftFieldB2. Each
		// starts at (300, 300, 0) with FieldInformation.ID set to id.
		List<GameObject> Fields(string side, int id) => Enumerable.Range(0, 3).Select(i =>
		{
			var f = Make(side + "Field" + "ABC"[id] + i, position: new Vector3(300, 300)).Box(3, 1, 9.5f, true);
			f.Add<FieldInformation>().ID = id;
			return f;
		}).ToList();
		fields.leftFieldsTypeA = Fields("Left", 0); fields.leftFieldsTypeB = Fields("Left", 1); fields.leftFieldsTypeC = Fields("Left", 2);
		fields.rightFieldsTypeA = Fields("Right", 0); fields.rightFieldsTypeB = Fields("Right", 1); fields.rightFieldsTypeC = Fields("Right", 2);
		// Four slots a side, 10 apart along z: (-4, 0, 0) to (-4, 0, 30) on the left, and the same
		// at x 4 on the right.
		fields.leftLandPositions = Enumerable.Range(0, 4).Select(i => new Vector3(-4, 0, 10 * i)).ToList();
		fields.rightLandPositions = Enumerable.Range(0, 4).Select(i => new Vector3(4, 0, 10 * i)).ToList();

		// The sequence test screen.
		var spawner = Make("ParticularSequenceSpawner").Add<ParticularSequenceSpawner>();
		// Makes a dropdown under the canvas listing the options given; Levels is built with none.
		Dropdown Choice(string name, params string[] options)
		{
			var d = Ui(name, canvas).Add<Dropdown>();
			d.options = options.Select(o => new Dropdown.OptionData(o)).ToList();
			return d;
		}
		spawner.types = Choice("Types", "Normal", "Bonus", "Hardcore");
		// Changing the type dropdown calls UpdateSequences; the chosen index v is not passed on.
		spawner.types.onValueChanged.AddListener(v => spawner.UpdateSequences());
		spawner.levels = Choice("Levels");
		spawner.difficulties = Choice("Difficulties", "0", "1", "2");
		spawner.speed = Ui("SpeedField", canvas).Add<InputField>();
		Button("Spawn", canvas, spawner.SpawnLevel);
		Button("ChangeSpeed", canvas, spawner.SpeedChange);
		Button("Reload", canvas, Make("LevelLoader").Add<ReloadLevel>().Reload);
	}
}
