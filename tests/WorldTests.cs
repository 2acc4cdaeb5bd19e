/*
 * Checks the level's behaviour outside quests: enemy patrols and guns, melee and stomp kills, the
 * shark, background characters, hazards, win and loss screens, timed effects and the store.
 * Objects are built in place with Make, which adds a sphere collider of the given radius. Time is
 * advanced with Play or Walk, so assertions read state after a fixed number of simulated seconds.
 * Many checks bracket a delay, asserting that an object is still present just before a time and
 * gone just after it.
 */
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;
using VoxelBusters.NativePlugins;
using Xunit;

public class WorldTests : SceneTest
{
	public WorldTests() { lm.HideInstruction(); }

	float Health { get { return s.Player.GetComponent<vThirdPersonController>().currentHealth; } }

	/// <summary>
	/// Places a new object at x, z with a sphere collider of the given radius; trigger sets whether
	/// the collider is a trigger.
	/// </summary>
	GameObject Make(string name, float x, float z, float radius, bool trigger = false)
	{
		GameObject g = LevelScene.Make(name, null, true, x, z);
		SphereCollider c = g.AddComponent<SphereCollider>();
		c.radius = radius;
		c.isTrigger = trigger;
		return g;
	}

	[Fact]
	public void PatrolPatrolsChasesAttacksAndGivesUp()
	{
		// Widens the player's collider to 8 for this test.
		s.Player.GetComponent<CapsuleCollider>().radius = 8;
		NavMeshAgent agent = s.Gunman.GetComponent<NavMeshAgent>();
		Play(0.2f);
		Assert.Equal(Patrol.State.Run, s.Patrol.AIState);
		// Destinations are compared as strings, which rounds the vectors the same way on both
		// sides.
		Assert.Equal(s.Patrol.points[0].position.ToString(), agent.destination.ToString());
		// After 5 seconds the patrol has moved on to its second point.
		Play(5);
		Assert.Equal(s.Patrol.points[1].position.ToString(), agent.destination.ToString());

		// Bringing the player near switches the patrol to chase at speed 8, and after 1.5 seconds
		// to attack. In attack it stops, sets Shoot, fires and turns to face the player.
		Walk(s.Gunman.transform.position.x, 12);
		Assert.Equal(Patrol.State.Chase, s.Patrol.AIState);
		Assert.Equal(8, agent.speed);
		Play(1.5f);
		Assert.Equal(Patrol.State.Attack, s.Patrol.AIState);
		Assert.True(agent.isStopped && s.Gunman.GetComponent<Animator>().GetBool("Shoot"));
		Assert.True(s.Patrol.gunscript.MuzzleFlash.isPlaying && Health < 100);
		Assert.Equal((s.Player.transform.position - s.Gunman.transform.position).normalized.ToString(), s.Gunman.transform.forward.ToString());

		// 40 units away the patrol gives up and runs its route again at speed 2.5.
		Walk(s.Gunman.transform.position.x + 40, s.Gunman.transform.position.z);
		Play(0.1f);
		Assert.Equal(Patrol.State.Run, s.Patrol.AIState);
		Assert.Equal(2.5f, agent.speed);

		// A dead player 15 units away does not draw the patrol out of its run state.
		GM.Instance.isPlayerDead = true;
		s.Player.transform.position = s.Gunman.transform.position + new Vector3(0, 0, 15);
		Play(1);
		Assert.Equal(Patrol.State.Run, s.Patrol.AIState);
	}

	[Fact]
	public void PatrolOnHitCosts30AndKillsAtZero()
	{
		// Three hits leave 10 health, so the fourth takes it to zero or below. That strips the
		// agent, the patrol and the animator, and the gunman is destroyed within 5.1 seconds.
		for (int i = 0; i < 3; i++) s.Patrol.OnHit();
		Assert.Equal(10, s.Patrol.health);
		Assert.NotNull(s.Gunman.GetComponent<NavMeshAgent>());
		s.Patrol.OnHit();
		Assert.Null(s.Gunman.GetComponent<NavMeshAgent>());
		Assert.Null(s.Gunman.GetComponent<Patrol>());
		Assert.Null(s.Gunman.GetComponent<Animator>());
		Play(5.1f);
		Assert.True(s.Gunman == null);
	}

	[Fact]
	public void GunShotsHitThePlayerAndLeaveImpactsBehindMisses()
	{
		GunScript gun = s.Patrol.gunscript;
		// The tag lets impacts be counted and their later removal checked.
		gun.Impact2.tag = "Impact";
		// A wide collider behind the player catches misses, so they leave impacts.
		Make("Wall", 0, -40, 30);
		// A fixed seed makes which of the 30 shots hit repeatable, keeping health within 70 to 99.
		Random.InitState(1);
		Play(0.1f);
		gun.Shoot();
		// A shot fired straight after another does not replay the muzzle flash.
		gun.MuzzleFlash.isPlaying = false;
		gun.Shoot();
		Assert.False(gun.MuzzleFlash.isPlaying);
		for (int i = 0; i < 30; i++)
		{
			Play(0.3f);
			gun.Shoot();
		}
		Assert.InRange(Health, 70, 99);
		Assert.True(s.Player.GetComponent<Animator>().GetBool("Hit") && vHUDController.instance.damaged && vHUDController.instance.damageImage.enabled);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Impact"));
		Assert.False(GM.Instance.isPlayerDead);
		// Impacts are gone within 4.1 seconds.
		Play(4.1f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Impact"));

		// With a range of 10 the player is out of reach, so a shot leaves health unchanged.
		gun.Range = 10;
		Play(0.3f);
		float health = Health;
		gun.Shoot();
		Assert.Equal(health, Health);
	}

	[Fact]
	public void GunKillsThePlayerOnce()
	{
		// The wide collider makes the single shot land, and half a point of health makes it fatal.
		s.Player.GetComponent<CapsuleCollider>().radius = 10;
		s.Player.GetComponent<vThirdPersonController>().currentHealth = 0.5f;
		Play(0.1f);
		s.Patrol.gunscript.Shoot();
		Assert.True(GM.Instance.isPlayerDead);
		Assert.True(s.Player.GetComponent<Animator>().GetBool("Death") && s.Player.GetComponent<Animator>().GetBool("Death2"));
		Assert.All(AllRef.PlayerControls, control => Assert.False(control.activeSelf));
		Assert.True(AllRef.Player_Dead_1.isPlaying);
		Assert.Equal("Loose", GM.Instance.GameStatus);
		// The level-failed panel appears within 2.1 seconds of the death.
		Play(2.1f);
		Assert.True(s.LevelFailed.activeSelf);
	}

	[Fact]
	public void EnemyHitsCostHealthAndTheLastOneKillsIt()
	{
		lm.Objectives = 2;
		// At 50 per hit two sword contacts are fatal. Moving the sword away between them makes the
		// second one a fresh contact.
		s.Gunman.GetComponent<PatrolEnemyController>().HealthDecreaseFactor = 50;
		s.Patrol.points = new Transform[0];
		s.Gunman.GetComponent<PatrolEnemyController>().BloodParticle.tag = "Blood";
		GameObject sword = Make("Sword", 0, -60, 1);
		sword.tag = "Sword";
		Play(0.1f);
		sword.transform.position = s.Gunman.transform.position;
		Play(0.1f);
		// The first hit spawns one blood effect and plays the damage sound, and the patrol keeps
		// running.
		Assert.Single(GameObject.FindGameObjectsWithTag("Blood"));
		Assert.True(AllRef.Enemy_Getting_Damage_1.isPlaying);
		Assert.True(s.Gunman.GetComponent<Patrol>().enabled);
		sword.transform.position = new Vector3(0, 0, -60);
		Play(0.1f);
		sword.transform.position = s.Gunman.transform.position;
		Play(0.1f);
		Assert.False(s.Gunman.GetComponent<Patrol>().enabled || s.Gunman.GetComponent<NavMeshAgent>().enabled);
		Assert.Null(s.Gunman.GetComponent<bl_MiniMapItem>());
		Assert.Equal("Death", s.Gunman.GetComponent<Animator>().state);
		Assert.True(AllRef.Enemy_Dead_1.isPlaying);
		// The death lowers the objective count from 2 to 1 and prints the remaining count.
		Assert.Equal(1, lm.Objectives);
		Assert.Contains("MY Objectives Left = 1", log.ToString());
		Play(4);
		Assert.True(s.Gunman == null);
	}

	[Fact]
	public void TheStompKillsAnEnemyAtOnce()
	{
		// Standing 20 on z keeps the player in reach of the stomp. The kill registers between 1.4
		// and 1.6 seconds after Punch.
		Walk(s.Gunman.transform.position.x, 20);
		lm.Punch();
		Play(1.4f);
		Assert.Equal(1, lm.Objectives);
		Play(0.2f);
		Assert.Equal(0, lm.Objectives);
		Assert.Equal("Death", s.Gunman.GetComponent<Animator>().state);
	}

	[Fact]
	public void SharkWandersChasesFiresAndExplodesOnThePlayer()
	{
		// The shark is built with radius 0, and its sphere is swapped for a box so it has a
		// collider of size 2.
		GameObject shark = Make("Shark", 0, 100, 0);
		Object.Destroy(shark.GetComponent<SphereCollider>());
		shark.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		NavMeshAgent nav = shark.AddComponent<NavMeshAgent>();
		Rigidbody body = shark.AddComponent<Rigidbody>();
		shark.AddComponent<Animator>();
		shark.AddComponent<bl_MiniMapItem>();
		LevelScene.Make("attackPoint", shark, true, 0, 100);
		GunScript gun = shark.AddComponent<GunScript>();
		gun.MuzzleFlash = LevelScene.Make("Muzzle", shark, true, 0, 100).AddComponent<ParticleSystem>();
		SharkMovement movement = shark.AddComponent<SharkMovement>();
		// A chase distance of 60 puts the start 100 units away out of range, so it wanders on the
		// nav mesh at ground height.
		movement.distanceToChase = 60;
		movement.Explosion = Engine.Prefab(LevelScene.Make("Explosion"));
		movement.Parts = new[] { LevelScene.Make("Fin", shark, true, 1, 100), LevelScene.Make("Tail", shark, true, 0, 99) };
		foreach (GameObject part in movement.Parts)
		{
			part.AddComponent<Animator>();
			part.AddComponent<Rigidbody>().isKinematic = true;
		}
		s.Player.GetComponent<CapsuleCollider>().radius = 8;
		Play(0.1f);
		Assert.True(nav.enabled && nav.hasPath);
		Assert.Equal(0, nav.destination.y);

		// At 50 units it chases by physics with the agent off, moving toward the player along
		// negative z at more than 1.9.
		Walk(0, 50);
		Assert.False(nav.enabled);
		Assert.True(body.velocity.z < 0 && body.velocity.magnitude > 1.9f);
		// At 30 units it fires and faces the player.
		Walk(0, shark.transform.position.z - 30);
		Assert.True(gun.MuzzleFlash.isPlaying && Health < 100);
		Assert.Equal(-1, shark.transform.forward.z, 2);

		// Within 2 units it explodes. The player jump-attacks, the shark's parts are detached,
		// unfrozen and thrown upward, and one objective is counted.
		Walk(0, shark.transform.position.z - 2);
		Assert.True(s.Player.GetComponent<Animator>().GetBool("JumpAttack"));
		Assert.False(movement.enabled || gun.enabled || nav.enabled || shark.GetComponent<BoxCollider>().enabled);
		Assert.Null(shark.GetComponent<bl_MiniMapItem>());
		Assert.NotNull(shark.transform.Find("Explosion"));
		Assert.All(movement.Parts, part => Assert.True(part.transform.parent == null && !part.GetComponent<Rigidbody>().isKinematic && !part.GetComponent<Animator>().enabled));
		Assert.All(movement.Parts, part => Assert.True(part.GetComponent<Rigidbody>().velocity.y > 0));
		Assert.Contains("MY Objectives Left = 1", log.ToString());
	}

	[Fact]
	public void InvectorEnemyDeathPlaysItsSoundsAndIsGoneLater()
	{
		bool dead = false;
		s.Bandit.GetComponent<vOnDeadTrigger>().OnDead.AddListener(() => dead = true);
		// Any health at or below zero sets off the death trigger. The body is removed between 4.9
		// and 5.1 seconds later.
		s.Bandit.GetComponent<vCharacter>().currentHealth = -5;
		Assert.True(dead && AllRef.Enemy_Dead_1.isPlaying && s.Bandit.GetComponent<AudioSource>().isPlaying);
		Assert.Null(s.Bandit.GetComponent<bl_MiniMapItem>());
		Play(4.9f);
		Assert.False(s.Bandit == null);
		Play(0.2f);
		Assert.True(s.Bandit == null);
	}

	[Fact]
	public void HorseWalksToItsDestinationAndFollowsIt()
	{
		GameObject target = LevelScene.Make("Rider", null, true, -40, 0);
		GameObject horse = LevelScene.Make("Horse", null, true, -40, -20);
		// The agent stops within 2 units of the rider. The horse covers 3.5 units in the first
		// second, from z -20 to -16.5, and halts at -1.8.
		horse.AddComponent<NavMeshAgent>().stoppingDistance = 2;
		horse.AddComponent<Animator>();
		horse.AddComponent<HorseAI>().destination = target;
		Play(1);
		Assert.True(horse.GetComponent<Animator>().GetBool("Walk"));
		Assert.Equal(-16.5f, horse.transform.position.z, 2);
		Play(10);
		Assert.Equal(-1.8f, horse.transform.position.z, 2);
		Assert.True(!horse.GetComponent<Animator>().GetBool("Walk") && horse.GetComponent<NavMeshAgent>().isStopped);
		// Moving the rider makes the horse follow and stop again at about its stopping distance.
		target.transform.position = new Vector3(-30, 0, 0);
		Play(10);
		Assert.InRange(Vector3.Distance(horse.transform.position, target.transform.position), 1.6f, 2);
	}

	[Fact]
	public void PersonNearThePlayerRunsOffOnceAndIsGone()
	{
		GameObject person = Make("Person", 30, -5, 2, true);
		person.AddComponent<Animator>();
		person.AddComponent<PeopleRun>();
		// Walking into the trigger makes the person run and disables the collider, so it reacts
		// once. It is destroyed between 5.8 and 6 seconds later.
		Walk(30, -5);
		Assert.True(person.GetComponent<Animator>().GetBool("Run"));
		Assert.False(person.GetComponent<SphereCollider>().enabled);
		Play(5.8f);
		Assert.False(person == null);
		Play(0.2f);
		Assert.True(person == null);
	}

	[Fact]
	public void WalkerTurnsWhileSomethingBlocksItsPath()
	{
		GameObject walker = LevelScene.Make("Walker", null, true, -40, -40);
		walker.AddComponent<PopulationScript>();
		// The block sits just ahead of the walker, which turns to 90 degrees. Facing that way the
		// block is no longer ahead, so the angle holds.
		GameObject block = Make("Block", -40, -38.8f, 0.6f);
		Play(0.1f);
		Assert.Equal(90, walker.transform.localEulerAngles.y, 2);
		Play(0.3f);
		Assert.Equal(90, walker.transform.localEulerAngles.y, 2);
		Object.Destroy(block);
		// A block on the new heading turns the walker again, to 180.
		Make("Block", -38.8f, -40, 0.6f);
		Play(0.1f);
		Assert.Equal(180, walker.transform.localEulerAngles.y, 2);
	}

	[Fact]
	public void WaterLosesTheLevel()
	{
		Make("Water", 30, 30, 5, true).AddComponent<WaterDeath>();
		Walk(30, 30);
		Assert.Equal("Loose", GM.Instance.GameStatus);
		Play(2);
		Assert.True(s.LevelFailed.activeSelf);
	}

	[Fact]
	public void SpotGivesTheSwordPowerAndClosingThePanelWins()
	{
		GameObject spot = Make("Spot", -30, 0, 2, true);
		spot.AddComponent<SpotDetect>();
		Walk(-30, 0);
		Assert.Equal("You now have special sword power.", s.InstructionText.text);
		// The spot grants the sword, shows the panel and pauses time. Closing the panel clears the
		// objectives, and the level-complete panel appears within 2.1 seconds.
		Assert.True(s.InstructionPanel.activeSelf && AllRef.DrawSwordBtn.activeSelf && AllRef.PlayerBackSwordObj.activeSelf && lm.GameFinished);
		Assert.Equal(0, Time.timeScale);
		lm.HideInstruction();
		Assert.Equal(0, lm.Objectives);
		Play(2.1f);
		Assert.True(s.LevelComplete.activeSelf);
		Assert.True(spot == null);
	}

	[Fact]
	public void EffectRemovesItselfTwiceItsTimeAfterEnabling()
	{
		GameObject effect = LevelScene.Make("Effect");
		// A time of 1 removes the effect between 1.9 and 2.2 seconds after it starts.
		effect.AddComponent<RFX4_DeactivateByTime>().DeactivateTime = 1;
		Play(1.9f);
		Assert.False(effect == null);
		Play(0.3f);
		Assert.True(effect == null);
	}

	[Fact]
	public void StoreRemovesAdsOnlyForAVerifiedPurchaseOfTheProduct()
	{
		int requests = 0;
		// Counts products requested while the scene opens; exactly one is expected.
		Billing.RequestForBillingProductsCompletion counted = (products, error) => requests += products.Length;
		Billing.DidFinishRequestForBillingProductsEvent += counted;
		Open(null);
		Billing.DidFinishRequestForBillingProductsEvent -= counted;
		Assert.Equal(1, requests);

		PurchaseController.Instance.BuyProduct(0);
		Assert.Equal(0, Preferences.Instance.RemoveAds);
		// A paid product other than remove_ads does not remove ads on buy or restore.
		Billing.PaidProducts.Add("coin_pack");
		PurchaseController.Instance.RestoreProduct();
		Assert.Equal(0, Preferences.Instance.RemoveAds);
		try
		{
			Billing.PaidProducts.Add("remove_ads");
			PurchaseController.Instance.BuyProduct(0);
			Assert.Equal(1, Preferences.Instance.RemoveAds);
			Assert.True(ConsoliAds.Instance.hideAds);
			Preferences.Instance.RemoveAds = 0;
			PurchaseController.Instance.RestoreProduct();
			Assert.Equal(1, Preferences.Instance.RemoveAds);
		}
		finally
		{
			Billing.PaidProducts.Clear();
			ConsoliAds.Instance.hideAds = false;
		}
	}
}
