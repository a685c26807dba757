/*
 * Exercises small scene scripts one at a time against a started scene. These are experience bar
 * colouring, fish selection and room hiding, home effects such as camera shake and the FPS label,
 * level loading and pausing, and the Stitcher that rebinds clothing bones. Most tests reach a
 * component with Find, call one method, advance time with Engine.Frame or a wait command, then
 * assert on transforms, colours or scene state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SmallScriptTests : GameTest
{
	/// <summary>
	/// Each row gives an experience value and the fillColor index expected after the load-time
	/// colour change, after ChangeColorFishRob, and after ChangeColorLifeFish.
	/// </summary>
	[Theory]
	[InlineData(68, 0, 0, 3)]
	[InlineData(56, 1, 1, 2)]
	[InlineData(37, 2, 3, 1)]
	[InlineData(15, 3, 2, 0)]
	public void BarColoursFollowTheirBands(int experience, int change, int fishRob, int lifeFish)
	{
		StartSaved(("levelPanda", 2), ("currExp", experience));
		var bar = Find<ColorValueScript>("ExperienceBar");
		// At level 2 the slider value is expected to be experience over 75, so 68 gives about
		// 0.907.
		Assert.Equal(experience / 75f, bar.Slider.value);
		Assert.Equal(bar.fillColor[change], bar.fillImage.color);
		bar.ChangeColorFishRob();
		Assert.Equal(bar.fillColor[fishRob], bar.fillImage.color);
		bar.ChangeColorLifeFish();
		Assert.Equal(bar.fillColor[lifeFish], bar.fillImage.color);
	}

	[Fact]
	public void SelectedFishSwimsToACheckpointAndHidesWithItsRoom()
	{
		Start("Home");
		Find<FishScript>("Aquarium").SelectFish(1);
		var fish = Find("Fish1").transform;
		// After one second the fish sits exactly on CheckPoint1. After another 1.25 seconds it has
		// moved on into the x range checked below.
		Do("wait 1");
		Assert.Equal(Find("CheckPoint1").transform.position, fish.position);
		Do("wait 1.25");
		Assert.InRange(fish.position.x, -0.99f, -0.41f);
		Find<SwitchRoomScript>("Rooms").ChangeRoom(1);
		Assert.False(Find("Fish1").activeSelf);
	}

	[Fact]
	public void HomeEffectsRunOnTheirObjects()
	{
		Start("Home");
		var camera = Find("Main Camera").transform;
		Find<CameraShakeScript>("Main Camera").ShakeMe();
		// Two frames pass before the offset is checked, so the shake has begun moving the camera.
		// The later 0.2-second wait must bring it back to zero.
		Engine.Frame();
		Engine.Frame();
		Assert.NotEqual(Vector3.zero, camera.localPosition);
		Do("wait 0.2");
		Assert.Equal(Vector3.zero, camera.localPosition);

		Do("wait 0.4");
		Assert.Equal("joystick1", Find<Renderer>("Level_Joystick").material.mainTexture.name);
		// The animator's ToString is used here to read its current state, which changes once the
		// button is deactivated.
		Assert.Equal("button_market_new", Find<Animator>("MarketButton").ToString());
		Find("MarketButton").SetActive(false);
		Assert.Equal("button_market_hidden", Find<Animator>("MarketButton").ToString());

		var potion = Find("Potion").transform;
		Assert.NotEqual(Quaternion.identity, potion.rotation);
		Assert.NotEqual(0, Find<MeshFilter>("Water").mesh.vertices[1].y);
		Assert.Equal(3000, Find<Renderer>("Water").material.renderQueue);
		Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);
		Assert.True(Screen.autorotateToPortrait);
		Assert.False(Screen.autorotateToLandscapeLeft);
		Do("wait 1");
		// At 60 fps one frame is 1000/60 ≈ 16.7 ms, and the same text is expected on both the UI
		// label and the last GUI label.
		Assert.Equal("16.7 ms (60 fps)", Find<Text>("FpsText").text);
		Assert.Equal("16.7 ms (60 fps)", GUI.lastLabel);
	}

	[Fact]
	public void ReloadLevelReloadsGoesOnPausesAndLoadsByName()
	{
		Start("Raft");
		var loader = Find<ReloadLevel>("LevelLoader");
		loader.PauseGame();
		// The first PauseGame call freezes the raft. The second call resumes it, so the z position
		// only grows after that call.
		float z = Find("Raft").transform.position.z;
		Do("wait 1");
		Assert.Equal(z, Find("Raft").transform.position.z);
		loader.PauseGame();
		Do("wait 1");
		Assert.True(Find("Raft").transform.position.z > z);

		Do("click Reload");
		// Reload puts the raft back near its starting z of 4.65.
		Assert.Equal(4.65f, Find("Raft").transform.position.z, 1);
		loader = Find<ReloadLevel>("LevelLoader");
		loader.LoadLevel("Home");
		Engine.Frame();
		Assert.Equal("Home", SceneManager.GetActiveScene().name);
		// From Home, NextLevel goes to build index 1, and from index 1 it returns to 0, so the
		// build list wraps around.
		Find<ReloadLevel>("LevelLoader").NextLevel();
		Engine.Frame();
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Find<ReloadLevel>("LevelLoader").NextLevel();
		Engine.Frame();
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void StitcherMovesClothingOntoTheAvatarsBonesByName()
	{
		Start("Home");
		var avatar = new GameObject("Avatar");
		var hip = new GameObject("hip");
		hip.transform.parent = avatar.transform;
		var clothing = new GameObject("Shirt");
		var sourceHip = new GameObject("hip");
		var skin = new GameObject("mesh").AddComponent<SkinnedMeshRenderer>();
		skin.transform.parent = clothing.transform;
		// The hip bone has a namesake under the avatar, but tail has none. After stitching, the
		// first renderer's bones become the avatar's hip and null.
		skin.bones = new[] { sourceHip.transform, new GameObject("tail").transform };
		skin.sharedMesh = new Mesh();
		var sleeve = new GameObject("sleeve").AddComponent<SkinnedMeshRenderer>();
		sleeve.transform.parent = clothing.transform;
		sleeve.bones = new[] { sourceHip.transform };

		// Stitch parents the clothing copy under the avatar and keeps each renderer's shared mesh.
		var stitched = new Stitcher().Stitch(clothing, avatar);

		Assert.Equal(avatar.transform, stitched.transform.parent);
		var renderers = stitched.GetComponentsInChildren<SkinnedMeshRenderer>();
		Assert.Equal(new[] { hip.transform, null }, renderers[0].bones);
		Assert.Same(skin.sharedMesh, renderers[0].sharedMesh);
		Assert.Equal(new[] { hip.transform }, renderers[1].bones);
	}
}
