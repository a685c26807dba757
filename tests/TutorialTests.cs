/*
 * Plays the first-run tutorial on a fresh save and checks the effects it leaves behind. The full
 * run goes box, petting, kitchen, bath, sleep, rewards, then market. At the start every button in
 * the tutorial's allButton list is disabled. They are enabled again once the tutorial ends and
 * tutorialDP is saved. Other tests check that a saved game skips the tutorial and that the
 * joystick stays inert during it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests : GameTest
{
	[Fact]
	public void FreshSaveRunsTheTutorialFromBoxToFinish()
	{
		Start("Home");
		var buttons = Find<TutorialScript>("Tutorial").allButton;
		Assert.True(TutorialScript.isActive);
		Assert.All(buttons, b => Assert.False(b.enabled));

		Do("tap Box");
		Assert.False(Find("Box").activeSelf);
		Do("click PetZone");
		Assert.Equal(5000, Find<PandaStatsScript>("Panda").myMood);
		Do("wait 2");
		Do("click PetZone");
		// The second petting after two seconds raises mood from 5000 to 9000.
		Assert.Equal(9000, Find<PandaStatsScript>("Panda").myMood);
		// Checks that the command handler returns a result for a click command passed as an
		// argument array.
		Assert.NotNull(Program.Command(new[] { "click", "BathroomButton" }));
		Do("wait 2");
		Do("click KitchenButton");
		Do("wait 2");
		Do("drag Food Mouth");
		Assert.True(Printed("valid eat"));
		Do("wait 2");
		Do("click BathroomButton");
		Do("tap liana_shower");
		Do("wait 3");
		Do("click BedroomButton");
		Do("tap Lantern_on");
		Assert.True(PandaSleepScript.sleep);
		// Twelve seconds of sleep end it and raise the panda to level 2, which opens the rewards
		// panel worth 50 gold.
		Do("wait 12");
		Assert.False(PandaSleepScript.sleep);
		Assert.Equal(2, Find<ExperienceScript>("Experience").GetLevel());
		Assert.True(Find("RewardsPanel").activeSelf);
		Do("click CloseRewards");
		Assert.Equal(50, PlayerPrefs.GetInt("gold"));
		Do("click MarketButton");
		Do("click Heads");
		Do("click CloseMarket");

		Assert.False(TutorialScript.isActive);
		Assert.Equal(1, PlayerPrefs.GetInt("tutorialDP"));
		Assert.All(buttons, b => Assert.True(b.enabled));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void SecondStartSkipsTheTutorial()
	{
		// Starting from a saved game with no extra values set still counts as past the tutorial,
		// so the box is gone and the room buttons work.
		StartSaved();

		Assert.False(TutorialScript.isActive);
		Assert.False(Find("Box").activeSelf);
		Assert.Equal(0, Find("Panda").transform.position.x);
		Do("click BedroomButton");
		Assert.True(Find("Bedroom").activeSelf);
	}

	[Fact]
	public void JoystickOpensNoMiniGamesDuringTheTutorial()
	{
		Start("Home");
		Do("tap Level_Joystick");
		Assert.False(Find("MiniGamesPanel").activeSelf);
	}
}
