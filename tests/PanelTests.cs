/*
 * Checks Home's shared panels and services on a finished-tutorial save: the gold counter's
 * count-up, the mini-games panel opened from the joystick and blocked while
 * PanelManagerScript.isOpen is set, reminders across restarts, and muting by the soundEffect
 * preference. Reminders and sounds are checked through the lines the host prints.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelTests : GameTest
{
	[Fact]
	public void GoldCountsUpAfterAGainAndDropsAtOnceOnASpend()
	{
		StartSaved();
		// Key E puts 50 gold into MyGold at once while the label counts up from 0: partway after 1
		// s, 50 after 2 s. A spend shows at once.
		Do("key E");
		Assert.Equal(50, Find<GameSettingsScript>("GameSettings").MyGold);
		Assert.Equal("0", Find<Text>("GoldBackground").text);
		Assert.True(Printed("sound: sound78"));
		Do("wait 1");
		Assert.InRange(int.Parse(Find<Text>("GoldBackground").text), 1, 49);
		Do("wait 1");
		Assert.Equal("50", Find<Text>("GoldBackground").text);
		Assert.Equal("0", Find<Text>("DiamondBackground").text);

		Find<GameSettingsScript>("GameSettings").MyGold = 20;
		Assert.Equal("20", Find<Text>("GoldBackground").text);
	}

	[Fact]
	public void JoystickOpensTheMiniGamesPanelWhoseButtonLoadsTheRaft()
	{
		StartSaved();
		// With double_gold already set, the panel is expected to open without its double-gold
		// offer.
		PlayerPrefs.SetInt("double_gold", 1);
		Assert.Equal("consoleAnim", Find<Animator>("Level_Joystick").ToString());
		Do("tap Level_Joystick");
		Assert.True(Find("MiniGamesPanel").activeSelf);
		Assert.False(Find("DoubleGoldOffer").activeSelf);
		Assert.True(PanelManagerScript.isOpen);
		// While the panel is open the gold bar sits off screen at x -2000, the first visit is
		// saved in firstTimeConsole and the joystick's animation drops to idle.
		Assert.Equal(-2000, Find("GoldBackground").transform.localPosition.x);
		Assert.Equal(1, PlayerPrefs.GetInt("firstTimeConsole"));
		Assert.Equal("idleConsole", Find<Animator>("Level_Joystick").ToString());

		Do("click CloseMiniGames");
		Assert.False(PanelManagerScript.isOpen);
		Do("tap Level_Joystick");
		Do("click PlayRaft");
		Assert.Equal("Raft", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void JoystickIsIgnoredWhileAPanelIsOpen()
	{
		StartSaved();
		// Another panel, here the tired one, sets isOpen, so the joystick tap does nothing until
		// it is closed.
		Find<TiredScript>("Tired").ShowPanel();
		Assert.True(Find("TiredPanel").activeSelf);
		Do("tap Level_Joystick");
		Assert.False(Find("MiniGamesPanel").activeSelf);
		Do("click CloseTired");
		Assert.False(PanelManagerScript.isOpen);
		Do("tap Level_Joystick");
		Assert.True(Find("MiniGamesPanel").activeSelf);
	}

	[Fact]
	public void EachStartCancelsTheSavedRemindersBeforeSchedulingFive()
	{
		Start("Home");
		Assert.DoesNotContain(Engine.log, l => l.Contains("cancelled"));
		// On a fresh save nothing is cancelled and five reminders get ids 1 to 5, the first in
		// 21600 s (6 hours), the last in 1814400 s (21 days).
		Assert.Equal(5, Engine.log.Count(l => l.Contains("scheduled")));
		Assert.Contains("notification 1 scheduled in 21600 s: Daily Panda: Your panda misses you!", Engine.log);
		Assert.Contains("notification 5 scheduled in 1814400 s: Daily Panda: Your panda misses you!", Engine.log);
		Engine.Frame();

		// The save outlives the restart, so the five saved ids are cancelled first and the new
		// reminders continue from 6 to 10, the last kept under notificationID_day21.
		Start("Home");
		// The first start's lines are expected gone from the log, so the cancellations lead the
		// list.
		var lines = Engine.log.Where(l => l.StartsWith("notification")).ToList();
		Assert.Equal(new[] { "notification 1 cancelled", "notification 2 cancelled", "notification 3 cancelled", "notification 4 cancelled", "notification 5 cancelled" }, lines.Take(5));
		Assert.StartsWith("notification 6 scheduled in 21600 s", lines[5]);
		Assert.Equal(10, PlayerPrefs.GetInt("notificationID_day21"));
	}

	[Fact]
	public void RemindersOffSchedulesNothing()
	{
		// With notif at 0 a start prints no notification line, neither cancelling nor scheduling.
		StartSaved(("notif", 0));
		Assert.DoesNotContain(Engine.log, l => l.StartsWith("notification"));
	}

	[Fact]
	public void SoundEffectsAreMutedBySoundEffectZeroButLoopsStillStop()
	{
		StartSaved();
		var sounds = SoundsScript.GetInstance();
		// Loop 0 (sleep) starts before soundEffect becomes 0; afterwards one-shot, button and new
		// loop sounds print nothing, yet stopping that loop is still printed.
		sounds.PlayLong(0);
		PlayerPrefs.SetInt("soundEffect", 0);
		sounds.PlaySound(5, 1);
		sounds.PLayButton(5);
		sounds.StopLong(0);
		sounds.PlayLong(9);
		sounds.PlaySound(500, 1);
		Assert.DoesNotContain("sound: sound5", Engine.log);
		Assert.Contains("sound loop stopped: sleep", Engine.log);
		Assert.DoesNotContain("sound loop: soap", Engine.log);
	}
}
