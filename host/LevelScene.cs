using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using B = Build;

/// <summary>
/// Level_1..Level_40: one course for every level, built in code as the scene files would hold it.
/// The player runs along +x on ground whose top is y = 0 and meets, in this order: pick-ups, a jump
/// pad, a slide, a fireball and its watchers, the obelisk, a portal, a breakable bridge over a death
/// pit, the checkpoint, a rolling ball (the one obstacle that waits for a tap), a wall that the roll
/// after that jump breaks, a second bridge, a Z jump pad, fly mode, a wall to climb, a hanging wall to
/// wall-jump from, swim mode, and the end pads. A bridge breaks only when landed on from a jump, so
/// the run falls into its pit only when the player jumps onto it. The last level of each world adds
/// that world's boss beside the track.
/// </summary>
public static class LevelScene
{
	/// <summary>Triggers sit on "Ignore Raycast", so the ground rays of DetectCollider pass them.</summary>
	const int TriggerLayer = 2;
	const float BossZ = -4f;
	const float EndX = 500f;

	public static void Build(int level)
	{
		int world = (level - 1) / 10 + 1;

		GameObject managers = B.Obj("GameManager");
		managers.AddComponent<RolesManager>().target = B.Obj("RoleStage");
		managers.AddComponent<GameManager>();
		managers.AddComponent<ItemManager>();
		managers.AddComponent<AudioManager>();
		managers.AddComponent<UIInGameInstantiate>();
		managers.AddComponent<UGUIManager>().mDialogsPrefabs = Dialogs.Prefabs();

		GameObject camera = B.Obj("Main Camera", null, new Vector3(0, 4, -20));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		B.Obj("BlueStoneFxManager", camera.transform, new Vector3(-8, 6, 10)).AddComponent<BlueStoneFxManager>();

		GameObject audio = B.Obj("LevelAudio");
		MainTheme theme = audio.AddComponent<MainTheme>();
		theme.musicClips = new[] { B.Clip("Theme1", 60), B.Clip("Theme2", 60), B.Clip("Theme3", 60) };
		theme.weight = new[] { 1, 1, 1 };
		audio.AddComponent<FadeInOutMusicOver>().musicOver = B.Clip("MusicOver");
		BlueStoneCollectAudio pickups = audio.AddComponent<BlueStoneCollectAudio>();
		pickups.blueStoneCollect = B.Clip("BlueStone");
		pickups.medallionCollect = B.Clip("Medallion");

		GameObject spawnPoint = B.Obj("CharacterSpawnPoint", null, new Vector3(0, 1.1f, 0));
		B.Obj("CharacterSpawner", spawnPoint.transform).AddComponent<CharacterSpawner>().character = LevelPlayer.Roles();

		Hud(level);
		Course(world);
		if (level % 10 == 0)
		{
			Boss(world);
		}
	}

	// ---- the HUD under the Canvas; the dialogs are opened into the Canvas too ----

	static void Hud(int level)
	{
		GameObject guiCamera = B.Obj("GuiCamera");
		guiCamera.tag = "GuiCamera";
		Canvas canvas = B.Ui("Canvas", null).AddComponent<Canvas>();
		canvas.renderMode = RenderMode.ScreenSpaceCamera;
		canvas.worldCamera = guiCamera.AddComponent<Camera>();
		GameObject hud = B.Ui("HUD", canvas.transform);
		UIScoreMove move = hud.AddComponent<UIScoreMove>();

		Image blue = B.Image(hud.transform, "BlueCoin");
		B.Text(blue.transform, "BlueCoinCount").gameObject.AddComponent<BlueCoinCounter>();
		LevelPlayer.Fx("BlueCoinFX", blue.transform).gameObject.AddComponent<BlueStoneCollectGuiFX>();
		Image red = B.Image(hud.transform, "RedCoin");
		B.Text(red.transform, "MedallionCount").gameObject.AddComponent<MedallionCoinCounter>();
		move.blueCoinTrans = blue.transform;
		move.redCoinTrans = red.transform;
		move.blueCoinPos = new[] { B.Ui("CoinPosOut", hud.transform).transform, B.Ui("CoinPosIn", hud.transform).transform };
		move.blueParticle = LevelPlayer.Fx("BlueParticle", hud.transform);
		move.redParticle = LevelPlayer.Fx("RedParticle", hud.transform);

		GameObject time = B.Ui("Time", hud.transform);
		Text minutes = B.Text(time.transform, "TimeMinutes");
		B.Text(time.transform, "TimeSeconds").gameObject.AddComponent<TimeCounter>().minutesText = minutes;

		// The first levels teach the tap; the overlay shows while "TutorialViewCount" lasts.
		if (level <= 3)
		{
			GameObject tutorial = B.Ui("Tutorial", canvas.transform);
			tutorial.AddComponent<CanvasGroup>();
			B.Text(tutorial.transform, "TutorialText", "点击屏幕跳跃");
			tutorial.AddComponent<TutorialsManager>();
		}
	}

	// ---- the course ----

	/// <summary>Blue stones: x, y, triple (1).</summary>
	static readonly float[,] stones =
	{
		{ 15, 1, 0 }, { 20, 1, 0 }, { 42, 6, 1 }, { 67, 1, 0 }, { 265, 3.5f, 0 }, { 275, 4.5f, 0 },
		{ 395, 3.5f, 0 }, { 405, 4.5f, 0 }, { 455, 1, 0 }, { 460, 1, 1 },
	};
	static readonly float[] medallions = { 55, 150, 430 };
	/// <summary>Ground blocks: from x, to x, top y.</summary>
	static readonly float[,] ground = { { -20, 115, 0 }, { 127, 195, 0 }, { 207, 315, 0 }, { 315, 340, 4.5f }, { 340, 515, 0 } };

	static void Course(int world)
	{
		for (int i = 0; i < ground.GetLength(0); i++)
		{
			float x0 = ground[i, 0], x1 = ground[i, 1], top = ground[i, 2];
			Solid("Ground_" + i, null, new Vector3((x0 + x1) / 2, top / 2 - 1, 0), new Vector3(x1 - x0, top + 2, 6));
		}
		for (int i = 0; i < stones.GetLength(0); i++)
		{
			BlueStone(new Vector3(stones[i, 0], stones[i, 1], 0), stones[i, 2] == 1);
		}
		foreach (float x in medallions)
		{
			Medallion(new Vector3(x, 1, 0));
		}

		Trigger<XOffsetChangeTrigger>("XOffsetChange", null, new Vector3(25, 2, 0), new Vector3(1, 4, 2)).newXOffset = 3;
		Trigger<YOffsetChangeTrigger>("YOffsetChange", null, new Vector3(26, 2, 0), new Vector3(1, 4, 2)).newYOffset = 2;
		Trigger<ZoomInOut>("ZoomInOut", null, new Vector3(27, 2, 0), new Vector3(1, 4, 2)).newZDistance = 25;
		JumpPad("JumpPad", 35, 20, 15);
		Trigger<SlidingTrigger>("SlideStart", null, new Vector3(60, 2, 0), new Vector3(1, 4, 2));
		Trigger<SlidingTrigger>("SlideEnd", null, new Vector3(75, 2, 0), new Vector3(1, 4, 2)).slideState = SlidingTrigger.TriggerState.end;
		Hazard(80);
		Decor(95);
		Portal(105);
		Bridge("Bridge_1", 115);
		CheckPoint(140);
		RollingBall(160, world);
		BreakWall(176);
		Bridge("Bridge_2", 195);
		ZPad(220);
		FlyMode(250, 300);
		ClimbWall(315, 4);
		JumpingWall(365);
		SwimMode(380, 420);
		Daisy();

		Trigger<MutePlayerControl>("MutePlayerControl", null, new Vector3(475, 5, 0), new Vector3(1, 10, 2));
		GameObject end = Pad("EndOfLevelJumpingPad", 485);
		EndOfLevelJumpingPad endPad = end.AddComponent<EndOfLevelJumpingPad>();
		endPad.jumpingPadVSpeed = 16;
		endPad.jumpingPadHSpeed = 12;
		endPad.sfx = B.Clip("EndPad");
		Trigger<EndOfLevelTrigger>("EndOfLevelTrigger", null, new Vector3(EndX, 10, 0), new Vector3(2, 20, 2));
	}

	static GameObject Solid(string name, Transform parent, Vector3 position, Vector3 size)
	{
		GameObject go = Mesh(name, parent, position);
		go.transform.localScale = size;
		B.Box(go, Vector3.one, false);
		return go;
	}

	static T Trigger<T>(string name, Transform parent, Vector3 position, Vector3 size) where T : Component
	{
		GameObject go = B.Obj(name, parent, position);
		go.layer = TriggerLayer;
		B.Box(go, size, true);
		return go.AddComponent<T>();
	}

	static GameObject Mesh(string name, Transform parent, Vector3 position)
	{
		GameObject go = B.Obj(name, parent, position);
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>();
		return go;
	}

	static void BlueStone(Vector3 position, bool triple)
	{
		BlueStoneCollect stone = Trigger<BlueStoneCollect>(triple ? "BlueStoneTriple" : "BlueStone", null, position, Vector3.one * 1.5f);
		stone.tripleCollect = triple;
		Mesh("Mesh", stone.transform, Vector3.zero);
		LevelPlayer.Fx("CollectFX", stone.transform).gameObject.AddComponent<BlueStoneCollectFX>();
		B.Obj("Trail", stone.transform).AddComponent<BlueStoneTrailFX>();
	}

	static void Medallion(Vector3 position)
	{
		MedallionCollect medallion = Trigger<MedallionCollect>("Medallion", null, position, Vector3.one * 1.5f);
		Mesh("Mesh", medallion.transform, Vector3.zero);
		LevelPlayer.Fx("CollectFX", medallion.transform).gameObject.AddComponent<MedallionCollectFX>();
	}

	/// <summary>A pad group: the "_Mushroom" that bounces and the pad trigger beside it.</summary>
	static GameObject Pad(string name, float x)
	{
		GameObject group = B.Obj(name + "Group", null, new Vector3(x, 0, 0));
		Mesh("_Mushroom", group.transform, new Vector3(0, 0.25f, 0));
		return Trigger<MushroomAnimation>(name, group.transform, new Vector3(0, 0.5f, 0), new Vector3(1, 1, 2)).gameObject;
	}

	static void JumpPad(string name, float x, float vSpeed, float hSpeed)
	{
		JumpingPadSpeedChanger pad = Pad(name, x).AddComponent<JumpingPadSpeedChanger>();
		pad.jumpingPadVSpeed = vSpeed;
		pad.jumpingPadHSpeed = hSpeed;
		pad.sfx = B.Clip("JumpPad");
	}

	/// <summary>A lava ball bobbing beside the track, a piranha watching the player, and the
	/// "_CheckDistance" trigger over the track that wakes them.</summary>
	static void Hazard(float x)
	{
		GameObject group = B.Obj("FireBall", null, new Vector3(x, 0, 3));
		Trigger<CheckDistance>("_CheckDistance", group.transform, new Vector3(0, 5, -3), new Vector3(30, 10, 4));
		GameObject ball = Mesh("LavaBall", group.transform, new Vector3(0, 1, 0));
		FreeMove move = ball.AddComponent<FreeMove>();
		move.distance = new Vector3(0, 6, 0);
		move.time = 1.5f;
		GameObject particle = B.Obj("Particle", B.Obj("FX", ball.transform).transform);
		particle.AddComponent<ParticleSystem>();
		particle.AddComponent<MeshRenderer>();
		particle.AddComponent<FireBall_QualitySettings>();
		particle.AddComponent<FireBallParticleEnabler>();
		particle.AddComponent<FallingDownLavaBallFXOrient>();
		GameObject piranha = B.Obj("Piranha", group.transform, new Vector3(4, 0, 0));
		B.Obj("_Transform", piranha.transform);
		piranha.AddComponent<EnemiesLookAt>();
		piranha.AddComponent<Piranha_3D_Sfx>()._clip = B.Clip("Piranha");
	}

	/// <summary>The spinning obelisk whose eyes open as the player passes, black smoke and a waterfall.</summary>
	static void Decor(float x)
	{
		FreeRotation obelisk = Trigger<FreeRotation>("BigFallenObelisk", null, new Vector3(x, 2, 0), new Vector3(2, 4, 2));
		obelisk.gameObject.AddComponent<BigFallenObeliskEyes>().eyes = Mesh("Eyes", obelisk.transform, new Vector3(0, 1, 0));
		GameObject smoke = B.Obj("BlackSmoke", null, new Vector3(x + 5, 4, 4));
		Mesh("RightEye", smoke.transform, Vector3.zero).AddComponent<BlackSmokeRightEyeOnVisible>();
		smoke.AddComponent<BlackSmokeLookAt>();
		Mesh("Waterfall", null, new Vector3(x + 5, 5, 6)).AddComponent<TextureScroll>();
	}

	/// <summary>A portal: stones under "_ObjectToAnimate" and the ActionTrigger with its gate.</summary>
	static void Portal(float x)
	{
		GameObject group = B.Obj("Portal", null, new Vector3(x, 0, 0));
		GameObject stones = B.Obj("_ObjectToAnimate", group.transform, new Vector3(0, 0, 3));
		for (int i = 1; i <= 3; i++)
		{
			Mesh("Stone_" + i, stones.transform, new Vector3(i - 2, 1, 0));
		}
		GameObject gate = Mesh("PortalGate", group.transform, new Vector3(0, 2, 2));
		B.Box(gate, Vector3.one, true);
		ActionTrigger action = Trigger<ActionTrigger>("ActionTrigger", group.transform, new Vector3(0, 2, 0), new Vector3(1, 4, 2));
		action.moveDirection = ActionTrigger.MoveDirection.Y;
		action.range = 2;
		action.speed = 1;
		action.timeOffset = 0.2f;
		action.animationCurve = B.Curve();
		action.triggerObject = gate;
		action.particleFX = LevelPlayer.Fx("PortalFX", group.transform);
	}

	/// <summary>A breakable bridge (HitDownBreak) over a pit with a DeathTrigger at its bottom.</summary>
	static void Bridge(string name, float x)
	{
		GameObject group = B.Obj(name, null, new Vector3(x + 6, 0, 0));
		GameObject floor = Mesh("Mesh", group.transform, new Vector3(0, -0.5f, 0));
		floor.transform.localScale = new Vector3(12, 1, 6);
		B.Box(floor, Vector3.one, false);
		HitDownBreak hit = Trigger<HitDownBreak>("HitDownBreak", group.transform, new Vector3(0, 1, 0), new Vector3(12, 2, 2));
		hit.breakSFX = B.Clip("Break");
		Trigger<DeathTrigger>("DeathPit", group.transform, new Vector3(0, -7, 0), new Vector3(12, 2, 6));
	}

	static void CheckPoint(float x)
	{
		CheckPointTrigger check = Trigger<CheckPointTrigger>("CheckPoint", null, new Vector3(x, 1.1f, 0), new Vector3(2, 8, 2));
		Transform t = check.transform;
		check.reSpawnPoint = B.Obj("ReSpawnPoint", t).transform;
		check.fx = LevelPlayer.Fx("FX", t).gameObject;
		check.headTransform = B.Obj("Head", t, new Vector3(0, 4, 2)).transform;
		check.leftWing = B.Obj("LeftWing", t, new Vector3(-1, 3, 2)).transform;
		check.rightWing = B.Obj("RightWing", t, new Vector3(1, 3, 2)).transform;
		check.featherRoot = B.Obj("Feathers", t, new Vector3(0, 3, 2)).transform;
		for (int i = 1; i <= 17; i++)
		{
			B.Obj("Feather_" + i, check.featherRoot);
		}
		check.eyeHeadNormal = Mesh("EyeHeadNormal", check.headTransform, Vector3.zero);
		check.eyeHeadClosed = Mesh("EyeHeadClosed", check.headTransform, Vector3.zero);
		check.eyeBottomNormal = Mesh("EyeBottomNormal", t, new Vector3(0, 2, 2));
		check.eyeBottomClosed = Mesh("EyeBottomClosed", t, new Vector3(0, 2, 2));
		check.heartGlowObject = Mesh("Heart", t, new Vector3(0, 1, 2));
		check.sfx = B.Clip("CheckPoint");
		check.animationCurve = B.Curve();
		check.heartDesiredColor = new[] { new Color(1, 0.5f, 0), new Color(0, 1, 0.5f), new Color(0.3f, 0.6f, 1), new Color(1, 0.2f, 0.2f) };
	}

	/// <summary>A ball resting on the track: it stops the runner until a tap jumps over it.</summary>
	static void RollingBall(float x, int world)
	{
		GameObject ball = Mesh("RollingBall_World_" + world, null, new Vector3(x, 0.6f, 0));
		ball.layer = TriggerLayer;
		ball.AddComponent<SphereCollider>().radius = 0.6f;
		SphereCollider near = ball.AddComponent<SphereCollider>();
		near.radius = 2;
		near.isTrigger = true;
		ball.AddComponent<Rigidbody>().isKinematic = true;
		ball.AddComponent<CompatibleWithProps>()._SPHERE = near;
	}

	/// <summary>A Z pad: the start pad launches toward "ZJumpingPad_EndTrigger", which lands the player.</summary>
	static void ZPad(float x)
	{
		GameObject group = B.Obj("ZJumpingPad", null, new Vector3(x, 0, 0));
		Mesh("Top", Mesh("_Mushroom", group.transform, Vector3.zero).transform, Vector3.zero).AddComponent<Animation>();
		GameObject leafs = B.Obj("_Leafs", group.transform, new Vector3(12, 0, 0));
		Mesh("Leaf_1", leafs.transform, Vector3.zero).AddComponent<Animation>();
		Mesh("Leaf_2", leafs.transform, Vector3.zero).AddComponent<Animation>();
		ZJumpingPad start = Trigger<ZJumpingPad>("ZJumpingPad_Start", group.transform, new Vector3(0, 0.5f, 0), new Vector3(1, 1, 2));
		start.jumpingPadVSpeed = 18;
		start.jumpingPadHSpeed = 15;
		start.movingDirection = ZJumpingPad.MovingDirection.Forward;
		start.sfx = B.Clip("ZPad");
		start.mushroomFx = FxPrefab("ZPadMushroomFX");
		ZJumpingPad end = Trigger<ZJumpingPad>("ZJumpingPad_EndTrigger", group.transform, new Vector3(12, 3, 0), new Vector3(2, 8, 2));
		end.state = ZJumpingPad.State.End;
		end.movingDirection = ZJumpingPad.MovingDirection.Forward;
		end.bigLeafFX = FxPrefab("ZPadLeafFX");
	}

	static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	/// <summary>A prefab made once and kept, as prefab assets are.</summary>
	static GameObject Prefab(string name, System.Action<GameObject> setup)
	{
		GameObject p;
		if (!prefabs.TryGetValue(name, out p) || p == null)
		{
			prefabs[name] = p = Engine.CreatePrefab(name);
			setup(p);
		}
		return p;
	}

	static GameObject FxPrefab(string name)
	{
		return Prefab(name, p => p.AddComponent<ParticleSystem>());
	}

	/// <summary>A wall that a roll breaks (HitForwardBreak); the roll comes from landing after a jump.</summary>
	static void BreakWall(float x)
	{
		GameObject group = B.Obj("BreakWall", null, new Vector3(x, 0, 0));
		Solid("Mesh", group.transform, new Vector3(0, 1.5f, 0), new Vector3(1, 3, 4));
		Trigger<HitForwardBreak>("HitForwardBreak", group.transform, new Vector3(-2.5f, 1.5f, 0), new Vector3(6, 3, 2)).breakSFX = B.Clip("Break");
	}

	/// <summary>Fly mode between two triggers under "FLYMODE", with the cape icon, trail and particles.</summary>
	static void FlyMode(float x0, float x1)
	{
		GameObject fly = B.Obj("FLYMODE", null, new Vector3(x0, 0, 0));
		Trigger<FlyModeTrigger>("FlyModeStart", fly.transform, new Vector3(0, 15, 0), new Vector3(1, 30, 2));
		Trigger<FlyModeTrigger>("FlyModeEnd", fly.transform, new Vector3(x1 - x0, 15, 0), new Vector3(1, 30, 2)).canFly = false;
		GameObject icon = B.Obj("CapeIcon", fly.transform, new Vector3(-2, 3, 0));
		Mesh("Cape", icon.transform, Vector3.zero).AddComponent<CapeIconRotate>();
		B.Obj("CapeTrail").AddComponent<CapeTrail>();
		LevelPlayer.Fx("FlyParticles", fly.transform).gameObject.AddComponent<ParticleFX>();
	}

	/// <summary>A wall of stacked blocks with a VerticalWallTrigger: the runner climbs it and the
	/// HorizontalModeAutoTrigger above it sends it on along the platform capping it (half a unit over
	/// the climb trigger, so standing on it does not start another climb).</summary>
	static void ClimbWall(float x, float height)
	{
		GameObject wall = B.Obj("ClimbWall", null, new Vector3(x + 0.5f, 0, 0));
		for (int i = 0; i < height / 2; i++)
		{
			Solid("Mesh", B.Obj("Block_" + (i + 1), wall.transform, new Vector3(0, 1 + 2 * i, 0)).transform, Vector3.zero, new Vector3(1, 2, 6));
		}
		B.Obj("VerticalWallTrigger", wall.transform).AddComponent<VerticalWallTrigger>().climbUpTrigger = Prefab("ClimbUpTrigger", p =>
		{
			p.tag = "VerticalModeUpTrigger";
			p.layer = TriggerLayer;
			B.Box(p, new Vector3(3, 1, 2), true);
		});
		Trigger<HorizontalModeAutoTrigger>("HorizontalModeAutoTrigger", null, new Vector3(x - 1, height + 3, 0), new Vector3(3, 1, 2));
	}

	/// <summary>A jumping wall hanging over the track: the run passes under it, a jump catches it and
	/// a tap on it wall-jumps back, where a ReverseDirectionTrigger turns the runner forward again.</summary>
	static void JumpingWall(float x)
	{
		GameObject group = B.Obj("JumpingWallGroup", null, new Vector3(x, 0, 0));
		B.Obj("_Grounder", group.transform);
		group.AddComponent<WallColliderState>().hideGrounder = true;
		GameObject wall = Solid("JumpingWall", group.transform, new Vector3(0, 4.8f, 0), new Vector3(1, 4.4f, 4));
		wall.tag = "JumpingWall";
		wall.layer = LayerMask.NameToLayer("JumpingWall");
		WallJumpSpeedChanger changer = Trigger<WallJumpSpeedChanger>("WallJumpSpeedChanger", group.transform, new Vector3(-6, 5, 0), new Vector3(12, 10, 2));
		changer.useDefaults = false;
		changer.wallJumpVSpeed = 16;
		changer.wallJumpHSpeed = 10;
		Trigger<ReverseDirectionTrigger>("ReverseDirectionTrigger", group.transform, new Vector3(-9, 6, 0), new Vector3(1, 12, 2));
	}

	static void SwimMode(float x0, float x1)
	{
		GameObject water = B.Obj("Water", null, new Vector3(x0, 0, 0));
		SwimModeTrigger start = Trigger<SwimModeTrigger>("SwimModeStart", water.transform, new Vector3(0, 15, 0), new Vector3(1, 30, 2));
		SwimModeTrigger end = Trigger<SwimModeTrigger>("SwimModeEnd", water.transform, new Vector3(x1 - x0, 15, 0), new Vector3(1, 30, 2));
		end.canSwim = false;
		start.tag = end.tag = "SwimModeTrigger";
		water.AddComponent<Bubbles>().bubbleTrail = Prefab("BubblesTrail", p => p.AddComponent<BubblesTrail>());
		water.AddComponent<SwimModeFogEdit>();
	}

	/// <summary>The daisy the player holds while gliding; it sheds a petal every eighth of the glide.</summary>
	static void Daisy()
	{
		GameObject daisy = B.Obj("Daisy");
		GameObject spin = B.Obj("_Transform", daisy.transform);
		GameObject[] petals = new GameObject[10];
		for (int i = 0; i < petals.Length; i++)
		{
			petals[i] = Mesh("Petal_" + (i + 1), spin.transform, Vector3.zero);
		}
		LevelPlayer.Fx("DaisyFX", daisy.transform);
		daisy.AddComponent<DaisyGildeEffect>()._objects = petals;
	}

	// ---- the boss of the world's last level ----

	static void Boss(int world)
	{
		GameObject group = B.Obj("Boss_" + world);
		float startX = world == 1 ? -25 : 25;
		for (int i = 0; i <= 6; i++)
		{
			B.Obj("Waypoint_" + i, group.transform, new Vector3(startX + (EndX - 5 - startX) * i / 6, 2, BossZ)).AddComponent<Waypoint>();
		}
		PathGenerator path = B.Obj("PathGenerator", group.transform).AddComponent<PathGenerator>();
		path.numberOfPoints = 10;
		B.Obj("_BossResetPoint", group.transform, new Vector3(world == 1 ? 120 : 160, 2, BossZ));

		GameObject boss = B.Obj("Boss", group.transform, new Vector3(startX, 2, BossZ));
		boss.tag = "Boss";
		boss.layer = TriggerLayer;
		B.Box(boss, new Vector3(3, 3, 3), true);
		Rigidbody body = boss.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		boss.AddComponent<MoveAlongPath>().path = path;
		GameObject mesh = Mesh("_Mesh", boss.transform, Vector3.zero);

		BossActionTrigger flee = Trigger<BossActionTrigger>("BossActionTrigger", group.transform, new Vector3(420, 5, BossZ), new Vector3(1, 10, 4));
		flee.overrideSpeed = true;
		flee.newSpeed = 30;
		flee.overrideAnimation = true;

		float[] attacks = { 120, 220, 320 };
		switch (world)
		{
			case 1:
				mesh.AddComponent<Animation>();
				Boss_1_AnimationEvents events = mesh.AddComponent<Boss_1_AnimationEvents>();
				events._bossAttack = B.Clip("BossAttack");
				events._bossAnger = B.Clip("BossAnger");
				boss.AddComponent<Boss_1_Follow>();
				break;
			case 2:
				mesh.AddComponent<Boss_2_BodyVisible>();
				Boss_2_Follow follow2 = boss.AddComponent<Boss_2_Follow>();
				follow2._bossShooting = B.Clip("BossShooting");
				follow2._bossFlee = B.Clip("BossFlee");
				boss.AddComponent<Boss_2_JawAnimation>().jawMain = B.Obj("Jaw", mesh.transform).transform;
				boss.AddComponent<Boss_2_Eyes>().leftEyeTransform = B.Obj("LeftEye", mesh.transform).transform;
				foreach (float x in attacks)
				{
					Boss_2_InstantiateProjectileTrigger shot = Projectile<Boss_2_InstantiateProjectileTrigger>(group, x);
					shot.animationCurve = B.Curve();
				}
				break;
			case 3:
				mesh.AddComponent<Animation>();
				mesh.AddComponent<Boss_3_PlayAnimations>();
				Mesh("Eye", mesh.transform, Vector3.zero).AddComponent<Boss_3_Eyes_Follow>();
				boss.AddComponent<Boss_3_Follow>()._bossFlee = B.Clip("BossFlee");
				LevelPlayer.Fx("ActionFX", boss.transform);
				boss.AddComponent<Boss_3_ActionFX>().sfx = B.Clip("BossAction");
				foreach (float x in attacks)
				{
					Boss_3_InstantiateProjectileTrigger rise = Projectile<Boss_3_InstantiateProjectileTrigger>(group, x);
					rise.riseEnterEvent = true;
					rise.animationCurve = B.Curve();
				}
				break;
			case 4:
				boss.AddComponent<Boss_4_Follow>().bossFlee = B.Clip("BossFlee");
				Boss_4_JawAnimation jaw = boss.AddComponent<Boss_4_JawAnimation>();
				jaw.jawMain = B.Obj("Jaw", mesh.transform).transform;
				jaw.bossShooting = B.Clip("BossShooting");
				LevelPlayer.Fx("ShootingFX", boss.transform).gameObject.AddComponent<Boss_4_ShootingFx>();
				foreach (float x in attacks)
				{
					Trigger<Boss_4_OpenJawEvent>("Boss_4_OpenJawEvent", group.transform, new Vector3(x, 5, BossZ), new Vector3(1, 10, 4));
					GameObject shot = B.Obj("Boss_4_Projectile", group.transform, new Vector3(x + 10, 2, BossZ));
					Mesh("Mesh", B.Obj("_Transform", shot.transform).transform, new Vector3(0, 0, 2));
					Trigger<Boss_4_Projectile_CheckDistance>("_CheckDistance", shot.transform, new Vector3(-10, 3, 0), new Vector3(1, 10, 4));
					LevelPlayer.Fx("FX", shot.transform);
					shot.AddComponent<Boss_4_ProjectileEnabler>();
				}
				break;
		}
		boss.AddComponent<BossDeath>();
	}

	/// <summary>A marker on the boss's path: the boss passing it shows its "_Mesh" projectile beside the track.</summary>
	static T Projectile<T>(GameObject group, float x) where T : Component
	{
		T marker = Trigger<T>(typeof(T).Name, group.transform, new Vector3(x, 2, BossZ), new Vector3(1, 10, 4));
		Mesh("_Mesh", marker.transform, new Vector3(0, 0, 2));
		LevelPlayer.Fx("FX", marker.transform);
		return marker;
	}
}
