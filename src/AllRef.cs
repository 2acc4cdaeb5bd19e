/*
 * Copies the scene references set on the instance to static fields in Awake, so other code can
 * reach them without a reference to this component. Each static mirrors the field of the same name
 * with a different first letter's case.
 */
using UnityEngine;

/// <summary>
/// The scene's shared references. A scene saves no static field, so the inspector fields are copied
/// to the statics in Awake.
/// </summary>
public class AllRef : MonoBehaviour
{
	/// <summary>
	/// Differs from the instance field levelManager only in case.
	/// </summary>
	public static LevelManager levelmanager;
	public static GameObject[] PlayerControls, ButtonsInner, PlayerFootHitBox;
	public static GameObject PlayerSwordObj, PlayerBackSwordObj, DrawSwordBtn, DrawSwordBackBtn, JumpBtn, JoystickObj, KickEffect, PunchBtn, StoneEffect, StoneEffectPos, SwordComboBtn1, SwordComboBtn2;
	public static Sprite SwordComboSprite1, SwordComboSprite2, FightingHandSprite, StompGroundSprite;
	public static AudioSource Player_Dead_1, Player_Hit_3_KICK, Enemy_Getting_Damage_1, Enemy_Dead_1;

	public LevelManager levelManager;
	public GameObject[] playerControls, buttonsInner, playerFootHitBox;
	public GameObject playerSwordObj, playerBackSwordObj, drawSwordBtn, drawSwordBackBtn, jumpBtn, joystickObj, kickEffect, punchBtn, stoneEffect, stoneEffectPos, swordComboBtn1, swordComboBtn2;
	public Sprite swordComboSprite1, swordComboSprite2, fightingHandSprite, stompGroundSprite;
	public AudioSource player_Dead_1, player_Hit_3_KICK, enemy_Getting_Damage_1, enemy_Dead_1;

	/// <summary>
	/// Every AllRef's Awake overwrites all the statics, so the last one awakened wins. Before any
	/// Awake runs, they are null or still hold values from an earlier scene, since statics outlive
	/// scene loads.
	/// </summary>
	void Awake()
	{
		levelmanager = levelManager;
		PlayerControls = playerControls;
		ButtonsInner = buttonsInner;
		PlayerFootHitBox = playerFootHitBox;
		PlayerSwordObj = playerSwordObj;
		PlayerBackSwordObj = playerBackSwordObj;
		DrawSwordBtn = drawSwordBtn;
		DrawSwordBackBtn = drawSwordBackBtn;
		JumpBtn = jumpBtn;
		JoystickObj = joystickObj;
		KickEffect = kickEffect;
		PunchBtn = punchBtn;
		StoneEffect = stoneEffect;
		StoneEffectPos = stoneEffectPos;
		SwordComboBtn1 = swordComboBtn1;
		SwordComboBtn2 = swordComboBtn2;
		SwordComboSprite1 = swordComboSprite1;
		SwordComboSprite2 = swordComboSprite2;
		FightingHandSprite = fightingHandSprite;
		StompGroundSprite = stompGroundSprite;
		Player_Dead_1 = player_Dead_1;
		Player_Hit_3_KICK = player_Hit_3_KICK;
		Enemy_Getting_Damage_1 = enemy_Getting_Damage_1;
		Enemy_Dead_1 = enemy_Dead_1;
	}
}
