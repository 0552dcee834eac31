/*
 * Drives the game's step machine through simulated time and checks what each step shows, plays and
 * stores. Each test sets global values or calls handlers, advances the clock with Run or RunUntil,
 * then asserts on Step, object activity, audio, labels, ad flags, PlayerPrefs and GUI draws.
 */
using UnityEngine;
using Xunit;
using STEP = GlobalParam.STEP;

public class StepTests : GameTest {

	[Fact]
	public void RoundGoesFromTitleToEnd(){
		// With the "trutreal" key already present, GameStart goes straight to GAMESTANDBY; the
		// tutorial test has no key, reaches TURTREAL, and stores the key only after finishing.
		PlayerPrefs.SetString("trutreal", "END");
		Run(frame);
		Assert.Equal(STEP.TITLE, Step);
		s.state.GameStart();
		Run(frame);
		Assert.Equal(STEP.GAMESTANDBY, Step);
		Assert.False(s.title.activeSelf);
		Assert.True(s.gameUI.activeSelf && s.energyBar.activeSelf && s.startText.activeSelf);
		Assert.Equal(60, GlobalParam.gameTime);
		AudioSource bgm = s.mainCamera.GetComponent<AudioSource>();
		Assert.True(bgm.isPlaying);
		Assert.Equal("BGM", bgm.clip.name);
		// Standby ends after more than 1.8 seconds but within 2.1 seconds of starting.
		Run(1.8f);
		Assert.Equal(STEP.GAMESTANDBY, Step);
		Run(0.3f);
		Assert.Equal(STEP.GAME, Step);
		Assert.True(s.gunTarget.activeSelf && s.weapons[0].activeSelf);
		Run(1);
		// One second of play lowers gameTime from 60 to about 59; the range allows for frame-step
		// error.
		Assert.InRange(GlobalParam.gameTime, 58.8f, 59.2f);
		GlobalParam.Score = 300;
		// Up to 60 simulated seconds are allowed for the clock to run out; the score set here is
		// what finalScore must equal at the end.
		Assert.True(RunUntil(() => Step == STEP.GAMECLEAR, 60));
		Run(frame);
		Assert.True(s.feadPreat.activeSelf);
		Assert.Equal(s.state.clearFeadColor, s.feadPreat.GetComponent<UISprite>().color);
		Assert.Equal("You survived!", s.startText.GetComponent<UILabel>().text);
		// By 0.6 seconds after the clear, the time-up sound has played once and the BGM has
		// stopped.
		Run(0.6f);
		Assert.Equal(1, Played(s.soundObj, "timeUp"));
		Assert.False(bgm.isPlaying);
		// GAMEEND arrives between 2.3 and 2.6 seconds after the clear.
		Run(1.7f);
		Assert.Equal(STEP.GAMECLEAR, Step);
		Run(0.3f);
		Assert.Equal(STEP.GAMEEND, Step);
		Assert.False(s.energyBar.activeSelf || s.weapons[0].activeSelf);
		Assert.Equal(300, GlobalParam.finalScore);
	}

	[Fact]
	public void GameOverRequestEndsTheRound(){
		ToGame();
		// Writing nextStep directly requests GAMEOVER, and one frame later the fade is already
		// active.
		GlobalParam.nextStep = STEP.GAMEOVER;
		Run(frame);
		Assert.True(s.feadPreat.activeSelf);
		Run(0.6f);
		Assert.Equal(1, Played(s.soundObj, "gameOver"));
		Assert.False(s.mainCamera.GetComponent<AudioSource>().isPlaying);
		Run(2);
		Assert.Equal(STEP.GAMEEND, Step);
	}

	[Fact]
	public void RetrySkipsTheTitleOnce(){
		// The retry flag skips the title for one frame's transition and is cleared, so it applies
		// to a single round.
		GlobalParam.reTryFlg = true;
		Run(frame);
		Assert.Equal(STEP.GAMESTANDBY, Step);
		Assert.False(GlobalParam.reTryFlg);
	}

	[Fact]
	public void StartButtonsAreIgnoredWhilePopupShows(){
		Run(frame);
		// While popShow is set, both start calls are ignored, so the step stays TITLE and gamemode
		// stays 0.
		GlobalParam.popShow = true;
		s.state.GameStart();
		s.state.GameStartRush();
		Run(frame);
		Assert.Equal(STEP.TITLE, Step);
		Assert.Equal(0, GlobalParam.gamemode);
	}

	[Fact]
	public void RushStartsInHellMode(){
		PlayerPrefs.SetString("trutreal", "END");
		Run(frame);
		s.state.GameStartRush();
		Run(frame);
		Assert.Equal(STEP.GAMESTANDBY, Step);
		Assert.Equal(1, GlobalParam.gamemode);
		Assert.False(s.objGloop1.activeSelf);
		Assert.True(s.objGloop2.activeSelf && s.fadeTexture.activeSelf);
		Assert.Equal("Welcome to Hell!", s.startText.GetComponent<UILabel>().text);
		Assert.Equal(s.hellModeColor, s.mainCamera.GetComponent<Camera>().backgroundColor);
		Assert.Equal(s.hellModeColor, RenderSettings.fogColor);
	}

	[Fact]
	public void TutorialPagesLeadIntoTheGame(){
		Application.systemLanguage = SystemLanguage.Japanese;
		Run(frame);
		s.state.GameStart();
		Run(frame);
		Assert.Equal(STEP.TURTREAL, Step);
		Run(frame);
		// Paging: 1, Next to 2, Back to 1, then Next twice to 3, where Next hides and the start
		// button appears.
		TurtorealController t = s.turtoreal;
		UITexture page = t.texture.GetComponent<UITexture>();
		Assert.Equal("tutorial_jp_1", page.mainTexture.name);
		Assert.False(t.backButton.activeSelf);
		t.NextPage();
		Run(frame);
		Assert.Equal("tutorial_jp_2", page.mainTexture.name);
		Assert.True(t.texture.GetComponent<Animation>().IsPlaying("NextAnimation"));
		Assert.True(t.backButton.activeSelf && t.nextButton.activeSelf);
		Assert.False(t.GameStartButton.activeSelf);
		// Asserted without a frame, so BackPage swaps the texture and starts its animation inside
		// the call.
		t.BackPage();
		Assert.Equal("tutorial_jp_1", page.mainTexture.name);
		Assert.True(t.texture.GetComponent<Animation>().IsPlaying("BackAnimation"));
		t.NextPage();
		t.NextPage();
		Run(frame);
		Assert.False(t.nextButton.activeSelf);
		Assert.True(t.GameStartButton.activeSelf);
		t.GameStart();
		Run(frame);
		Assert.Equal(STEP.GAMESTANDBY, Step);
		Assert.False(s.tutorial.activeSelf);
		Assert.True(PlayerPrefs.HasKey("trutreal"));
	}

	[Fact]
	public void AdsHideInMenusAndShowAtTheEnd(){
		nend banner = s.nendObj.GetComponent<nend>();
		adMob adMob = s.adMobObj.GetComponent<adMob>();
		// Both banners start as shown so the test can prove that entering the game hides them.
		banner.bannerShown = adMob.bannerShown = true;
		ToGame();
		Assert.False(banner.bannerShown || adMob.bannerShown);
		GlobalParam.nextStep = STEP.GAMEOVER;
		Run(3);
		Assert.Equal(STEP.GAMEEND, Step);
		Assert.True(banner.bannerShown && adMob.bannerShown);
		// Reaching GAMEEND once raises ADCount to 1 and shows no interstitial.
		Assert.Equal(1, PlayerPrefs.GetInt("ADCount"));
		Assert.Equal(0, adMob.interstitials);
	}

	[Fact]
	public void InterstitialShowsOnTheSixthRoundThenEveryFifth(){
		adMob adMob = s.adMobObj.GetComponent<adMob>();
		GameObject ads = GameObject.Find("ADController");
		int[] shownAfter = new int[11];
		for(int round = 0; round < 11; round++){
			ads.SendMessage("InterStatiol");
			shownAfter[round] = adMob.interstitials;
		}
		// Calls 1 to 5 show nothing, the 6th shows the first interstitial, and the 11th shows the
		// second.
		Assert.Equal(new[]{ 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 2 }, shownAfter);
	}

	[Fact]
	public void StartAndClearTexts(){
		s.startText.SetActive(true);
		s.startText.SendMessage("ShowStartText");
		Animation animation = s.startText.GetComponent<Animation>();
		Assert.True(animation.IsPlaying("startAnimation"));
		// After 1.3 seconds the second animation is playing; 0.5 seconds later the text object is
		// inactive.
		Run(1.3f);
		Assert.True(animation.IsPlaying("StartAnimation2"));
		Run(0.5f);
		Assert.False(s.startText.activeSelf);

		s.startText.SetActive(true);
		s.startText.SendMessage("SetNum", 2);
		UILabel label = s.startText.GetComponent<UILabel>();
		Assert.Equal("Shotgun!", label.text);
		// SetNum with 2 sets the "Shotgun!" text and a cyan top gradient.
		Assert.Equal(new Color(0, 1, 1), label.gradientTop);
		s.startText.SendMessage("ShowClearText");
		// Unlike the start text, the clear text is still active after 3 seconds.
		Run(3);
		Assert.Equal("You survived!", label.text);
		Assert.True(s.startText.activeSelf);
	}

	[Fact]
	public void FadeDrawsBlackWithChangingAlpha(){
		s.fadeObj.SendMessage("FadeEnd");
		Run(frame);
		float first = GUI.Draws[0].color.a;
		Run(frame);
		Assert.Equal("black", GUI.Draws[0].texture.name);
		Assert.Equal(new Rect(0, 0, Screen.width, Screen.height), GUI.Draws[0].rect);
		// After FadeEnd, the full-screen black texture's alpha starts below 1 and falls each
		// frame.
		Assert.True(GUI.Draws[0].color.a < first && first < 1);
		s.fadeObj.SendMessage("FadeStart");
		Run(frame);
		first = GUI.Draws[0].color.a;
		Run(frame);
		// After FadeStart, the alpha starts above 0 and rises each frame.
		Assert.True(GUI.Draws[0].color.a > first && first > 0);
	}

	[Fact]
	public void TitleLabelsFollowTheSystemLanguage(){
		Application.systemLanguage = SystemLanguage.Japanese;
		Run(frame);
		Assert.Equal("サバイバル", GameObject.Find("SurvivalLabel").GetComponent<UILabel>().text);
		Assert.Equal("ラッシュ", GameObject.Find("RushLabel").GetComponent<UILabel>().text);
		// After Host.Reset and a rebuilt scene, the label reads English, so the Japanese setting
		// does not carry over.
		Host.Reset();
		Scene.Build();
		Run(frame);
		Assert.Equal("SURVIVAL", GameObject.Find("SurvivalLabel").GetComponent<UILabel>().text);
	}
}
