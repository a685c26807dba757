/*
 * Builds the Home scene from code in one pass, giving each object its collider, components and
 * inspector values and handing scripts references to one another once both ends exist. The panda
 * and its clothes come first, then the rooms and what each holds, then the canvas with the money,
 * market, experience map and panels. The tutorial comes last and receives links to many of these.
 * Rooms, panels and many props start hidden. Several arrays are filled in a fixed order that
 * index-based calls, such as ChangeRoom(0) to ChangeRoom(3), pass into.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The Home scene (build index 0): the panda in four rooms, the tutorial, the levels, the shop and
/// the panels, with the names, layers and inspector values the scripts look up. Layers: 8 the
/// panda's plane and the tutorial box, 9 the panda's body, 10 things to tap, 11 the drag surface,
/// 12 things to drag.
/// </summary>
static class HomeScene
{
	/// <summary>
	/// Wiring follows creation order: a field is set only once its target exists. The tutorial,
	/// made late, gets its many references in one block at the end, while scripts built before it
	/// receive it right after it is made.
	/// </summary>
	public static void Build()
	{
		Make("GameSettings").Add<GameSettingsScript>();
		Make("FoodStock").Add<FoodStockScript>();
		Make("PanelManager").Add<PanelManagerScript>();
		Make("Notifications").Add<NotificationsScript>();
		var levelLoader = Make("LevelLoader").Add<ReloadLevel>();
		var rotation = Make("ScreenRotation").Add<ScreenRotation>();
		// The chained assignment sets both ToPortrait and ToPortraitUpsideDown to true, and the
		// game starts upright.
		rotation.ToPortrait = rotation.ToPortraitUpsideDown = true;
		rotation.startOrientation = ScreenOrientation.Portrait;
		Make("FPS").Add<FPSDisplay>();

		// The camera is a child of the rig at local zero, so it sits at world (0, 1, -12), in
		// front of the panda at z -8.58. Its MainCamera tag is what lets Camera.main, which the
		// host uses to turn objects into screen points, find it.
		var rig = Make("CameraRig", position: new Vector3(0, 1, -12));
		var cameraObject = Make("Main Camera", rig.transform, tag: "MainCamera");
		var shake = cameraObject.Add<CameraShakeScript>();
		shake.myCamera = cameraObject.Add<Camera>();

		var musique = Make("Musique");
		var sounds = musique.Add<SoundsScript>();
		// Ninety clips named sound0 to sound89, kept in index order.
		sounds.hitSound = Enumerable.Range(0, 90).Select(i => Clip("sound" + i)).ToArray();
		string[] loops = { "sleep", "loop1", "loop2", "loop3", "loop4", "loop5", "loop6", "loop7", "loop8", "soap", "water" };
		// Each looping sound gets its own child AudioSource holding a clip of the same name.
		// longSound keeps the order of the loops array, so "sleep" is at index 0 and "water" at
		// index 10.
		sounds.longSound = loops.Select(n => { var a = Make(n, musique.transform).Add<AudioSource>(); a.clip = Clip(n); return a; }).ToArray();

		// The panda, its body, looking parts and clothes.
		var pandaObject = Make("Panda", position: new Vector3(0, 0.42f, -8.58f));
		var panda = pandaObject.transform;
		// Body is the only layer 9 object. Its 0.8 by 1.2 by 0.6 box is centred on its own origin,
		// which sits 0.3 above the panda's.
		Make("Body", panda, new Vector3(0, 0.3f, 0), 9).Box(0.8f, 1.2f, 0.6f);
		Make("Head", panda, new Vector3(0, 0.8f, 0)).Add<LookAtScript>();
		Make("Eyes", panda, new Vector3(0, 0.85f, -0.2f)).Add<LookAtScript>();
		var hearts = Make("Hearts", panda, active: false);
		var pandaAnimation = pandaObject.Add<PandaAnimationScript>();
		pandaAnimation.animator = pandaObject.Add<Animator>();
		var stats = pandaObject.Add<PandaStatsScript>();
		var sleep = pandaObject.Add<PandaSleepScript>();
		sleep.pandaStats = stats;
		sleep.pandaAnimation = pandaAnimation;
		var cloth = pandaObject.Add<PandaClothScript>();
		// Builds count hidden children of the panda named kind plus index, for example torse0 to
		// torse6. The counts 6, 7, 7, 7 and 9 match the lengths of the market's name, price,
		// diamond and lock arrays below, so changing a count means changing those arrays too.
		GameObject[] Clothes(string kind, int count) => Enumerable.Range(0, count).Select(i => Make(kind + i, panda, active: false)).ToArray();
		cloth.heads = Clothes("head", 6);
		cloth.torses = Clothes("torse", 7);
		cloth.pants = Clothes("pants", 7);
		cloth.shoes = Clothes("shoes", 7);
		cloth.skins = Clothes("skin", 9);
		var size = pandaObject.Add<SizePandaScript>();
		size.pandaAnim = pandaAnimation;
		size.pandaSleep = sleep;
		size.particles = Particles("GrowParticles", panda, false);

		// Two thin 20 by 20 colliders face the camera. The panda plane on layer 8 is just behind
		// the panda at z -7.5. The drag surface on layer 11 is in front of it at z -9.7, the depth
		// of the food, soap and towel.
		Make("PandaPlane", position: new Vector3(0, 1, -7.5f), layer: 8).Box(20, 20, 0.01f);
		Make("DragSurface", position: new Vector3(0, 1, -9.7f), layer: 11).Box(20, 20, 0.01f);
		// The box stands where the panda stands and starts hidden. The tutorial gets it as box,
		// with BoxParticles as its child.
		var box = Make("Box", position: new Vector3(0, 0.5f, -8.58f), layer: 8, active: false).Box(0.8f, 0.8f, 0.8f);
		var lookAt = Make("LookAtTouch").Add<LookAtTouchScript>();
		lookAt.panda = panda;
		var potion = Make("Potion", position: new Vector3(-0.8f, 1.6f, -8.6f)).Add<PotionsScript>();
		potion.pandaSleep = sleep;
		potion.particles = Particles("PotionParticles", potion.transform, false);
		potion.gameObject.Add<TurnAround>();

		// The rooms: living room, kitchen, bathroom, bedroom.
		var roomsObject = Make("Rooms");
		// Only the living room starts active. allRooms runs living room, kitchen, bathroom,
		// bedroom, matching the 0 to 3 that the room buttons pass to ChangeRoom.
		var switchRoom = roomsObject.Add<SwitchRoomScript>();
		var living = Make("LivingRoom", roomsObject.transform);
		var kitchen = Make("Kitchen", roomsObject.transform, active: false);
		var bathroom = Make("Bathroom", roomsObject.transform, active: false);
		var bedroom = Make("Bedroom", roomsObject.transform, active: false);
		switchRoom.allRooms = new[] { living, kitchen, bathroom, bedroom };
		size.switchRoom = switchRoom;

		// The console is a layer 10 tap target. Its three textures, its material and its Animator,
		// which later becomes miniGames.animaConsole, all sit on this one object.
		var joystick = Make("Level_Joystick", living.transform, new Vector3(0.8f, 0, -8.6f), 10).Box(0.4f, 0.4f, 0.4f);
		var joystickTexture = joystick.Add<ChangeTextureJoystickScript>();
		joystickTexture.textures = new[] { new Texture { name = "joystick0" }, new Texture { name = "joystick1" }, new Texture { name = "joystick2" } };
		joystick.Add<Renderer>().materials = new[] { new Material { name = "joystick" } };
		var consoleAnimator = joystick.Add<Animator>();
		var aquarium = Make("Aquarium", living.transform, new Vector3(-0.7f, 0, -8));
		var fish = aquarium.Add<FishScript>();
		// Both fish share these two checkpoints, and each fish starts hidden with its
		// FishMovingScript already marked active.
		var checkPoints = new[] { Make("CheckPoint0", aquarium.transform, new Vector3(-0.3f, 0, 0)).transform, Make("CheckPoint1", aquarium.transform, new Vector3(0.3f, 0.2f, 0)).transform };
		fish.allFishs = Enumerable.Range(0, 2).Select(i =>
		{
			var f = Make("Fish" + i, aquarium.transform, active: false);
			var moving = f.Add<FishMovingScript>();
			moving.chechkPoints = checkPoints;
			moving.active = true;
			return f;
		}).ToArray();
		var water = Make("Water", aquarium.transform);
		water.Add<MeshFilter>().mesh = new Mesh { vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 0, 1) } };
		water.Add<Renderer>().materials = new[] { new Material { name = "water" } };
		water.Add<WaterScript>();
		var queue = water.Add<SetRenderQueue>();
		queue.queue = 3000;
		queue.queues = new[] { 3000 };

		var showFood = kitchen.Add<ShowFoodScript>();
		// The food holder is a layer 12 drag target. Its nine foods are hidden children in the
		// order of the foods array, and the holder's Animator becomes showFood.anim.
		var foodHolder = Make("Food", kitchen.transform, new Vector3(0.7f, 0.2f, -9.7f), 12).Box(0.3f, 0.3f, 0.3f);
		string[] foods = { "Candy", "DragonFruit", "Carrot", "Lollipop", "Banana", "Rice", "BambouCake", "FruitDish", "IceCream" };
		showFood.allFoods = foods.Select(f => Make(f, foodHolder.transform, active: false)).ToArray();
		showFood.anim = foodHolder.Add<Animator>();
		var touchFood = kitchen.Add<TouchFoodScript>();
		touchFood.showFood = showFood;
		// Mouth's box is a trigger rather than a solid collider. The chain works because Box
		// returns the object and Add returns the EatFoodScript, whose touchFood is then set.
		Make("Mouth", kitchen.transform, new Vector3(0, 1, -9.3f)).Box(0.3f, 0.3f, 0.6f, true).Add<EatFoodScript>().touchFood = touchFood;

		var shower = bathroom.Add<ShowerScript>();
		// SoapBubble is built as a root object with three hidden bubble children and its own
		// Animator, then passed to Engine.Prefab. What that call returns is stored in soap_bull.
		var bubble = Make("SoapBubble");
		var soapBull = bubble.Add<SoapBullScript>();
		soapBull.animator = bubble.Add<Animator>();
		soapBull.allSoap = Enumerable.Range(0, 3).Select(i => Make("bubble" + i, bubble.transform, active: false)).ToArray();
		shower.soap_bull = Engine.Prefab(bubble);
		// Soap and towel are layer 12 drag targets at the food's height and depth, while the liana
		// above the panda is a layer 10 tap target.
		var soap = Make("Soap", bathroom.transform, new Vector3(-0.7f, 0.2f, -9.7f), 12).Box(0.3f, 0.2f, 0.2f);
		Make("Towel", bathroom.transform, new Vector3(0.7f, 0.2f, -9.7f), 12).Box(0.4f, 0.2f, 0.2f);
		var liana = Make("liana_shower", bathroom.transform, new Vector3(0, 2.4f, -8.6f), 10).Box(0.3f, 0.8f, 0.3f);
		shower.lianaAnimator = liana.Add<Animator>();
		// Shower water plays once for 2 seconds and the shine once for 1.5, while the head and
		// body water loop. All except the shower particles sit on the panda.
		shower.showerParticles = Particles("ShowerParticles", liana.transform, false, 2);
		shower.headWaterParticles = Particles("HeadWater", panda);
		shower.bodyWaterParticles = Particles("BodyWater", panda);
		shower.particleShine = Particles("Shine", panda, false, 1.5f);
		shower.allAnimator = new[] { soap.Add<Animator>(), Animator("ShowerHighlight", liana.transform), Animator("TowelHighlight", bathroom.transform) };
		shower.pandaAnimation = pandaAnimation;
		shower.pandaStats = stats;

		var bed = bedroom.Add<BedRoomScript>();
		// The lantern's on and off states are two objects at the same spot, with only the on one
		// shown at first. goLight holds them in that order, and the light Animator sits on the on
		// lantern.
		var lanternOn = Make("Lantern_on", bedroom.transform, new Vector3(-0.8f, 1.8f, -8.6f), 10).Box(0.3f, 0.3f, 0.3f);
		var lanternOff = Make("Lantern_off", bedroom.transform, new Vector3(-0.8f, 1.8f, -8.6f), 10, active: false).Box(0.3f, 0.3f, 0.3f);
		bed.goLight = new[] { lanternOn, lanternOff };
		bed.lightAnimator = lanternOn.Add<Animator>();
		bed.bedAnimator = Make("bed", bedroom.transform, new Vector3(0.8f, 0.1f, -8.2f), 10).Box(0.6f, 0.3f, 0.6f).Add<Animator>();
		bed.myLight = Make("Light", bedroom.transform).Add<Light>();
		bed.myLight.intensity = 0.6f;
		bed.sleepBedParticles = Particles("SleepBedParticles", bedroom.transform);
		bed.sleepCameraParticles = Particles("SleepCameraParticles", cameraObject.transform);
		bed.pandaSleep = sleep;

		// The interface.
		var canvas = Ui("Canvas", null).transform;
		var money = Make("Money").Add<MoneyScript>();
		var inApp = Make("InApp").Add<InAppScript>();
		// The panel starts hidden. Both the gold and diamond buttons open it with ShowPanel, and
		// its close button calls HidePanel.
		inApp.panel = Ui("InAppPanel", canvas, false);
		Button("CloseInApp", inApp.panel.transform, inApp.HidePanel);
		var goldText = Label("GoldBackground", canvas);
		var gold = goldText.gameObject.Add<RefreshValueScript>();
		gold.value = "gold";
		gold.gold = true;
		var diamondText = Label("DiamondBackground", canvas);
		var diamond = diamondText.gameObject.Add<RefreshValueScript>();
		diamond.value = "diamond";
		diamond.diamond = true;
		var goldButton = Button("GoldButton", canvas, inApp.ShowPanel);
		var diamondButton = Button("DiamondButton", canvas, inApp.ShowPanel);
		money.gold_background = goldText.rectTransform;
		money.diamond_background = diamondText.rectTransform;
		money.gold_button = (RectTransform)goldButton.transform;
		money.diamond_button = (RectTransform)diamondButton.transform;
		size.moneyScript = money;
		Label("FpsText", canvas).gameObject.Add<FpsNewDisplay>();

		var tutorial = Make("Tutorial").Add<TutorialScript>();
		touchFood.tutorial = tutorial;
		shower.tutorial = tutorial;
		bed.tutorial = tutorial;
		var roomBar = Ui("RoomButtons", canvas);
		size.uiRoom = roomBar;
		// Each room button switches room by index first and then reports the step to the tutorial.
		// The living room button makes no tutorial call.
		var livingButton = Button("LivingButton", roomBar.transform, () => switchRoom.ChangeRoom(0));
		var kitchenButton = Button("KitchenButton", roomBar.transform, () => { switchRoom.ChangeRoom(1); tutorial.SwitchKitchen(); });
		var bathButton = Button("BathroomButton", roomBar.transform, () => { switchRoom.ChangeRoom(2); tutorial.ValidSwitchClean(); });
		var bedButton = Button("BedroomButton", roomBar.transform, () => { switchRoom.ChangeRoom(3); tutorial.ValidSwitchBed(); });
		Button("PetZone", canvas, tutorial.PlayerPetPanda);

		var market = Ui("MarketPanel", canvas, false).Add<MarketScript>();
		// Opening the market shows its hidden panel, moves the money counters with MarketPos and
		// tells the tutorial. Closing does the reverse with NormalPos, then makes two tutorial
		// calls in that order.
		var marketButton = Button("MarketButton", canvas, () => { market.gameObject.SetActive(true); money.MarketPos(); tutorial.OpenMarket(); });
		var marketButtonAnimation = marketButton.gameObject.Add<ButtonMarketAnimationScript>();
		marketButtonAnimation.anim = marketButton.gameObject.Add<Animator>();
		Button("CloseMarket", market.transform, () => { market.gameObject.SetActive(false); money.NormalPos(); tutorial.SwitchMarket(); tutorial.LateHideHand(); });
		market.pandaCloth = cloth;
		cloth.market = market;
		market.inApp = inApp;
		market.nameItem = Label("ItemName", market.transform);
		market.priceItem = Label("ItemPrice", market.transform);
		market.dayLock = Label("ItemLock", market.transform);
		market.priceIcon = Ui("PriceIcon", market.transform).Add<Image>();
		var buy = Button("Buy", market.transform, market.Buy);
		market.buttonBuy = buy.gameObject;
		market.alreadyB = Ui("AlreadyBought", market.transform);
		market.locked = Ui("Locked", market.transform);
		market.panelDayLock = Ui("DayLockPanel", market.transform, false);
		market.dayLockP = Label("DayLockText", market.panelDayLock.transform);
		market.priceDayLock = Label("DayLockPrice", market.panelDayLock.transform);
		Button("ForceBuy", market.panelDayLock.transform, market.ForceBuy);
		Button("CloseDayLock", market.panelDayLock.transform, market.HidePanelDayLock);
		var previous = Button("PreviousItem", market.transform, cloth.PreviousItem);
		var next = Button("NextItem", market.transform, cloth.NextItem);
		string[] categories = { "Heads", "Torses", "Pants", "Shoes", "Skins" };
		// Select's index gives each lambda its own i, so Heads calls ChooseCategory(0) and Skins
		// calls ChooseCategory(4).
		var categoryButtons = categories.Select((c, i) => Button(c, market.transform, () => cloth.ChooseCategory(i))).ToArray();
		categoryButtons[0].onClick.AddListener(tutorial.FinishTuto);
		market.nameHeads = new string[6]; market.nameTorses = new string[7]; market.namePants = new string[7]; market.nameShoes = new string[7]; market.nameSkins = new string[9];
		// Prices, diamond flags and lock values share one index per item. For example, the head at
		// index 2 costs 20, has diamondHeads[2] true and has lockHeads[2] equal to 2.
		market.priceHeads = new[] { 100, 200, 20, 300, 400, 50 };
		market.priceTorse = new[] { 100, 150, 200, 30, 250, 300, 60 };
		market.pricePants = new[] { 100, 150, 200, 30, 250, 300, 60 };
		market.priceShoes = new[] { 100, 150, 200, 30, 250, 300, 60 };
		market.priceSkins = new[] { 0, 200, 300, 40, 400, 500, 600, 80, 800 };
		market.diamondHeads = new[] { false, false, true, false, false, true };
		// One array is assigned to all three fields, so torses, pants and shoes share one
		// instance, and writing an element through one field changes it for the other two. The
		// lock fields below share an array the same way.
		market.diamondTorses = market.diamondPants = market.diamondShoes = new[] { false, false, false, true, false, false, true };
		market.diamondSkins = new[] { false, false, false, true, false, false, false, true, false };
		market.lockHeads = new[] { 1, 3, 2, 5, 8, 10 };
		market.lockTorses = market.lockPants = market.lockShoes = new[] { 1, 2, 4, 3, 6, 9, 12 };
		market.lockSkins = new[] { 0, 2, 4, 3, 6, 8, 10, 5, 12 };

		var experience = Make("Experience").Add<ExperienceScript>();
		var bar = Ui("ExperienceBar", canvas);
		experience.sliderExperience = bar.Add<Slider>();
		var colors = bar.Add<ColorValueScript>();
		colors.Slider = experience.sliderExperience;
		colors.fillImage = Ui("Fill", bar.transform).Add<Image>();
		colors.fillColor = new[] { new Color(0, 1, 0), new Color(1, 1, 0), new Color(1, 0.5f, 0), new Color(1, 0, 0) };
		experience.sliderExperience.onValueChanged.AddListener(v => colors.ChangeColor());
		experience.textLevel = Label("LevelText", canvas);
		experience.map = Ui("Map", canvas, false);
		experience.map.Add<MapAnimScript>().anim = experience.map.Add<Animator>();
		Button("CloseMap", experience.map.transform, experience.CanCloseMap);
		var content = Ui("MapContent", experience.map.transform);
		experience.contentScrollView = (RectTransform)content.transform;
		// Forty-two icons named Level1 to Level42 zigzag up the map: odd levels at x -200, even
		// levels at 200, each 300 higher. So Level1 sits at (-200, 300) and Level42 at (200,
		// 12600), and each has a hidden Reached child.
		experience.all_levels = Enumerable.Range(1, 42).Select(i =>
		{
			var icon = Ui("Level" + i, content.transform);
			icon.transform.localPosition = new Vector3(i % 2 == 0 ? 200 : -200, 300 * i, 0);
			icon.Add<LevelMapIconScript>().reached = Ui("Reached", icon.transform, false);
			return (RectTransform)icon.transform;
		}).ToArray();
		experience.pandaPos = (RectTransform)Ui("PandaIcon", content.transform).transform;
		experience.pandasleep = sleep;
		experience.levelUpText = Animator("LevelUpText", canvas);
		experience.textLevelUp = Label("TextLevelUp", canvas);
		experience.particlesLevelUp = Particles("LevelUpParticles", canvas, false);
		experience.particles_gold = Particles("GoldParticles", canvas, false);
		experience.particles_diamond = Particles("DiamondParticles", canvas, false);
		experience.pandaAnimation = pandaAnimation;
		experience.panelRewardLevel = Ui("RewardsPanel", canvas, false);
		experience.re_level = Label("RewardLevel", experience.panelRewardLevel.transform);
		experience.cadeau_icon = Ui("GiftIcon", experience.panelRewardLevel.transform).Add<Image>();
		experience.re_golds = Label("RewardGold", experience.panelRewardLevel.transform);
		experience.re_diamants = Label("RewardGems", experience.panelRewardLevel.transform);
		// Hides the rewards panel, then calls CanCloseMap and tutorial.LateShowMarket, in that
		// order.
		Button("CloseRewards", experience.panelRewardLevel.transform, () => { experience.HidePanelRewards(); experience.CanCloseMap(); tutorial.LateShowMarket(); });
		experience.sizePanda = size;
		experience.notifs = new[] { Ui("MapNotif", canvas, false), Ui("MapButtonNotif", canvas, false) };
		var rate = Make("Rate").Add<RateScript>();
		rate.panel = Ui("RatePanel", canvas, false);
		Button("RateGame", rate.panel.transform, rate.RateGame);
		Button("RateLater", rate.panel.transform, rate.HidePanel);
		experience.rateScript = rate;

		size.uiGrowUp = Ui("GrowUpPanel", canvas, false);
		size.nameAge = Label("AgeName", size.uiGrowUp.transform);
		Button("ContinueGrowUp", size.uiGrowUp.transform, size.Continue);

		var tired = Make("Tired").Add<TiredScript>();
		tired.panel = Ui("TiredPanel", canvas, false);
		Button("CloseTired", tired.panel.transform, tired.HidePanel);

		var miniGames = Make("MiniGames").Add<MiniGamesScript>();
		miniGames.panel = Ui("MiniGamesPanel", canvas, false);
		miniGames.doubleGold = Ui("DoubleGoldOffer", miniGames.panel.transform);
		// Hides the mini-games panel before asking ReloadLevel to load "Raft", the name under
		// which the host registers the Raft scene.
		Button("PlayRaft", miniGames.panel.transform, () => { miniGames.HideMiniGames(); levelLoader.LoadLevel("Raft"); });
		Button("CloseMiniGames", miniGames.panel.transform, miniGames.HideMiniGames);
		miniGames.money = money;
		miniGames.switchRoom = switchRoom;
		miniGames.tutorial = tutorial;
		miniGames.animaConsole = consoleAnimator;

		tutorial.panda = pandaObject;
		tutorial.handAnim = Animator("Hand", canvas, false);
		tutorial.box = box;
		tutorial.ui = new[] { roomBar, livingButton.gameObject, kitchenButton.gameObject, bathButton.gameObject, bedButton.gameObject };
		tutorial.money = money;
		tutorial.pandaStats = stats;
		tutorial.particles = Particles("BoxParticles", box.transform, false);
		tutorial.potion = potion;
		tutorial.hearthParticles = hearts;
		tutorial.napBulle = Ui("NapBubble", canvas, false);
		tutorial.miniGames = miniGames;
		tutorial.experience = experience;
		// The tutorial enables buttons by index: 2 kitchen, 3 bathroom, 4 bedroom, 5 market,
		// 14 the shop's first category.
		tutorial.allButton = new[] { livingButton, goldButton, kitchenButton, bathButton, bedButton, marketButton, diamondButton,
			buy, previous, next, categoryButtons[1], categoryButtons[2], categoryButtons[3], categoryButtons[4], categoryButtons[0] };
	}
}
