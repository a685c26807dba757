/*
 * Drives ExperienceScript from a saved level and checks the level-up chain: bar and label,
 * analytics line, map pop-up and panda icon, gold reward and gift by level band, grow-up panel,
 * rating panel and achievement. StartAtLevel saves the level through StartSaved, so each test
 * begins in Home past the tutorial, and timed steps are reached with the host's wait command.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// Saves the level and double_gold (1 or 0) before Home restarts, so AddExperience counts from
	/// the start of that level.
	/// </summary>
	ExperienceScript StartAtLevel(int level, bool doubleGold = false)
	{
		StartSaved(("levelPanda", level), ("double_gold", doubleGold ? 1 : 0));
		return Find<ExperienceScript>("Experience");
	}

	[Fact]
	public void PassingTheThresholdRaisesTheLevelShowsTheMapAndRewards()
	{
		var experience = StartAtLevel(1);
		// At level 1 the bar is full at 50 points but the level holds; the 51st point passes the
		// threshold and empties the bar.
		experience.AddExperience(50);
		Assert.Equal(1, experience.GetLevel());
		Assert.Equal(1, Find<Slider>("ExperienceBar").value);

		experience.AddExperience(1);
		Assert.Equal(2, experience.GetLevel());
		Assert.Equal("2", Find<Text>("LevelText").text);
		Assert.Equal(0, Find<Slider>("ExperienceBar").value);
		Assert.True(Printed("analytics: Level level 2=2"));
		// The map only pops up after a delay: at 2.5 s it is active, and 2 s more reveal Level2's
		// first child with the panda icon 79 units above Level2.
		Do("wait 2.5");
		Assert.True(Find("Map").activeSelf);
		Assert.Equal("mapPopUp", Find<Animator>("Map").ToString());
		Do("wait 2");
		Assert.True(Find("Level2").transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(Find("Level2").transform.localPosition + new Vector3(0, 79, 0), Find("PandaIcon").transform.localPosition);
		Assert.Equal("x50 gold", Find<Text>("RewardGold").text);

		// The 50 gold reaches MyGold only when the rewards are closed, and at level 2 the rating
		// panel stays shut.
		Do("click CloseRewards");
		Assert.Equal(50, Find<GameSettingsScript>("GameSettings").MyGold);
		Assert.False(Find("RatePanel").activeSelf);
	}

	[Theory]
	[InlineData(16, false, 70, "ic_gift_2")]
	[InlineData(16, true, 140, "ic_gift_2")]
	[InlineData(29, false, 100, "ic_gift_3")]
	public void RewardsFollowTheLevelBand(int from, bool doubleGold, int gold, string gift)
	{
		var experience = StartAtLevel(from, doubleGold);
		// 26 + 25 × level passes exactly one threshold, as 51 does at level 1: from 16 that is
		// 426, from 29 it is 751. Double gold turns 70 into 140.
		experience.AddExperience(26 + 25 * from);
		Do("wait 5");
		Assert.Equal($"x{gold} gold", Find<Text>("RewardGold").text);
		Assert.Equal(gift, Find<Image>("GiftIcon").sprite.name);
	}

	[Fact]
	public void PandaGrowsAtLevelThreeAndTheRatingPanelOpensAtFour()
	{
		var experience = StartAtLevel(2);
		// 76 = 26 + 25 × 2 lifts level 2 to 3, which opens the grow-up panel as Child and saves
		// SizePanda 1; a second later the panda is scaled to 0.7.
		experience.AddExperience(76);
		Assert.True(Find("GrowUpPanel").activeSelf);
		Assert.Equal("Child", Find<Text>("AgeName").text);
		Assert.Equal(1, PlayerPrefs.GetFloat("SizePanda"));
		Do("wait 1");
		Assert.Equal(new Vector3(0.7f, 0.7f, 0.7f), Find("Panda").transform.localScale);
		Do("click ContinueGrowUp");
		Assert.True(Find("RoomButtons").activeSelf);

		// 101 = 26 + 25 × 3 reaches level 4, whose closed rewards open the rating panel.
		experience.AddExperience(101);
		Do("wait 5");
		Do("click CloseRewards");
		Assert.True(Find("RatePanel").activeSelf);
		Do("click RateGame");
		Assert.True(Printed("analytics: Rate Rate=1"));
		Assert.True(Printed("open URL: " + GameSettingsScript.rateLink));
	}

	[Fact]
	public void LevelTenReportsItsAchievement()
	{
		var experience = StartAtLevel(9);
		// 251 = 26 + 25 × 9 reaches level 10, reported as 100 for its achievement.
		experience.AddExperience(251);
		Assert.True(Printed("achievement: ACHIEVEMENT_ID_LEVEL_10 100"));
	}
}
