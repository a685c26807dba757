/*
 * Walks the Home rooms through room buttons and the host's tap, drag and press commands, checking
 * the panda's stats and the scene's lights, particles and animators: sleep by lantern and bed,
 * input blocked by the panelOpen and sleep statics, cleaning by soap, shower and towel, food
 * leaving and returning to the stock, and the head following a touch.
 */
using UnityEngine;
using Xunit;

public class RoomTests : GameTest
{
	/// <summary>Presses on one object, moves onto another and holds there.</summary>
	static void Hold(string from, string onto, float seconds)
	{
		// A frame passes between press and move, and the touch is still held on return, so callers
		// release it.
		var camera = Camera.main;
		var a = camera.WorldToScreenPoint(Find(from).transform.position);
		var b = camera.WorldToScreenPoint(Find(onto).transform.position);
		Engine.Press(a.x, a.y);
		Engine.Frame();
		Engine.Move(b.x, b.y);
		Engine.Run(seconds);
	}

	[Fact]
	public void LanternPutsThePandaToSleepAndASecondTapWakesIt()
	{
		StartSaved();
		Do("click BedroomButton");
		float rest = Find<PandaStatsScript>("Panda").mySleep;
		// Tapping this layer-10 object with a 0.3 box collider is expected to set lightScene.
		var poster = new GameObject("Poster") { layer = 10 };
		poster.transform.SetParent(Find("Bedroom").transform);
		poster.transform.localPosition = new Vector3(0, 1.8f, -8.6f);
		poster.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
		Do("tap Poster");
		Assert.True(Find<BedRoomScript>("Bedroom").lightScene);

		// The lantern darkens the room and starts sleep; a second later mySleep has risen. Tapping
		// the bed restores 0.6.
		Do("tap Lantern_on");
		Assert.True(PandaSleepScript.sleep);
		Assert.Equal(0, Find<Light>("Light").intensity);
		Assert.True(Find("Lantern_off").activeSelf);
		Assert.True(Find<Animator>("bed").GetBool("sleep"));
		Assert.True(Find<ParticleSystem>("SleepBedParticles").isPlaying);
		Assert.True(Printed("sound loop: sleep"));
		Do("wait 1");
		Assert.True(Find<PandaStatsScript>("Panda").mySleep > rest);

		Do("tap bed");
		Assert.False(PandaSleepScript.sleep);
		Assert.Equal(0.6f, Find<Light>("Light").intensity);
	}

	[Fact]
	public void BedroomIsDarkOnReturnWhileThePandaSleeps()
	{
		StartSaved();
		Do("click BedroomButton");
		Do("tap Lantern_on");
		// The living room keeps 0.6; back in the bedroom it stays dark and Lantern_on hidden while
		// the panda sleeps.
		Do("click LivingButton");
		Assert.Equal(0.6f, Find<Light>("Light").intensity);
		Assert.True(Find<ParticleSystem>("SleepCameraParticles").isPlaying);

		Do("click BedroomButton");
		Assert.Equal(0, Find<Light>("Light").intensity);
		Assert.False(Find<BedRoomScript>("Bedroom").lightScene);
		Assert.False(Find("Lantern_on").activeSelf);
	}

	[Fact]
	public void BedroomTapsAreIgnoredWhileARoomPanelIsOpen()
	{
		StartSaved();
		Do("click BedroomButton");
		// GameTest restores this static at the next start.
		SwitchRoomScript.panelOpen = true;
		Do("tap Lantern_on");
		Assert.False(PandaSleepScript.sleep);
	}

	[Fact]
	public void SoapCleansUpTo5100ThenTheShowerIsHighlighted()
	{
		StartSaved();
		Do("click BathroomButton");
		var stats = Find<PandaStatsScript>("Panda");
		// From 0, five seconds of soap stop at 5100 and highlight the shower; released, the soap
		// returns to (-0.7, 0.2, -9.7).
		stats.myClean = 0;

		Hold("Soap", "Body", 5);
		Assert.Equal(5100, stats.myClean);
		Assert.True(Find<Animator>("ShowerHighlight").GetBool("light"));
		Engine.Release();
		Engine.Frame();
		Assert.Equal(new Vector3(-0.7f, 0.2f, -9.7f), Find("Soap").transform.position);
	}

	[Fact]
	public void ShowerThenTowelShinesOnceAtCleanNineThousand()
	{
		StartSaved();
		Do("click BathroomButton");
		var stats = Find<PandaStatsScript>("Panda");
		// At clean 8000 the towel only pets the head; at 9000 it shines, stops BodyWater and takes
		// 650 off mySleep, 5000 to 4350.
		stats.myClean = 8000;
		stats.mySleep = 5000;
		Do("tap liana_shower");
		Assert.True(Find<ParticleSystem>("ShowerParticles").isPlaying);
		Assert.True(Find<Animator>("TowelHighlight").GetBool("light"));

		Hold("Towel", "Body", 1);
		Assert.Equal(5000, stats.mySleep);
		Assert.False(Find<ParticleSystem>("Shine").isPlaying);
		Assert.True(Find<Animator>("Panda").GetBool("pet_head"));
		Engine.Release();
		Engine.Frame();

		stats.myClean = 9000;
		Hold("Towel", "Body", 1);
		Assert.True(Find<ParticleSystem>("Shine").isPlaying);
		Assert.False(Find<ParticleSystem>("BodyWater").isPlaying);
		Assert.Equal(5000 - 650, stats.mySleep);
	}

	[Fact]
	public void BathIgnoresInputWhileThePandaSleeps()
	{
		StartSaved();
		PandaSleepScript.sleep = true;
		Do("click BathroomButton");
		Do("tap liana_shower");
		Assert.False(Find<ParticleSystem>("ShowerParticles").isPlaying);
	}

	[Fact]
	public void KitchenShowsFoodInOrderAndTheEatenOneIsReplaced()
	{
		StartSaved();
		var stock = Find<FoodStockScript>("FoodStock");
		// Candy is shown first and taken from the stock (1 to 0); eating it skips the empty dragon
		// fruit for carrot, which leaves 2.
		stock.MyCandy = 1;
		stock.MyDragonFruit = 0;
		Do("click KitchenButton");
		var show = Find<ShowFoodScript>("Kitchen");
		Assert.Equal(ShowFoodScript.foods.candy, show.currFood);
		Assert.Equal(0, stock.MyCandy);

		Do("drag Food Mouth");
		Assert.Equal(ShowFoodScript.foods.carrot, show.currFood);
		Assert.True(Find("Carrot").activeSelf);
		Assert.False(Find("Candy").activeSelf);
		Assert.Equal(2, stock.MyCarrot);
	}

	[Fact]
	public void KitchenShowsNothingWithAnEmptyStock()
	{
		StartSaved();
		var stock = Find<FoodStockScript>("FoodStock");
		// With all nine stocks at 0 nothing is shown and the drag changes nothing.
		stock.MyCandy = stock.MyDragonFruit = stock.MyCarrot = stock.MyLollipop = stock.MyBanana = 0;
		stock.MyRice = stock.MyBambouCake = stock.MyFruitDish = stock.MyIceCream = 0;
		Do("click KitchenButton");
		Assert.Equal(ShowFoodScript.foods.none, Find<ShowFoodScript>("Kitchen").currFood);
		Do("drag Food Mouth");
		Assert.Equal(0, stock.MyCandy);
	}

	[Fact]
	public void FoodShownAndNotEatenGoesBackToTheStockOnUnload()
	{
		StartSaved();
		Do("click KitchenButton");
		// Showing takes a candy (3 to 2); reloading uneaten puts it back, 3.
		Assert.Equal(2, Find<FoodStockScript>("FoodStock").MyCandy);
		Find<ReloadLevel>("LevelLoader").Reload();
		Engine.Frame();
		Assert.Equal(3, Find<FoodStockScript>("FoodStock").MyCandy);
	}

	[Fact]
	public void PandaLooksAtATouchOnItsPlaneAndResetsOnRelease()
	{
		StartSaved();
		var head = Find("Head").transform;
		var rest = head.rotation;
		// The press turns the head; one frame after release it is exactly at rest.
		Engine.Press(900, 1200, true);
		Engine.Run(1);
		Assert.True(Find<LookAtScript>("Head").active);
		Assert.NotEqual(rest, head.rotation);
		Engine.Release();
		Engine.Frame();
		Assert.False(Find<LookAtScript>("Head").active);
		Assert.Equal(rest, head.rotation);
	}
}
