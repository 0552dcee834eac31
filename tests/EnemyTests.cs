/*
 * Drives the example scene one 1/30 s step at a time through GameTest's helpers and checks enemy
 * spawning, placement, movement, damage and death, the crate and barrel, and fever. Each test
 * starts from a reset host, a fresh copy of GlobalParam's start values and a newly built scene.
 * Most tests call ToGame to reach the GAME step and NoSpawns so that only the enemies they place
 * with Spawn exist. Freeze disables EnemyController on the prefabs, so enemies made afterwards
 * keep the place and facing they were given.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest {

	static GameObject[] Enemies(){
		return GameObject.FindGameObjectsWithTag("Enemy");
	}

	static int Type(GameObject e){
		return e.GetComponent<EnemyController>().enemyNum;
	}

	[Fact]
	public void GeneratorSpawnsInGameUpToTheLimit(){
		// Run(3) is 90 steps on the title screen; no enemy may appear before ToGame moves the
		// scene into GAME.
		Freeze();
		Run(3);
		Assert.Empty(Enemies());
		ToGame();
		Run(10);
		// After 300 steps in GAME, six or seven enemies are expected, and GlobalParam.enemyCount
		// must match the number of tagged objects.
		Assert.InRange(Enemies().Length, 6, 7);
		Assert.Equal(Enemies().Length, GlobalParam.enemyCount);
		// Each enemy's score must equal column 3 of enemyParam in the row given by its type.
		Assert.All(Enemies(), e => Assert.Equal(GlobalParam.enemyParam[Type(e), 3], e.GetComponent<EnemyController>().enemyScore));
		Run(20);
		// Another 600 steps must stop at exactly 11, both in the count and in the scene.
		Assert.Equal(11, GlobalParam.enemyCount);
		Assert.Equal(11, Enemies().Length);
	}

	[Fact]
	public void SharesDecideTypesAndPlaces(){
		// Every difficulty row of both share tables must add up to 100 over its eight columns.
		for(int d = 0; d < GlobalParam.enemyGenetratePar.GetLength(0); d++){
			Assert.Equal(100, Enumerable.Range(0, 8).Sum(i => GlobalParam.enemyGenetratePar[d, i]));
			Assert.Equal(100, Enumerable.Range(0, 8).Sum(i => GlobalParam.enemyGenetratePar2[d, i]));
		}
		Freeze();
		// GameTest's constructor restores difficultyPalam from a cloned copy before each test, so
		// these edits do not reach other tests.
		GlobalParam.difficultyPalam[0, 1] = 10000;
		GlobalParam.difficultyPalam[0, 2] = 0;
		ToGame();
		Run(10);
		GameObject[] all = Enemies();
		Assert.DoesNotContain(all, e => Type(e) >= 6);
		// Type 0 must make up between 22% and 38% of what was spawned.
		Assert.InRange(all.Count(e => Type(e) == 0), all.Length * 0.22, all.Length * 0.38);
		GameObject marker = GameObject.FindWithTag("SPPos1");
		// An enemy placed at exactly x = -8 counts as an entry spawn; 10% to 20% of them are
		// expected to be one.
		GameObject[] entry = all.Where(e => e.transform.position.x == -8).ToArray();
		Assert.InRange(entry.Length, all.Length * 0.1, all.Length * 0.2);
		// A dot product above 0.99 between the facing and the unit direction to SPPos1 allows at
		// most about 8 degrees, since acos(0.99) ≈ 8.1°.
		Assert.All(entry, e => Assert.True(Vector3.Dot(e.transform.forward, (marker.transform.position - e.transform.position).normalized) > 0.99f));
		Assert.All(all.Where(e => e.transform.position.x > -5.1f && e.transform.position.x < 5.1f),
			e => Assert.InRange(e.transform.position.z, 0, 14));
	}

	[Fact]
	public void RushSpawnsType7OnlyFarAway(){
		Freeze();
		GlobalParam.difficultyPalam[0, 1] = 10000;
		PlayerPrefs.SetString("trutreal", "END");
		// Follows the same steps as ToGame but starts through GameStartRush and does not wait for
		// the GAME step.
		Run(frame);
		s.state.GameStartRush();
		Run(12);
		GameObject[] all = Enemies();
		Assert.Contains(all, e => Type(e) == 7);
		Assert.DoesNotContain(all, e => Type(e) == 6);
		Assert.All(all, e => Assert.InRange(e.transform.position.x, -10, 10));
		// Type 7 may appear only at z 7 to 14, and no type 6 at all.
		Assert.All(all.Where(e => Type(e) == 7), e => Assert.InRange(e.transform.position.z, 7, 14));
	}

	[Fact]
	public void EnemyGrowsRollsStatesAndWalksToThePlayer(){
		ToGame();
		NoSpawns();
		GameObject e = Spawn(0, 0, 0, 10);
		EnemyController enemy = e.GetComponent<EnemyController>();
		// A state left empty, as a scene saves it, starts idle too.
		EnemyController blank = Spawn(0, 2, 0, 10).GetComponent<EnemyController>();
		// An empty state must become "idle_normal" after one step.
		blank.state = "";
		Run(frame);
		Assert.Equal("idle_normal", blank.state);
		Vector3 scale = e.transform.localScale;
		// Each axis of the scale must lie in 0.9..1.2, and x must differ from y, so the scale is
		// not uniform.
		Assert.True(new[]{ scale.x, scale.y, scale.z }.All(v => v >= 0.9f && v <= 1.2f) && scale.x != scale.y);
		string[] walks = { "funnyWalk", "funnierWalk", "shamble", "simpleWalk" };
		Assert.True(RunUntil(() => walks.Contains(enemy.state), 10));
		Run(frame);
		// One more step after the walk state is chosen. The Animation stub reports IsPlaying only
		// for the current clip, and only while it loops or is within its length.
		Assert.True(e.GetComponent<Animation>().IsPlaying(enemy.state));
		float before = e.transform.position.z;
		RunUntil(() => !walks.Contains(enemy.state), 10);
		// Over the walk, z must drop by more than 0.4.
		Assert.True(e.transform.position.z < before - 0.4f);
	}

	[Fact]
	public void EntrySpawnTurnsToThePlayerPastItsMarker(){
		ToGame();
		NoSpawns();
		GameObject e = Spawn(1, -8, 0, 8);
		// Binds this enemy to SPPos1, matching the entry spawns at x = -8.
		e.SendMessage("SetSPPos", 1);
		Vector3 entryForward = e.transform.forward;
		Vector3 marker = GameObject.FindWithTag("SPPos1").transform.position;
		// Stops once the marker is level with or behind the enemy, that is, once the dot of
		// (marker − position) with forward is ≤ 0.
		Assert.True(RunUntil(() => Vector3.Dot(marker - e.transform.position, e.transform.forward) <= 0, 40));
		Run(5);
		// Five seconds later the facing must have turned more than about 8° away from the entry
		// heading.
		Assert.True(Vector3.Dot(entryForward, e.transform.forward) < 0.99f);
	}

	[Fact]
	public void HappyCivilianCallsThreeMore(){
		ToGame();
		NoSpawns();
		GameObject e = Spawn(3, 0, 0, 10);
		Assert.True(RunUntil(() => e.GetComponent<EnemyController>().state == "happy", 60));
		// Exactly three type-6 enemies are expected once the type-3 enemy turns happy.
		Assert.Equal(3, Enemies().Count(x => Type(x) == 6));
	}

	[Fact]
	public void DeadEnemiesSinkAndLeaveTheCount(){
		ToGame();
		NoSpawns();
		GameObject counted = Spawn(0, 0, 0, 10), called = Spawn(6, 1, 0, 10);
		// Only one of the two enemies is entered in the count by hand. The final 0 therefore shows
		// that the deaths take exactly one off it.
		GlobalParam.enemyCount = 1;
		Run(frame);
		counted.GetComponent<EnemyController>().state = called.GetComponent<EnemyController>().state = "DEAD";
		Run(2);
		// After 60 steps the dead enemy has sunk below y = 0 but still exists. A destroyed object
		// tests false.
		Assert.True(counted.transform.position.y < 0 && counted);
		Run(4);
		Assert.False(counted || called);
		Assert.Equal(0, GlobalParam.enemyCount);
	}

	[Fact]
	public void DamageKillsOnceAtZeroHitPoints(){
		GameObject e = Spawn(5, 0, 0, 10);
		Run(frame);
		Assert.Equal(6, e.GetComponent<EnemyDamage>().enemyHp);
		// Hit points go 6 → 2 after the first blast and 2 → −2 after the second, which kills. The
		// third blast lands on a dead enemy, so a second kill reward would show in the score and
		// gauge checks.
		e.SendMessage("ExprobedDamage", 4);
		Assert.NotEqual("DEAD", e.GetComponent<EnemyController>().state);
		e.SendMessage("ExprobedDamage", 4);
		e.SendMessage("ExprobedDamage", 4);
		Assert.Equal("DEAD", e.GetComponent<EnemyController>().state);
		Assert.Equal(300, GlobalParam.Score);
		Assert.Equal(100, GlobalParam.danceingGuage);
	}

	[Fact]
	public void CrateDropsOneBoxAndBarrelExplodes(){
		ToGame();
		NoSpawns();
		Freeze();
		GameObject near = Spawn(0, 1, 0, 3), far = Spawn(0, 0, 0, 12);
		GameObject bullet = new GameObject("Bullet"){ tag = "Bullet" };
		// The same bullet hits the crate twice. One ItemBox must result, while the hit sound plays
		// twice.
		s.crate.SendMessage("OnCollisionEnter", new Collision(bullet));
		s.crate.SendMessage("OnCollisionEnter", new Collision(bullet));
		GameObject box = GameObject.Find("ItemBox");
		Assert.Equal(s.crate.transform.position.y + 2, box.transform.position.y);
		// The stub's AddForce adds straight to velocity, so the box's velocity equals the crate's
		// addForce exactly.
		Assert.Equal(s.crate.GetComponent<ObjController>().addForce, box.rigidbody.velocity);
		Assert.Equal(2, Played(s.soundObj, "hit"));
		UnityEngine.Object.Destroy(box);
		// The destroyed box is checked for only after a step has run.
		Run(frame);
		Assert.Null(GameObject.Find("ItemBox"));

		s.barrel.SendMessage("OnCollisionEnter", new Collision(bullet));
		Run(frame);
		Assert.False(s.barrel);
		// Of the two enemies, the one at (1, 0, 3) must die and the one at z = 12 must live. The
		// score rises by 100.
		Assert.Equal("DEAD", near.GetComponent<EnemyController>().state);
		Assert.NotEqual("DEAD", far.GetComponent<EnemyController>().state);
		Assert.Equal(100, GlobalParam.Score);
		Assert.NotEqual(Vector3.zero, s.crate.rigidbody.velocity);
		// The explosion must move the crate but not the wall.
		Assert.Equal(Vector3.zero, s.wall.rigidbody.velocity);
		Assert.NotNull(GameObject.Find("Explosion"));
		// 48 steps later the Explosion object must be gone.
		Run(1.6f);
		Assert.Null(GameObject.Find("Explosion"));
	}

	[Fact]
	public void BulletsOutsideGameOnlySound(){
		Run(frame);
		// Outside GAME, a bullet hit still plays the sound but drops no box.
		s.crate.SendMessage("OnCollisionEnter", new Collision(new GameObject("Bullet"){ tag = "Bullet" }));
		Assert.Null(GameObject.Find("ItemBox"));
		Assert.Equal(1, Played(s.soundObj, "hit"));
	}

	[Fact]
	public void FeverChangesMusicColoursAndPace(){
		ToGame();
		NoSpawns();
		GameObject e = Spawn(0, 0, 0, 10);
		Run(frame);
		AudioSource bgm = s.mainCamera.GetComponent<AudioSource>();
		Camera camera = s.mainCamera.GetComponent<Camera>();
		GlobalParam.danceingGuage = 1000;
		// Two steps after the gauge is set to 1000, fever is on, the danger sign shows and the
		// fever sound has played once.
		Run(2 * frame);
		Assert.True(GlobalParam.dancingFlg);
		Assert.True(s.danger.activeSelf);
		Assert.Equal(1, Played(s.soundObj, "fever"));
		Run(frame);
		// During fever the current animation state runs at speed 1.2.
		Assert.Equal(1.2f, e.GetComponent<Animation>()[e.GetComponent<EnemyController>().state].speed);
		Run(1.6f);
		Assert.False(s.danger.activeSelf);
		Assert.Equal("BGM2", bgm.clip.name);
		Assert.True(bgm.isPlaying);
		Assert.NotEqual(s.startBackColor, camera.backgroundColor);
		// After 51 steps, about 1.7 s, the gauge is expected to have fallen by 60 to 80 from 1000.
		Assert.InRange(GlobalParam.danceingGuage, 920, 940);
		GlobalParam.danceingGuage = 10;
		// A gauge of 10 must end fever within 15 steps and restore the starting colours.
		Run(0.5f);
		Assert.False(GlobalParam.dancingFlg);
		Assert.Equal(s.startBackColor, camera.backgroundColor);
		Assert.Equal(s.startFogColor, RenderSettings.fogColor);
		Run(1);
		Assert.Equal("BGM", bgm.clip.name);
		// One second later the normal BGM is back and the animation speed is 1 again.
		Assert.Equal(1f, e.GetComponent<Animation>()[e.GetComponent<EnemyController>().state].speed);
	}
}
