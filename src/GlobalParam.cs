using UnityEngine;

/// <summary>
/// Values shared by every script: the step machine, the round's counters and the tables of
/// enemies and difficulty. Only difficulty 0 is reached, so each table has one row.
/// </summary>
public class GlobalParam {

	public enum STEP { NONE, TITLE, TURTREAL, GAMESTANDBY, GAME, GAMEOVER, GAMECLEAR, GAMEEND }

	// A change is requested through nextStep; StateController applies it and records nowStep.
	public static STEP nowStep = STEP.NONE;
	public static STEP nextStep = STEP.NONE;

	public static bool dancingFlg = false;
	public static bool audioFlg = false;
	public static bool popShow = false;
	public static bool singInFlg = false;
	public static bool reTryFlg = false;

	public static int gamemode = 0;
	public static int difficulty = 0;
	// 0 Japanese, 1 any other language.
	public static int langage = 0;
	public static int danceingGuage = 0;
	public static int Score = 0;
	public static int finalScore = 0;
	public static int enemyCount = 0;
	public static int bossEnemyCount = 0;
	public static int destroyCount = 0;
	public static int headShotCount = 0;
	public static int conboCount = 0;
	public static int maxComboCount = 0;
	public static float gameTime = 60;

	// Upper bound of an enemy's random scale in mode 0, by difficulty.
	public static float[] maxSize = { 1.2f };

	// By enemy type: hit points, move type (0 normal, 1 fast, 2 sneak, 3 civilian, 4 nodding),
	// speed in units per frame, score.
	public static float[,] enemyParam = {
		{ 3, 0, 0.02f, 100 },
		{ 2, 1, 0.03f, 150 },
		{ 3, 2, 0.02f, 200 },
		{ 1, 3, 0.015f, 50 },
		{ 2, 4, 0.02f, 120 },
		{ 6, 0, 0.015f, 300 },
		{ 1, 1, 0.03f, 80 },
		{ 10, 0, 0.01f, 500 },
	};

	// By difficulty: the difficulty itself, the live-enemy limit, the seconds between spawns.
	public static float[,] difficultyPalam = {
		{ 0, 10, 1.5f },
	};

	// By difficulty, each type's share in percent. Type 6 only comes from a civilian's call and
	// type 7 only in mode 1.
	public static int[,] enemyGenetratePar = {
		{ 30, 20, 15, 15, 10, 10, 0, 0 },
	};
	public static int[,] enemyGenetratePar2 = {
		{ 25, 20, 15, 5, 5, 15, 0, 15 },
	};

	public static Vector3[] popPos = {
		new Vector3(-5, 0, 10),
		new Vector3(0, 0, 12),
		new Vector3(5, 0, 10),
		new Vector3(-8, 0, 8),
		new Vector3(8, 0, 8),
	};
}
