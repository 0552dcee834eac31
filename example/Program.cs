using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: builds the scene and plays one round at 30 frames a second as a player would,
/// printing each step change and what the player sees, then the round's result.
/// </summary>
public static class Program {

	const float frame = 1f / 30;
	static Scene scene;
	static List<GlobalParam.STEP> steps = new List<GlobalParam.STEP>();
	static HashSet<GameObject> spawned = new HashSet<GameObject>();
	static HashSet<GameObject> killed = new HashSet<GameObject>();

	// Runs frames until the condition holds or the seconds run out.
	static void Play(float seconds, Func<bool> until = null){
		for(float t = 0; t < seconds && (until == null || !until()); t += frame){
			Host.Step(frame);
			if(steps.Count == 0 || steps[steps.Count - 1] != GlobalParam.nowStep){
				steps.Add(GlobalParam.nowStep);
				Console.WriteLine("[" + Time.time.ToString("0.00") + " s] step " + GlobalParam.nowStep);
			}
			foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")){
				spawned.Add(enemy);
				if(enemy.GetComponent<EnemyController>().state == "DEAD") killed.Add(enemy);
			}
		}
	}

	static int EnemiesNear(GameObject obj, float radius){
		return GameObject.FindGameObjectsWithTag("Enemy").Count(e => Vector3.Distance(e.transform.position, obj.transform.position) <= radius);
	}

	public static int Main(){
		Host.Reset();
		scene = Scene.Build();
		Play(0.5f);

		Console.WriteLine("press: Start (survival)");
		scene.state.GameStart();
		Play(0.5f);
		UITexture page = scene.turtoreal.texture.GetComponent<UITexture>();
		Console.WriteLine("tutorial page: " + page.mainTexture);
		while(scene.turtoreal.nextButton.activeSelf){
			scene.turtoreal.NextPage();
			Play(0.5f);
			Console.WriteLine("tutorial page: " + page.mainTexture);
		}
		Console.WriteLine("press: tutorial Start");
		scene.turtoreal.GameStart();
		Play(0.2f);
		Console.WriteLine("start text: " + scene.startText.GetComponent<UILabel>().text);
		Play(5, () => GlobalParam.nowStep == GlobalParam.STEP.GAME);

		Console.WriteLine("hold Fire1 for 1 s, then press Fire2");
		Host.Hold("Fire1", true);
		Play(1);
		Host.Hold("Fire1", false);
		Host.Hold("Fire2", true);
		Play(frame);
		Host.Hold("Fire2", false);
		WeaponController gun = scene.weapons[0].GetComponent<WeaponController>();
		Console.WriteLine("bullets fired: " + (gun.AmmoMax - gun.Ammo) + ", weapon now " + gun.CurrentWeapon);

		Play(40, () => EnemiesNear(scene.barrel, 5) >= 3);
		Console.WriteLine("shoot the barrel with " + EnemiesNear(scene.barrel, 5) + " enemies near it");
		GameObject bullet = GameObject.FindWithTag("Bullet");
		scene.barrel.SendMessage("OnCollisionEnter", new Collision(bullet));
		Play(frame);
		Console.WriteLine("Score " + GlobalParam.Score + ", fever gauge " + GlobalParam.danceingGuage);

		Play(70, () => GlobalParam.nowStep == GlobalParam.STEP.GAMEEND);
		Console.WriteLine("end text: " + scene.startText.GetComponent<UILabel>().text);
		Console.WriteLine("press: Ranking (twice)");
		scene.leaderBoard.ShowRanking();
		Play(frame);
		scene.leaderBoard.ShowRanking();
		scene.leaderBoard.SendMessage("ScorePost");
		Console.WriteLine("press: Twitter");
		scene.social.PostTwitter();
		Play(0.5f);

		Console.WriteLine("== result ==");
		Console.WriteLine("steps: " + string.Join(" > ", steps));
		Console.WriteLine("enemies spawned " + spawned.Count + ", killed " + killed.Count);
		Console.WriteLine("Score " + GlobalParam.Score + ", finalScore " + GlobalParam.finalScore);
		Console.WriteLine("ads: nend banner " + scene.nendObj.GetComponent<nend>().bannerShown
			+ ", adMob banner " + scene.adMobObj.GetComponent<adMob>().bannerShown
			+ ", interstitials " + scene.adMobObj.GetComponent<adMob>().interstitials);
		Console.WriteLine("leaderboard: " + string.Join("; ", GooglePlayGames.PlayGamesPlatform.boards.Select(b => b.Key + " " + string.Join(",", b.Value))));
		Console.WriteLine("share: " + SocialConector.lastPost);
		Console.WriteLine("errors: " + Host.Errors.Count);
		return 0;
	}
}
