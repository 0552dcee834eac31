using UnityEngine;

/// <summary>
/// The game's scene, built in code as the engine would load it: every script of src/ on its
/// object with its fields wired, and blank placeholder art (named clips, textures and meshes).
/// </summary>
public class Scene {

	// Effect indexes into SoundController.audioSoce.
	public static readonly string[] sounds = { "hit", "gameOver", "timeUp", "fever", "attack", "srander", "wich" };

	public GameObject mainCamera, player, soundObj, soundButton, title, tutorial, startText, feadPreat;
	public GameObject energyBar, gameUI, gunTarget, danger, fadeTexture, fadeObj, generator;
	public GameObject objGloop1, objGloop2, crate, barrel, wall, weaponMaster, nendObj, adMobObj, gameFeatObj;
	public GameObject uiRoot, viewport, topLeft, bottomRight, stage;
	public GameObject[] enemyPrefabs = new GameObject[8];
	public GameObject[] weapons = new GameObject[4];
	public StateController state;
	public TurtorealController turtoreal;
	public SoundController sound;
	public LeaderBoardController leaderBoard;
	public SocialController social;
	public Color startBackColor = new Color(0.2f, 0.3f, 0.4f), startFogColor = new Color(0.5f, 0.5f, 0.5f);
	public Color hellModeColor = new Color(0.6f, 0f, 0f);

	static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true){
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.SetActive(active);
		if(parent != null){
			go.transform.parent = parent.transform;
		}
		return go;
	}

	static GameObject Prefab(string name, string tag, GameObject parent = null){
		GameObject go = parent == null ? Host.Prefab(name) : Make(name, parent);
		go.tag = tag;
		return go;
	}

	static GameObject At(GameObject go, float x, float y, float z){
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static Animation Clips(GameObject go, float length, string loops, params string[] names){
		Animation animation = go.AddComponent<Animation>();
		foreach(string clip in names){
			animation.AddClip(clip, length, loops.Contains(clip));
		}
		return animation;
	}

	static Mesh Triangle(){
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[]{ new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 0, 1) };
		mesh.triangles = new int[]{ 0, 1, 2 };
		return mesh;
	}

	public static Scene Build(){
		Scene s = new Scene();
		RenderSettings.fogColor = s.startFogColor;

		// The camera and the player.
		s.mainCamera = At(Make("Main Camera", null, "MainCamera"), 0, 1, -3);
		s.mainCamera.AddComponent<Camera>().backgroundColor = s.startBackColor;
		s.mainCamera.AddComponent<AudioSource>();
		s.mainCamera.AddComponent<AudioListener>();
		s.mainCamera.AddComponent<TargetCamera>();
		s.player = At(Make("Player", null, "Player"), 0, 1, -3);

		// The UI: title, tutorial, texts, sprites.
		s.uiRoot = Make("UI Root");
		s.uiRoot.AddComponent<UIRoot>();
		s.uiRoot.AddComponent<UIRoot_Custom>();
		s.soundButton = Make("SoundButton", s.uiRoot);
		s.soundButton.AddComponent<UISprite>();
		s.title = Make("Title", s.uiRoot);
		TitleText titleText = s.title.AddComponent<TitleText>();
		titleText.suvaivalText = Make("SurvivalLabel", s.title);
		titleText.suvaivalText.AddComponent<UILabel>().text = "SURVIVAL";
		titleText.rushText = Make("RushLabel", s.title);
		titleText.rushText.AddComponent<UILabel>().text = "RUSH";
		titleText.suvaival = "サバイバル";
		titleText.rush = "ラッシュ";
		s.tutorial = Make("Tutorial", s.uiRoot, "Untagged", false);
		s.turtoreal = s.tutorial.AddComponent<TurtorealController>();
		s.turtoreal.nextButton = Make("NextButton", s.tutorial);
		s.turtoreal.backButton = Make("BackButton", s.tutorial);
		s.turtoreal.GameStartButton = Make("StartButton", s.tutorial);
		s.turtoreal.texture = Make("Page", s.tutorial);
		s.turtoreal.texture.AddComponent<UITexture>();
		Clips(s.turtoreal.texture, 0.5f, "", "NextAnimation", "BackAnimation");
		s.turtoreal.turtorealTexture = new Texture[]{ new Texture("tutorial_jp_1"), new Texture("tutorial_jp_2"), new Texture("tutorial_jp_3") };
		s.turtoreal.turtorealTextureEn = new Texture[]{ new Texture("tutorial_en_1"), new Texture("tutorial_en_2"), new Texture("tutorial_en_3") };
		s.gameUI = Make("GameUI", s.uiRoot, "Untagged", false);
		s.energyBar = Make("EnergyBar", s.uiRoot, "Untagged", false);
		s.startText = Make("StartText", s.uiRoot, "Untagged", false);
		StartAnimation startAnimation = s.startText.AddComponent<StartAnimation>();
		startAnimation.weaponText = new string[]{ "Machine gun!", "Shotgun!", "Grenade!" };
		startAnimation.weapomTopColor = new Color[]{ Color.white, new Color(1, 1, 0), new Color(0, 1, 1), new Color(1, 0, 0) };
		startAnimation.weapomButtomColor = new Color[]{ new Color(1, 0.5f, 0), new Color(1, 0.5f, 0), new Color(0, 0, 1), new Color(0.3f, 0, 0) };
		s.startText.AddComponent<UILabel>().text = "Start!";
		Clips(s.startText, 1.2f, "", "startAnimation", "StartAnimation2");
		s.feadPreat = Make("FadeSprite", s.uiRoot, "Untagged", false);
		s.feadPreat.AddComponent<UISprite>().color = new Color(0, 0, 0, 0.8f);
		s.gunTarget = Make("GunTarget", s.uiRoot, "Untagged", false);
		s.danger = Make("DangerBanner", s.uiRoot, "Untagged", false);
		s.fadeTexture = Make("FadeTexture", s.uiRoot, "Untagged", false);
		s.fadeTexture.AddComponent<UITexture>().mainTexture = new Texture("hell_fade");
		Make("DancingButton", s.uiRoot).AddComponent<DancingButton>();

		// Sound: effects on this object, the BGM on the camera.
		s.soundObj = Make("SoundController", null, "SoundController");
		s.soundObj.AddComponent<AudioSource>();
		s.sound = s.soundObj.AddComponent<SoundController>();
		s.sound.audioSoce = System.Array.ConvertAll(sounds, name => new AudioClip(name));
		s.sound.mainCamera = s.mainCamera;
		s.sound.soundButton = s.soundButton;
		BGMController bgm = s.mainCamera.AddComponent<BGMController>();
		bgm.BGM = new AudioClip("BGM");
		bgm.BGM2 = new AudioClip("BGM2");
		bgm.soundController = s.soundObj;
		bgm.fadeSpeed = 2;
		bgm.dengerModeObj = s.danger;
		bgm.feverAoudio = 3;
		BackObjContrller back = s.mainCamera.AddComponent<BackObjContrller>();
		back.glowColors = new Color[]{ new Color(1, 0, 1), new Color(0, 1, 1), new Color(1, 1, 0), new Color(0, 1, 0) };
		back.camera = s.mainCamera;
		back.hellModeColor = s.hellModeColor;

		// Weapons: 0 the default gun, 3 a turret that aims by itself.
		s.weaponMaster = At(Make("WeaponMaster"), 0, 1, -3);
		s.weaponMaster.AddComponent<WeaponMaster>().weapon = s.weapons;
		GameObject bullet = Prefab("Bullet", "Bullet");
		GameObject bigBullet = Prefab("BigBullet", "Bullet");
		string[] weaponNames = { "MachineGun", "Shotgun", "Grenade", "Turret" };
		for(int i = 0; i < 4; i++){
			s.weapons[i] = At(Make(weaponNames[i], s.weaponMaster, "Untagged", false), 0, 1, -3);
			s.weapons[i].AddComponent<WeaponController>().WeaponLists = new GameObject[]{ bullet, bigBullet };
		}
		s.weapons[0].AddComponent<GunHanddle>();
		s.weapons[3].AddComponent<AILook>();

		// The step machine.
		s.state = Make("StateController").AddComponent<StateController>();
		s.state.feadPreat = s.feadPreat;
		s.state.EnergyBar = s.energyBar;
		s.state.GameUI = s.gameUI;
		s.state.TitleObj = s.title;
		s.state.defoltWeapon = s.weapons[0];
		s.state.soundController = s.soundObj;
		s.state.trutorealObj = s.tutorial;
		s.state.startObj = s.startText;
		s.state.gunTarget = s.gunTarget;
		s.state.gameOverAudio = 1;
		s.state.timeUpAudio = 2;
		s.state.clearFeadColor = new Color(1, 1, 1, 0.5f);
		s.state.fadeTexture = s.fadeTexture;

		s.fadeObj = Make("Fade");
		Fade fade = s.fadeObj.AddComponent<Fade>();
		fade.fadeSpeed = 2;
		fade.blackTexture = new Texture2D("black");

		// Enemies: one prefab per type, spawned in the field or at the two entry points.
		for(int i = 0; i < 8; i++){
			GameObject e = s.enemyPrefabs[i] = Prefab("Enemy" + i, "Enemy");
			EnemyController enemy = e.AddComponent<EnemyController>();
			e.AddComponent<EnemyDamage>();
			Clips(e, 1.5f, "idle_normal idle_lookAround crouch funnyWalk funnierWalk shamble run simpleWalk crouchMove crawl",
				"idle_normal", "idle_lookAround", "idle_scratchHead", "crouch", "crouch_eat1", "crouch_eat2", "funnyWalk",
				"funnierWalk", "shamble", "run", "simpleWalk", "crouchMove", "crawl", "jump", "danceThriller", "hit1", "hit2",
				"burrowUp", "fallToFace", "fallToBack", "standUpFromBack", "standUpFromFace", "attack1", "attack2", "happy", "yes");
			e.AddComponent<BoxCollider>();
			e.AddComponent<Rigidbody>();
			enemy.bodyCollider = Prefab("body", "Untagged", e);
			enemy.bodyCollider.AddComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
			enemy.headCollider = Prefab("head", "Untagged", e);
			enemy.headCollider.AddComponent<BoxCollider>().center = new Vector3(0, 1.5f, 0);
			enemy.attackAoudioNum = 4;
			enemy.sranderAoudioNum = 5;
			enemy.wichAoudioNum = 6;
		}
		foreach(GameObject e in s.enemyPrefabs){
			e.GetComponent<EnemyController>().enemy = s.enemyPrefabs[6];
		}
		s.generator = Make("EnemyGenerate");
		EnemyGenerate generate = s.generator.AddComponent<EnemyGenerate>();
		generate.enemy = s.enemyPrefabs;
		generate.popVec1 = new Vector3(-8, 0, 8);
		generate.popVec2 = new Vector3(8, 0, 8);
		At(Make("SPPos1", null, "SPPos1"), -4, 0, 5);
		At(Make("SPPos2", null, "SPPos2"), 4, 0, 5);

		// Destructible objects: a crate and a barrel in each mode's group.
		s.objGloop1 = Make("ObjGloop1");
		s.objGloop2 = Make("ObjGloop2", null, "Untagged", false);
		GameObject itemBox = Prefab("ItemBox", "Untagged");
		itemBox.AddComponent<Rigidbody>();
		GameObject effect = Prefab("Explosion", "Untagged");
		foreach(GameObject gloop in new GameObject[]{ s.objGloop1, s.objGloop2 }){
			GameObject crate = At(Make("Crate", gloop), 3, 0.5f, 1);
			crate.AddComponent<BoxCollider>();
			crate.AddComponent<Rigidbody>();
			ObjController box = crate.AddComponent<ObjController>();
			box.soundController = s.soundObj;
			box.itemBox = itemBox;
			box.addForce = new Vector3(0, 100, -50);
			GameObject barrel = At(Make("Barrel", gloop), 0, 0.5f, 3);
			barrel.AddComponent<BoxCollider>();
			barrel.AddComponent<Rigidbody>();
			ObjController bomb = barrel.AddComponent<ObjController>();
			bomb.soundController = s.soundObj;
			bomb.ObjNum = 1;
			bomb.Effect = effect;
			bomb.exproveDamage = 10;
			bomb.ExplosionRadius = 5;
			GameObject wall = At(Make("Wall", gloop, "wall"), -2, 1, 3);
			wall.AddComponent<BoxCollider>();
			wall.AddComponent<Rigidbody>();
			if(gloop == s.objGloop1){
				s.crate = crate;
				s.barrel = barrel;
				s.wall = wall;
			}
		}

		s.state.ObjGloop1 = s.objGloop1;
		s.state.ObjGloop2 = s.objGloop2;

		// Ads, leaderboard and sharing.
		ADController ad = Make("ADController").AddComponent<ADController>();
		ad.nend = s.nendObj = Make("nend");
		s.nendObj.AddComponent<nend>();
		ad.adMob = s.adMobObj = Make("adMob");
		s.adMobObj.AddComponent<adMob>();
		ad.gameFeat = s.gameFeatObj = Make("GameFeat");
		s.gameFeatObj.AddComponent<GameFeat>();
		s.leaderBoard = Make("LeaderBoard").AddComponent<LeaderBoardController>();
		s.leaderBoard.rederBordID1 = "survival_board";
		s.leaderBoard.rederBordID2 = "rush_board";
		s.social = Make("Social").AddComponent<SocialController>();

		// A viewport camera framed by two corners in front of the main camera.
		s.viewport = Make("ViewportCamera");
		s.viewport.AddComponent<Camera>().orthographic = true;
		UIViewport view = s.viewport.AddComponent<UIViewport>();
		s.topLeft = At(Make("TopLeft"), -1, 2, 2);
		s.bottomRight = At(Make("BottomRight"), 1, 0, 2);
		view.topLeft = s.topLeft.transform;
		view.bottomRight = s.bottomRight.transform;

		// The stage: two meshes combined into one at the origin.
		s.stage = Make("Stage");
		s.stage.AddComponent<CombineScript>().targetMaterial = new Material("stage");
		for(int i = 0; i < 2; i++){
			GameObject part = At(Make("StagePart" + i, s.stage), i * 10, 0, 5);
			part.AddComponent<MeshFilter>().mesh = Triangle();
			part.AddComponent<MeshRenderer>();
		}
		return s;
	}
}
