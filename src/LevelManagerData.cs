/*
 * Serializable data groups for LevelManager's fields: the dialogue objects, the sound objects and
 * each level's settings. LevelScene fills them in code.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// LevelManager's inspector groups.
/// </summary>
[System.Serializable]
public class Game_Dialogues
{
	public GameObject Timer, GameExit, Instruction_Panel, LevelFailed, LevelComplete, FinalComplete, LoadingScreen;
	public Text InstructionText, Timer_txt;
}

[System.Serializable]
public class SFX_Objects
{
	public GameObject CoundDownSFX, Background_SFX;
	public AudioSource FXAudioSource;
	public AudioClip LevelCompleteSFX, LevelFailedSFX;
}

[System.Serializable]
public class Level_Data
{
	public bool isTimeBased;
	public Transform SpawnPoint;
	public GameObject LevelObject;
	public int Objective;
	public float LevelTime;
	public string Instruction;
}
