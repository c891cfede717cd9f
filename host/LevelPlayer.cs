using UnityEngine;
using Assets.Scripts.Player;
using B = Build;

/// <summary>
/// The six role prefabs "Player1".."Player6" that CharacterSpawner spawns in a level, built once and
/// kept, as prefabs are. Each is a runner: CharacterController, PlayerModel, PlayerMotor, PlayerState,
/// DetectCollider (heels), the mesh child, shadow, effects, sounds and the death scripts.
/// </summary>
public static class LevelPlayer
{
		static GameObject[] roles;
	static GameObject dust, padJump, ghost, deathParticles;

	public static GameObject[] Roles()
	{
		if (roles == null || roles[0] == null)
		{
			dust = FxPrefab("DustFX", false, false);
			padJump = FxPrefab("PadJumpFX", false, false);
			ghost = FxPrefab("DeathGhost", true, true);
			deathParticles = FxPrefab("DeathParticles", true, false);
			roles = new GameObject[6];
			for (int i = 0; i < roles.Length; i++)
			{
				roles[i] = Role(i + 1);
			}
		}
		return roles;
	}

	static GameObject Role(int n)
	{
		GameObject p = Engine.CreatePrefab("Player" + n);
		p.tag = "Player";
		// The body floats a skin width over the ground, so the ground rays from the feet start above it.
		p.AddComponent<CharacterController>().center = new Vector3(0, -0.08f, 0);
		Transform t = p.transform;
		B.Obj("frontHeel", t, new Vector3(0, -0.9f, 0.45f));
		B.Obj("backHeel", t, new Vector3(0, -0.9f, -0.45f));
		GameObject mesh = B.Obj("MeshTransform", t);
		GameObject body = B.Obj("Body", mesh.transform);
		body.tag = "HeroTexture";
		B.Obj("handRight", mesh.transform, new Vector3(0.5f, 0.2f, 0));

		PlayerModel model = p.AddComponent<PlayerModel>();
		model.ModelName = "Player" + n;
		model.LifeCount = 3;
		model.characterMesh = body.AddComponent<SkinnedMeshRenderer>();
		model.freeSkin = B.Material("Player" + n + "_Free");
		model.goldSkin = B.Material("Player" + n + "_Gold");

		p.AddComponent<PlayerMotor>();
		p.AddComponent<PlayerState>();
		p.AddComponent<DetectCollider>();
		p.AddComponent<PlayerResetPosition>();
		p.AddComponent<PlayerSmoothMeshRotate>();
		p.AddComponent<CheckForWrongFalling>().layerMask = 1 << LayerMask.NameToLayer("Default");
		p.AddComponent<AudioSource>();
		PlayerSFX sfx = p.AddComponent<PlayerSFX>();
		sfx.footStep = B.Clip("footStep");
		sfx.jump = B.Clip("jump");
		sfx.doubleJump = B.Clip("doubleJump");
		sfx.roll = B.Clip("roll");
		sfx.slidingOnIce = B.Clip("slidingOnIce");
		sfx.jumpWhileClimbUpDown = B.Clip("jumpWhileClimbUpDown");
		sfx.climbUpDown = B.Clip("climbUpDown");
		sfx.wallSlide = B.Clip("wallSlide");
		PlayerFX fx = p.AddComponent<PlayerFX>();
		fx.dustFX = dust;
		fx.padJumpFX = padJump;
		PlayerIncrease increase = p.AddComponent<PlayerIncrease>();
		increase.Character_xiaohai = mesh;
		increase.particle1 = Fx("IncreaseFX1", t);
		increase.particle2 = Fx("IncreaseFX2", t);
		increase.particle3 = Fx("IncreaseFX3", t);
		DeathGhostPlayer death = p.AddComponent<DeathGhostPlayer>();
		death.ghostEffect = ghost;
		death.particleEffect = deathParticles;
		p.AddComponent<DeathSFX>().deathSFX = B.Clip("death");

		GameObject shadow = B.Obj("BlobShadow", t);
		shadow.AddComponent<Projector>();
		shadow.AddComponent<BlobShadow>();
		return p;
	}

	public static ParticleSystem Fx(string name, Transform parent)
	{
		return B.Obj(name, parent).AddComponent<ParticleSystem>();
	}

	/// <summary>A particle prefab; the death ones remove themselves (DeathGhostDestory), the ghost
	/// tinted with the role's texture.</summary>
	static GameObject FxPrefab(string name, bool death, bool ghost)
	{
		GameObject p = Engine.CreatePrefab(name);
		p.AddComponent<ParticleSystem>();
		if (death)
		{
			p.AddComponent<MeshRenderer>();
			DeathGhostDestory d = p.AddComponent<DeathGhostDestory>();
			d.isGhost = ghost;
			d.deadFxTexture = new Texture[5];
			for (int i = 0; i < 5; i++)
			{
				d.deadFxTexture[i] = B.Texture("DeadFx" + i);
			}
		}
		return p;
	}
}
