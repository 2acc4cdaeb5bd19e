/*
 * Builds in code every object of the level scene and keeps the ones callers inspect in public
 * fields. Open puts a factory for build index 2 into Engine.Scenes and loads that index. The
 * factory runs the private constructor, stores the result in Current and only then hands it to the
 * optional setup. The constructor makes each object with Make and wires them into a LevelManager
 * and an AllRef. It then adds level 1's patrolling gunman, the quest giver with its info page and
 * button, a bandit whose death feeds the kill quest, and the store. Play advances game time
 * afterwards in steps of 0.1 seconds.
 */
using System;
using Invector;
using Invector.CharacterController;
using Invector.ItemManager;
using LanleBex;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

/// <summary>
/// The level scene, built in code as the scene file would hold it; art is blank placeholders. The
/// example and the tests both open it.
/// </summary>
public class LevelScene
{
	/// <summary>
	/// Key of the Engine.Scenes entry and the index passed to SceneManager.LoadScene; both uses
	/// must agree, or the load finds no factory for this scene.
	/// </summary>
	public const int BuildIndex = 2;
	/// <summary>
	/// Overwritten each time the factory runs, so it holds the most recently loaded copy; it is set
	/// before setup runs, so setup may also read it.
	/// </summary>
	public static LevelScene Current;

	public LevelManager Manager;
	public GameObject Player, Level1, Gunman, Bandit, Giver, InstructionPanel, LevelFailed, LevelComplete, FinalComplete, LoadingScreen, Timer, CountDown;
	public Patrol Patrol;
	public QuestData KillQuest;
	public QuestInfoPage InfoPage;
	public AcceptComplete Accept;
	public SelectQuest QuestButton;
	public Text Icon, HudText, LeaderBoardScore, InstructionText;
	public AudioSource FX;

	/// <summary>Registers the scene for its build index, loads it and runs its first frame: the instruction shows.</summary>
	public static void Open(Action<LevelScene> setup = null)
	{
		// The lambda runs when the scene is loaded, not here, and assigning it replaces any
		// factory registered earlier for the same index.
		Engine.Scenes[BuildIndex] = () =>
		{
			Current = new LevelScene();
			if (setup != null) setup(Current);
		};
		SceneManager.LoadScene(BuildIndex);
		// Both steps pass zero seconds, so the scene starts without any game time elapsing on a
		// level timer.
		Engine.Step(0);
		Engine.Step(0);
	}

	/// <summary>Steps the engine for the given seconds of game time, a tenth at a time.</summary>
	public static void Play(float seconds)
	{
		// The 0.001 margin absorbs float drift in t: for 3 seconds, t reaches about 3.0000012
		// after 30 additions and the loop stops at 30 steps, where a bare t < seconds could allow
		// a 31st. With 0.5 there are 5 steps and with 1.6 there are 16. A value under 0.1, such as
		// 0.05, still takes one full 0.1 step, and zero or negative seconds take none.
		for (float t = 0; t < seconds - 0.001f; t += 0.1f) Engine.Step(0.1f);
	}

	public static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		// Set after parenting, so x and z are world coordinates rather than offsets from the
		// parent. y is always 0.
		g.transform.position = new Vector3(x, 0, z);
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Adds T after Make has set the active state, so a component made with active false sits on an
	/// inactive object.
	/// </summary>
	static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	LevelScene()
	{
		GM gm = Make<GM>("GM");
		gm.leaderBoardID = "leaderboard_score";

		GameObject ui = Make("Canvas");
		Timer = Make("Timer", ui, false);
		GameObject exit = Make("GameExit", ui, false);
		InstructionPanel = Make("Instruction_Panel", ui, false);
		// Active itself, but it stays hidden while its parent panel is inactive.
		InstructionText = Make<Text>("InstructionText", InstructionPanel);
		LevelFailed = Make("LevelFailed", ui, false);
		LevelComplete = Make("LevelComplete", ui, false);
		FinalComplete = Make("FinalComplete", ui, false);
		LoadingScreen = Make("LoadingScreen", ui, false);
		LeaderBoardScore = Make<Text>("LeaderBoardScore", ui);
		bl_MiniMap miniMap = Make<bl_MiniMap>("MiniMap", Make("MinimapCanvas", ui));
		// The Image is a sibling under the canvas. It is not a child of the HUD object.
		Make<vHUDController>("HUD", ui).damageImage = Make<Image>("DamageImage", ui);
		HudText = Make<Text>("QuestHUD", ui);
		// The same Text is kept in HudText, so callers read the quest messages that HeadsUpDisplay
		// writes.
		Make<HeadsUpDisplay>("HeadsUpDisplay", ui).AchivementText = HudText;

		GameObject sfx = Make("SFX");
		FX = sfx.AddComponent<AudioSource>();
		CountDown = Make("CountDownSFX", sfx, false);
		GameObject music = Make("BackgroundSFX", sfx);
		music.AddComponent<AudioSource>().Play();

		Player = Make("Player");
		Player.tag = "Player";
		Player.AddComponent<vThirdPersonController>();
		Player.AddComponent<Animator>();
		Player.AddComponent<CapsuleCollider>().radius = 1.5f;
		SphereCollider stomp = Player.AddComponent<SphereCollider>();
		stomp.radius = 12;
		stomp.enabled = false;
		Player.AddComponent<vItemManager>();
		// This array is also handed to refs.playerFootHitBox, so both names refer to the same two
		// objects, whose BoxColliders start disabled.
		GameObject[] feet = { Make("hitBox", Player), Make("hitBox", Player) };
		foreach (GameObject foot in feet) foot.AddComponent<BoxCollider>().enabled = false;

		// Both levels start inactive. Each is reached through the LevelObject of its Level_Data
		// entry.
		Level1 = Make("Level1", null, false);
		GameObject level2 = Make("Level2", null, false);
		Manager = Make<LevelManager>("LevelManager");
		Manager.PlayerMain = Player;
		Manager.MiniMap = miniMap;
		Manager.LeaderBoardScore = LeaderBoardScore;
		// Timer_txt is a Text added to the Timer object itself, which is what Program prints as
		// the timer.
		Manager.Game_Elements = new Game_Dialogues { Timer = Timer, GameExit = exit, Instruction_Panel = InstructionPanel, LevelFailed = LevelFailed,
			LevelComplete = LevelComplete, FinalComplete = FinalComplete, LoadingScreen = LoadingScreen, InstructionText = InstructionText, Timer_txt = Timer.AddComponent<Text>() };
		// The clips carry only a name, no audio data.
		Manager.SFX_Elements = new SFX_Objects { CoundDownSFX = CountDown, Background_SFX = music, FXAudioSource = FX,
			LevelCompleteSFX = new AudioClip { name = "LevelComplete" }, LevelFailedSFX = new AudioClip { name = "LevelFailed" } };
		// Level 1 is time-based with 120 seconds and one objective, spawning at (0, -5). Level 2
		// spawns at (5, 0) and leaves LevelTime at its default of 0.
		Manager.Levels = new[]
		{
			new Level_Data { isTimeBased = true, SpawnPoint = Make("Spawn1", null, true, 0, -5).transform, LevelObject = Level1, Objective = 1, LevelTime = 120, Instruction = "Defeat the gunman." },
			new Level_Data { SpawnPoint = Make("Spawn2", null, true, 5, 0).transform, LevelObject = level2, Objective = 1, Instruction = "Find the sword." }
		};

		GameObject sounds = Make("Sounds");
		AllRef refs = Make<AllRef>("AllRef");
		refs.levelManager = Manager;
		// Each nested assignment sets its refs field and yields the same object, so playerControls
		// holds exactly the joystick, punch and jump objects.
		refs.playerControls = new[] { refs.joystickObj = Make("Joystick", ui), refs.punchBtn = Make("PunchBtn", ui), refs.jumpBtn = Make("JumpBtn", ui) };
		refs.joystickObj.AddComponent<Image>();
		refs.punchBtn.AddComponent<Button>();
		refs.buttonsInner = new[] { Make("InnerButton1", ui, false), Make("InnerButton2", ui, false) };
		refs.playerFootHitBox = feet;
		refs.playerSwordObj = Make("Sword", Player, false);
		refs.playerBackSwordObj = Make("BackSword", Player);
		refs.drawSwordBtn = Make("DrawSwordBtn", ui);
		refs.drawSwordBackBtn = Make("DrawSwordBackBtn", ui, false);
		refs.kickEffect = Make("KickEffect", null, false);
		refs.stoneEffect = Make("StoneEffect", null, false);
		refs.stoneEffectPos = Make("StoneEffectPos", Player, true, 0, 1);
		(refs.swordComboBtn1 = Make("SwordComboBtn1", ui)).AddComponent<Image>();
		(refs.swordComboBtn2 = Make("SwordComboBtn2", ui, false)).AddComponent<Image>();
		refs.swordComboSprite1 = new Sprite { name = "SwordCombo1" };
		refs.swordComboSprite2 = new Sprite { name = "SwordCombo2" };
		refs.fightingHandSprite = new Sprite { name = "FightingHand" };
		refs.stompGroundSprite = new Sprite { name = "StompGround" };
		// All four sources sit on the single Sounds object.
		refs.player_Dead_1 = sounds.AddComponent<AudioSource>();
		refs.player_Hit_3_KICK = sounds.AddComponent<AudioSource>();
		refs.enemy_Getting_Damage_1 = sounds.AddComponent<AudioSource>();
		refs.enemy_Dead_1 = sounds.AddComponent<AudioSource>();

		// The patrolling gunman of level 1.
		Gunman = Make("Gunman", Level1, true, 0, 30);
		Gunman.tag = "Enemy";
		Gunman.AddComponent<NavMeshAgent>();
		Gunman.AddComponent<Rigidbody>().isKinematic = true;
		Gunman.AddComponent<Animator>();
		Gunman.AddComponent<AudioSource>();
		Gunman.AddComponent<SphereCollider>().isTrigger = true;
		Gunman.AddComponent<bl_MiniMapItem>();
		GunScript gun = Gunman.AddComponent<GunScript>();
		gun.MuzzleFlash = Make<ParticleSystem>("Muzzle", Gunman);
		// One unit up and half a unit forward of the gunman, in local space.
		gun.MuzzleFlash.transform.localPosition = new Vector3(0, 1, 0.5f);
		gun.Impact2 = Engine.Prefab(new GameObject("Impact"));
		Patrol = Gunman.AddComponent<Patrol>();
		Patrol.gunscript = gun;
		Patrol.enemytype = Patrol.EnemyType.Range;
		// The two points lie 10 units either side of the gunman's start at (0, 30).
		Patrol.points = new[] { Make("PatrolPoint1", Level1, true, 10, 30).transform, Make("PatrolPoint2", Level1, true, -10, 30).transform };
		// From spawn 1 at (0, -5) the gunman is 35 units away, beyond both the chase distance of
		// 20 and the lose distance of 30, so the player starts out of reach.
		Patrol.StartChaseDistance = 20;
		Patrol.LoseDistance = 30;
		Patrol.AttackRange = 10;
		Gunman.AddComponent<PatrolEnemyController>().BloodParticle = Engine.Prefab(new GameObject("Blood"));

		// The quest giver and the player's quests.
		KillQuest = new QuestData { QuestName = "Bandit Hunt", QuestDescription = "Defeat the bandit.", Exp = 100, Currency = 50, NeededToAchive = 1,
			RequiredLevel = 1, questType = QuestType._Quest.Kills, RewardItem = new vItem { name = "Gold Sword", id = 7, amount = 1, icon = new Sprite() } };
		GameObject quests = Make("QuestSystem");
		quests.AddComponent<RPGPackforMeleeCombatEnvoirment>();
		quests.AddComponent<PlayersQuests>();
		quests.AddComponent<PlayerLevel>();
		Giver = Make("QuestGiver", null, true, 5, 5);
		QuestGiver giver = Giver.AddComponent<QuestGiver>();
		giver.Database = new QuestDatabase();
		// The giver's database holds only KillQuest, the same QuestData object that QuestButton
		// and the bandit's QuestKill use.
		giver.Database.Quests.Add(KillQuest);
		QuestIcons icons = Make<QuestIcons>("Icon", Giver);
		icons.Npc = giver;
		// Icon and icons.Icon are one Text, which Program reads as the giver's icon.
		Icon = icons.Icon = icons.gameObject.AddComponent<Text>();
		InfoPage = Make<QuestInfoPage>("QuestInfoPage", ui);
		InfoPage.Owner = QuestInfoPage.QuestInfoPageOwener.Npc;
		InfoPage.QuestName = Make<Text>("QuestName", InfoPage.gameObject);
		InfoPage.QuestDescription = Make<Text>("QuestDescription", InfoPage.gameObject);
		InfoPage.RewardExp = Make<Text>("RewardExp", InfoPage.gameObject);
		InfoPage.RewardCurrency = Make<Text>("RewardCurrency", InfoPage.gameObject);
		InfoPage.Progression = Make<Text>("Progression", InfoPage.gameObject);
		InfoPage.RewardItem = Make<Image>("RewardItem", InfoPage.gameObject);
		InfoPage.Lock = new Sprite { name = "Lock" };
		// Accept is the same component that InfoPage.accpetComplete refers to.
		InfoPage.accpetComplete = Accept = Make<AcceptComplete>("AcceptComplete", InfoPage.gameObject);
		Accept.Label = Make<Text>("Label", Accept.gameObject);
		InfoPage.dropQuest = Make<DropQuest>("DropQuest", InfoPage.gameObject);
		QuestButton = Make<SelectQuest>("QuestButton", ui);
		// Clicking sets InfoPage.quest to KillQuest and raises SelectQuest.OnRefreshInfo.
		QuestButton.quest = KillQuest;
		QuestButton.InfoPage = InfoPage;

		// An Invector enemy whose death counts for the kill quest.
		Bandit = Make("Bandit", null, true, 20, 0);
		Bandit.tag = "Enemy";
		Bandit.AddComponent<vCharacter>();
		Bandit.AddComponent<AudioSource>();
		Bandit.AddComponent<bl_MiniMapItem>();
		QuestKill kill = Bandit.AddComponent<QuestKill>();
		kill.KillQuests.Add(KillQuest);
		vOnDeadTrigger dead = Bandit.AddComponent<vOnDeadTrigger>();
		dead.OnDead = new UnityEvent();
		// kill.OnDeath is wired to OnDead, so firing that event advances KillQuest.
		dead.OnDead.AddListener(kill.OnDeath);

		// The store, with the remove-ads product.
		Make<PurchaseController>("Store").PurchaseId = new[] { "remove_ads", "coin_pack" };
		// Billing lists only remove_ads, while PurchaseId also names coin_pack. Index 0 of
		// PurchaseId matches the one listed product.
		NPSettings.Billing.Products = new[] { new BillingProduct { ProductIdentifier = "remove_ads" } };
	}
}
