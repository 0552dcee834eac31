using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// GlobalParam and the scene are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty host, GlobalParam's start values and the example's scene.
/// </summary>
public class GameTest {
	protected const float frame = 1f / 30;
	protected Scene s;
	// GlobalParam's start values, tables copied, taken before any test runs.
	static readonly FieldInfo[] fields = typeof(GlobalParam).GetFields();
	static readonly object[] start = Array.ConvertAll(fields, f => Copy(f.GetValue(null)));

	static object Copy(object value){
		return value is Array a ? a.Clone() : value;
	}

	public GameTest(){
		Host.Reset();
		for(int i = 0; i < fields.Length; i++) fields[i].SetValue(null, Copy(start[i]));
		s = Scene.Build();
	}

	protected static void Run(float seconds){
		for(int i = 0; i < Math.Round(seconds / frame); i++) Host.Step(frame);
	}

	protected static bool RunUntil(Func<bool> done, float seconds){
		for(int i = 0; i < seconds / frame && !done(); i++) Host.Step(frame);
		return done();
	}

	protected static GlobalParam.STEP Step { get { return GlobalParam.nowStep; } }

	/// <summary>From the title through stand-by into GAME, the tutorial already seen.</summary>
	protected void ToGame(){
		PlayerPrefs.SetString("trutreal", "END");
		Run(frame);
		s.state.GameStart();
		Assert.True(RunUntil(() => Step == GlobalParam.STEP.GAME, 3));
	}

	/// <summary>Enemies made from now on stay where they are put.</summary>
	protected void Freeze(){
		foreach(GameObject e in s.enemyPrefabs) e.GetComponent<EnemyController>().enabled = false;
	}

	protected static void NoSpawns(){
		GlobalParam.difficultyPalam[0, 1] = -1;
	}

	protected GameObject Spawn(int type, float x, float y, float z){
		GameObject e = (GameObject)UnityEngine.Object.Instantiate(s.enemyPrefabs[type], new Vector3(x, y, z), Quaternion.identity);
		e.SendMessage("SetEnemyType", type);
		return e;
	}

	protected static int Played(GameObject obj, string clip){
		return obj.GetComponent<AudioSource>().played.FindAll(c => c.name == clip).Count;
	}
}
