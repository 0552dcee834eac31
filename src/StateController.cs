/*
 * Runs the game's step machine through GlobalParam. Code requests a step by writing nextStep, and
 * the next Update performs that step's one-time entry work, then copies nextStep into nowStep and
 * clears nextStep to NONE. While nothing is pending, Update does per-frame work for the current
 * step: counting down gameTime in GAME, and waiting feadTime seconds in GAMEOVER or GAMECLEAR
 * before requesting GAMEEND. Start sets language 0 for Japanese and picks GAMESTANDBY after a
 * retry, TITLE otherwise.
 */
using UnityEngine;

public class StateController : MonoBehaviour {

	
	public GameObject feadPreat;
	public GameObject EnergyBar;
	public GameObject GameUI;
	public GameObject TitleObj;
	public GameObject defoltWeapon;
	public GameObject soundController;
	public GameObject trutorealObj;
	public GameObject startObj;
	public GameObject gunTarget;
	public int gameOverAudio; 
	public int timeUpAudio; 
	public Color clearFeadColor;
	public GameObject ObjGloop1;
	public GameObject ObjGloop2;
	public GameObject fadeTexture;

	private float feadTime = 2.5f;
	private float feadAddTime 	= 0;
	// Use this for initialization
	void Start () {
		if(Application.systemLanguage.ToString() == "Japanese"){
			GlobalParam.langage = 0;
		}else{
			GlobalParam.langage = 1;
		}

		// The retry flag is consumed here, so only one restart skips the title.
		if(GlobalParam.reTryFlg){
			GlobalParam.nextStep = GlobalParam.STEP.GAMESTANDBY;
			GlobalParam.reTryFlg = false;
		}else{
			GlobalParam.nextStep = GlobalParam.STEP.TITLE;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		// NONE means no transition is pending, so only the current step's per-frame work runs.
		if(GlobalParam.nextStep == GlobalParam.STEP.NONE){
			switch(GlobalParam.nowStep){
			case GlobalParam.STEP.TITLE:
				break;
			case GlobalParam.STEP.GAMESTANDBY:
				break;
			case GlobalParam.STEP.GAME:
				GlobalParam.gameTime -= Time.deltaTime;

				// When time runs out, the round counts as cleared, not lost, and gameTime is
				// pinned at 0.
				if(GlobalParam.gameTime <= 0){
					GlobalParam.nextStep = GlobalParam.STEP.GAMECLEAR;
					GlobalParam.gameTime = 0;
				}

				break;
				
			case GlobalParam.STEP.GAMEOVER:
				feadAddTime += Time.deltaTime;
				// GAMEEND is requested once feadAddTime passes 2.5 s.
				if(feadAddTime > feadTime){
					GlobalParam.nextStep = GlobalParam.STEP.GAMEEND;
				}
				break;
			case GlobalParam.STEP.GAMECLEAR:
				feadAddTime += Time.deltaTime;
				// The fade sprite is recoloured every frame of the clear step.
				feadPreat.GetComponent<UISprite>().color = clearFeadColor;
				if(feadAddTime > feadTime){
					GlobalParam.nextStep = GlobalParam.STEP.GAMEEND;
				}
				break;
			}
		}else{

			//GlobalParam.nowStep 　遷移前の変数を保持
			//GlobalParam.nextStep　遷移先の処理

			switch(GlobalParam.nextStep){
			case GlobalParam.STEP.TITLE:

				
				GlobalParam.dancingFlg = false;
				TitleObj.SetActive(true);
				break;
				
			case GlobalParam.STEP.TURTREAL:
				TitleObj.SetActive(false);
				trutorealObj.SetActive(true);
				break;
				
			case GlobalParam.STEP.GAMESTANDBY:

				
				GameUI.SetActive(true);
				EnergyBar.SetActive(true);

				TitleObj.SetActive(false);

				startObj.SetActive(true);
				startObj.SendMessage("ShowStartText");

				if(GlobalParam.gamemode == 1){
					ObjGloop1.SetActive(false);
					ObjGloop2.SetActive(true);
					fadeTexture.SetActive(true);
				}
				
				// Per-round counters reset here, with a 60-second round.
				GlobalParam.Score 				= 0;
				GlobalParam.difficulty			= 0;
				GlobalParam.enemyCount 			= 0;
				GlobalParam.bossEnemyCount 		= 0;
				GlobalParam.destroyCount		= 0;
				GlobalParam.headShotCount 		= 0;
				GlobalParam.gameTime			= 60;
				GlobalParam.finalScore  		= 0;
				GlobalParam.dancingFlg          = false;
				GlobalParam.danceingGuage       = 0;
				GlobalParam.conboCount = 0;
				GlobalParam.maxComboCount = 0;
				
				soundController.SendMessage("BGMPlay");
				
				// GAME starts 2 s later through PlayOn, which also shows gunTarget.
				Invoke ("PlayOn",2.0f);
				break;
			case GlobalParam.STEP.GAME:
				defoltWeapon.SetActive(true);
				break;
			case GlobalParam.STEP.GAMEOVER:

				feadPreat.SetActive(true);
				
				// The game-over sound and the BGM stop come 0.5 s after the fade object is shown.
				Invoke("SoundPlay",0.5f);

				break;
			case GlobalParam.STEP.GAMECLEAR:


				feadPreat.SetActive(true);

				startObj.SetActive(true);
				startObj.SendMessage("ShowClearText");

				Invoke("SoundPlay2",0.5f);
				break;
				
			case GlobalParam.STEP.GAMEEND:
				// The score is frozen into finalScore, which the leaderboard and social posts
				// read.
				GlobalParam.finalScore = GlobalParam.Score;
				EnergyBar.SetActive(false);
				defoltWeapon.SetActive(false);
				break;
				
			}
			
			// The copy happens after the switch, so entry code still sees the previous nowStep,
			// and resetting to NONE makes each entry block run only once.
			GlobalParam.nowStep = GlobalParam.nextStep;
			GlobalParam.nextStep = GlobalParam.STEP.NONE;
		}
	}

	public void GameStart(){
		if(GlobalParam.popShow){

		}else{
			// GameStartRush overwrites this with 1 after calling GameStart.
			GlobalParam.gamemode = 0;
			// TurtorealController writes the trutreal key, so the tutorial is shown only until it
			// is finished once.
			if(PlayerPrefs.HasKey("trutreal")){
				GlobalParam.nextStep = GlobalParam.STEP.GAMESTANDBY;
			}else{
				GlobalParam.nextStep = GlobalParam.STEP.TURTREAL;
			}
		}
	}

	/// <summary>
	/// The title's rush button: starts like GameStart, in mode 1.
	/// </summary>
	public void GameStartRush(){
		if(!GlobalParam.popShow){
			// GameStart forces mode 0, so mode 1 must be set afterwards; the step changes only on
			// the next Update, which then sees mode 1.
			GameStart();
			GlobalParam.gamemode = 1;
		}
	}

	void SoundPlay(){
		soundController.SendMessage("SoundPlay",gameOverAudio);
		soundController.SendMessage("BGMStop");
	}
	void SoundPlay2(){
		soundController.SendMessage("SoundPlay",timeUpAudio);
		soundController.SendMessage("BGMStop");
	}

	void PlayOn(){
		GlobalParam.nextStep = GlobalParam.STEP.GAME;
		gunTarget.SetActive(true);
	}
}
