/*
 * Checks the scene's services against the stubs: the sound switch and BGM fade, Play Games sign-in
 * and leaderboards, sharing and store links, weapon firing and switching, the turret, screen
 * fitting and stage mesh combining. The stubs record what would be heard or shown, in
 * AudioSource.played, PlayGamesPlatform.boards, SocialConector.lastPost, Application.openedURL and
 * console output. The assertions read those records after the scene has been stepped with Run.
 */
using System;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest {

	[Fact]
	public void SoundSettingSwitchesAndPlays(){
		Run(frame);
		UISprite button = s.soundButton.GetComponent<UISprite>();
		AudioSource effects = s.soundObj.GetComponent<AudioSource>(), bgm = s.mainCamera.GetComponent<AudioSource>();
		// After one step, a host with no saved setting is expected to read as sound On with icon
		// 0044.
		Assert.Equal("On", PlayerPrefs.GetString("Sound"));
		Assert.Equal("Icon_BW_0044", button.spriteName);
		s.soundObj.SendMessage("SoundPlay", 0);
		Assert.Equal(1, Played(s.soundObj, "hit"));
		s.sound.SoundSwich();
		Assert.Equal("Off", PlayerPrefs.GetString("Sound"));
		Assert.True(effects.mute && bgm.mute);
		Assert.False(s.mainCamera.GetComponent<AudioListener>().enabled);
		Assert.Equal("Icon_BW_0045", button.spriteName);
		s.soundObj.SendMessage("SoundPlay", 0);
		// While sound is off, SoundPlay must not add to the played list, so the count stays at 1.
		Assert.Equal(1, Played(s.soundObj, "hit"));
		s.sound.SoundSwich();
		Assert.True(GlobalParam.audioFlg);
		Assert.False(effects.mute);

		s.soundObj.SendMessage("BGMPlay");
		Assert.True(bgm.isPlaying);
		s.soundObj.SendMessage("BGMStop");
		Assert.False(bgm.isPlaying);
		// The fever BGM script would hold the volume up every frame.
		s.mainCamera.GetComponent<BGMController>().enabled = false;
		s.soundObj.SendMessage("BGMController", false);
		Run(0.5f);
		// With volume starting at 1, it is about 0.5 after 15 steps and at or below 0 by 33 steps.
		// That is a fade of roughly 1 per second.
		Assert.InRange(bgm.volume, 0.45f, 0.55f);
		Run(0.6f);
		Assert.True(bgm.volume <= 0);
		s.soundObj.SendMessage("BGMController", true);
		// Passing true must start the BGM again.
		Assert.True(bgm.isPlaying);
	}

	[Fact]
	public void SavedSoundOffMutesAtStart(){
		// Set before the first step, so the scene reads Off as it starts.
		PlayerPrefs.SetString("Sound", "Off");
		Run(frame);
		Assert.False(GlobalParam.audioFlg);
		Assert.True(s.soundObj.GetComponent<AudioSource>().mute && s.mainCamera.GetComponent<AudioSource>().mute);
		Assert.False(s.mainCamera.GetComponent<AudioListener>().enabled);
		Assert.Equal("Icon_BW_0045", s.soundButton.GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void RankingSignsInThenPostsAndShows(){
		Run(frame);
		Assert.False(GlobalParam.singInFlg);
		s.leaderBoard.SendMessage("ScorePost");
		// Before sign-in, ScorePost must report nothing.
		Assert.Empty(PlayGamesPlatform.boards);
		s.leaderBoard.ShowRanking();
		// The stub accepts sign-in by default. ShowRanking must sign in and save the Sinin key.
		Assert.True(GlobalParam.singInFlg);
		Assert.True(PlayerPrefs.HasKey("Sinin"));
		GlobalParam.finalScore = 500;
		s.leaderBoard.SendMessage("ScorePost");
		GlobalParam.gamemode = 1;
		GlobalParam.finalScore = 700;
		// The first post runs with gamemode at its start value and the second with gamemode 1.
		// They go to separate boards.
		s.leaderBoard.SendMessage("ScorePost");
		Assert.Equal(new long[]{ 500 }, PlayGamesPlatform.boards["survival_board"]);
		Assert.Equal(new long[]{ 700 }, PlayGamesPlatform.boards["rush_board"]);
		StringWriter shown = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(shown);
		s.leaderBoard.ShowRankingMode();
		s.leaderBoard.ShowRanking();
		Console.SetOut(console);
		// The expected output shows ShowRankingMode printing only the board of gamemode 1.
		// ShowRanking then prints every board in the order PlayGamesPlatform.boards lists them,
		// survival first as it was reported first.
		Assert.Equal("leaderboard rush_board: 700\nleaderboard survival_board: 500\nleaderboard rush_board: 700\n", shown.ToString());

		s.leaderBoard.MoreGame();
		Assert.Equal("https://store.example/apps/developer?id=sample.developer", Application.openedURL);
		GlobalParam.langage = 0;
		s.leaderBoard.MoreGame();
		// With langage 0, MoreGame opens GameFeat's list instead of a URL.
		Assert.Equal(1, s.gameFeatObj.GetComponent<GameFeat>().lists);
		GlobalParam.popShow = true;
		s.leaderBoard.MoreGame();
		// When popShow is set, a further MoreGame must not raise lists above 1.
		Assert.Equal(1, s.gameFeatObj.GetComponent<GameFeat>().lists);
	}

	[Fact]
	public void SavedSignInSignsInAtStart(){
		PlayerPrefs.SetInt("Sinin", 1);
		Run(frame);
		// A saved Sinin value must sign in during the first step, without a ranking call.
		Assert.True(GlobalParam.singInFlg);
	}

	[Fact]
	public void FailedSignInShowsDialogInSystemLanguage(){
		PlayGamesPlatform.signInAccepted = false;
		Run(frame);
		s.leaderBoard.ShowRankingMode();
		Assert.False(GlobalParam.singInFlg);
		// A refused sign-in leaves the flag false and shows the dialog in the system language.
		// English is the default, and Japanese is shown after the language is switched.
		Assert.Equal("Google Play: Player was unable to sign in to Google Play", DialogManager.Instance.lastDialog);
		Application.systemLanguage = SystemLanguage.Japanese;
		s.leaderBoard.ShowRanking();
		Assert.Equal("Google Play: Google Playにサインインできませんでした", DialogManager.Instance.lastDialog);
	}

	[Fact]
	public void ScoreIsSharedWithTheLanguagePrefix(){
		Run(frame);
		GlobalParam.finalScore = 1200;
		s.social.PostTwitter();
		Assert.StartsWith("post to Twitter: ", SocialConector.lastPost);
		Assert.Contains("Score. 1200 #", SocialConector.lastPost);
		Assert.EndsWith(" https://game.example/", SocialConector.lastPost);
		// With langage 0 the post switches to the Japanese score wording.
		GlobalParam.langage = 0;
		s.social.PostLine();
		Assert.StartsWith("post to LINE: ", SocialConector.lastPost);
		Assert.Contains("スコア: 1200 ", SocialConector.lastPost);
		s.social.ReviewWebJump();
		Assert.Equal("https://store.example/apps/details?id=com.example.game", Application.openedURL);
	}

	[Fact]
	public void GunFiresSwitchesAndWeaponsChange(){
		ToGame();
		NoSpawns();
		WeaponController gun = s.weapons[0].GetComponent<WeaponController>();
		Host.Hold("Fire1", true);
		Run(5 * frame);
		// Holding Fire1 for five steps fires once per step. The stub's LaunchWeapon takes one
		// round and makes one bullet per call, so ammo drops by 5 and five Bullet-tagged objects
		// exist.
		Assert.Equal(gun.AmmoMax - 5, gun.Ammo);
		Assert.Equal(5, GameObject.FindGameObjectsWithTag("Bullet").Length);
		Host.Hold("Fire1", false);
		Host.Hold("Fire2", true);
		Run(frame);
		// One step of Fire2 switches the weapon from 0 to 1.
		Assert.Equal(1, gun.CurrentWeapon);

		s.weapons[2].GetComponent<WeaponController>().Ammo = 0;
		s.weaponMaster.SendMessage("ChangeWeapon", 2);
		Assert.True(s.weapons[0].activeSelf && s.weapons[2].activeSelf);
		Assert.False(s.weapons[1].activeSelf || s.weapons[3].activeSelf);
		// Changing to an empty weapon refills it to 30, AmmoMax's default. Weapon 0 stays active
		// beside it.
		Assert.Equal(30, s.weapons[2].GetComponent<WeaponController>().Ammo);
		s.weapons[3].GetComponent<WeaponController>().Ammo = 5;
		s.weaponMaster.SendMessage("ChangeWeapon", 3);
		Assert.False(s.weapons[0].activeSelf);
		// Weapon 3 has rounds left and keeps its 5 when chosen, while weapon 0 is turned off.
		Assert.Equal(5, s.weapons[3].GetComponent<WeaponController>().Ammo);
	}

	[Fact]
	public void TurretAimsAtTheNearestAndFires(){
		ToGame();
		NoSpawns();
		Freeze();
		Transform turret = s.weapons[3].transform;
		s.weaponMaster.SendMessage("ChangeWeapon", 3);
		Spawn(0, 0, 1, 10);
		Run(0.5f);
		// Within 15 steps the turret must have fired at the enemy ahead.
		Assert.True(s.weapons[3].GetComponent<WeaponController>().Ammo < 30);
		Spawn(0, -6, 1, -3);
		Run(2);
		// A forward.z above 0.9 is within about 26° of +z. The turret still faces the first enemy
		// 60 steps after the second appears.
		Assert.True(turret.forward.z > 0.9f);
		Run(2);
		// After another 60 steps it must face −x, toward the enemy at x = −6.
		Assert.True(turret.forward.x < -0.9f);
	}

	[Fact]
	public void ScreenFitting(){
		Host.Reset();
		Screen.width = 768;
		Screen.height = 1024;
		s = Scene.Build();
		Rect rect = s.mainCamera.GetComponent<Camera>().rect;
		Assert.InRange(rect.width, 0.75f, 0.752f);
		// A view of 640:1136 on a 768×1024 screen is 1024 × 640 / 1136 ≈ 577 px wide. That is a
		// rect width of ≈ 0.7512, centred at x = (1 − 0.7512) / 2 ≈ 0.1244.
		Assert.InRange(rect.x, 0.124f, 0.125f);
		Host.Reset();
		Screen.width = 1080;
		Screen.height = 1920;
		s = Scene.Build();
		Run(frame);
		// On 1080×1920 the same shape needs a height of 1080 × 1136 / 640 / 1920 ≈ 0.9984.
		Assert.InRange(s.mainCamera.GetComponent<Camera>().rect.height, 0.997f, 0.999f);
		Assert.Equal(568, s.uiRoot.GetComponent<UIRoot>().manualHeight);
		Camera view = s.viewport.GetComponent<Camera>();
		Assert.InRange(view.rect.x + view.rect.width / 2, 0.499f, 0.501f);
		// The viewport camera must be centred horizontally, with its orthographic size equal to
		// its rect height.
		Assert.InRange(view.rect.height, 0.34f, 0.35f);
		Assert.Equal(view.rect.height, view.orthographicSize);
	}

	[Fact]
	public void StageMeshesCombineInWorldSpace(){
		Run(frame);
		Mesh mesh = s.stage.GetComponent<MeshFilter>().mesh;
		Assert.Equal(new[]{ new Vector3(0, 0, 5), new Vector3(1, 0, 5), new Vector3(0, 0, 6),
			new Vector3(10, 0, 5), new Vector3(11, 0, 5), new Vector3(10, 0, 6) }, mesh.vertices);
		// The second part's triangle indices become 3, 4, 5 because CombineMeshes adds the three
		// vertices already taken to each index. Vertices come out in world space, shifted by each
		// part's matrix.
		Assert.Equal(new[]{ 0, 1, 2, 3, 4, 5 }, mesh.triangles);
		Assert.True(s.stage.activeSelf);
		// The separate part objects are gone after combining, and the stage keeps the material
		// named stage.
		Assert.Null(GameObject.Find("StagePart0"));
		Assert.Equal("stage", s.stage.renderer.material.name);
	}
}
