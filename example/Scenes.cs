// The scene files' part: the five scenes in build order, with their objects, fields and prefabs.
using System;
using System.Linq;
using System.Reflection;
using OBDEZA;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Scenes
{
	static readonly float[] EnemyHP = { 20, 30, 40, 200, 50, 60, 250, 80, 100, 400 };

	public static void Register()
	{
		Scene(0, "Main Menu", MainMenu);
		Scene(1, "Game", Game);
		Scene(2, "Shop", Shop);
		Scene(3, "Level Selector", () => { Loader(Obj("Selector")); MainCamera(); });
		Scene(4, "Game Finished", GameFinished);
	}

	static void Scene(int index, string name, Action build)
	{
		EngineHost.RegisterScene(name, () => { Console.WriteLine("scene: " + index + " " + name); build(); });
	}

	static void MainMenu()
	{
		Obj("StartLoader").AddComponent<StartLoader>();
		GameObject music = Obj("Music");
		var source = music.AddComponent<AudioSource>();
		source.clip = Clip("MenuMusic");
		source.Play();
		music.AddComponent<ChangeMusic>().level2Music = Clip("Level2Music");
		music.AddComponent<DontDestroy>();
		GameObject menu = Obj("Menu");
		GameObject loading = Loader(menu);
		var async = menu.AddComponent<ClickToLoadAsync>();
		async.loadingImage = loading;
		async.loadingBar = Add<Slider>("LoadingBar", loading);
		var volume = Add<Slider>("VolumeSlider");
		volume.gameObject.AddComponent<Settings>().VolumeSlider = volume;
		Add<Text>("Money").gameObject.AddComponent<LoadMoney>();
		Obj("FPS").AddComponent<ShowFPS>();
		GameObject cloud = Obj("Cloud", x: 100, y: 400);
		cloud.AddComponent<Rigidbody>();
		cloud.AddComponent<Mover>().speed = 10;
		MainCamera();
	}

	static void Game()
	{
		Obj("StartLoader").AddComponent<StartLoader>();
		GameObject bullet = Bullet();
		GameObject controller = Obj("GameController", tag: "GameController");
		var game = controller.AddComponent<GameController>();
		game.enemies = Enumerable.Range(0, 10).Select(Enemy).ToArray();
		game.spawmer = Obj("Spawner", controller, x: 750, y: 240).transform;
		game.spawmValues = new Vector3(0, 150, 0);
		game.startWait = 0.5f;
		game.RoundTimer = Bar("RoundTimer", 0, controller);
		GameObject end = game.EndCanvas = Obj("EndCanvas", controller, active: false);
		end.AddComponent<LoadLevels>();
		game.LevelText = Add<Text>("LevelText", end);
		game.EndTExt = Add<Text>("EndText", end);
		game.Star1 = Add<Image>("Star1", end);
		game.Star2 = Add<Image>("Star2", end);
		game.Star3 = Add<Image>("Star3", end);
		game.NextLevel = Obj("NextLevel", end);
		GameObject panel = game.StartingPanel = Obj("StartingPanel", controller, active: false);
		panel.AddComponent<StartLevel>().StartingPanel = panel;

		GameObject hud = Obj("HUDCanvas");
		var equip = hud.AddComponent<EquipLoader>();
		foreach (string kind in new[] { "Pistol", "Revolver", "Smg", "Shotgun", "Famas", "Ak", "Sniper", "Negev" })
			typeof(EquipLoader).GetField("Player" + kind).SetValue(equip, EngineHost.MakePrefab(Player("Player" + kind, bullet)));
		equip.Player = Player("PlayerPistol", bullet);
		Fill(equip, typeof(GameObject), typeof(Image), typeof(Text));

		game.healthSlider = Bar("HealthSlider", 100);
		game.barricadeSlider = Bar("BarricadeSlider", 100);
		Box(Obj("Barricade", tag: "Wall", x: 200, y: 240), 20, 480);
		Box(Obj("PlayerBody", tag: "Player", x: 100, y: 240), 60, 60);
		Add<Text>("MoneyText").gameObject.AddComponent<MoneyController>().moneyUpdate = Add<Text>("MoneyUpdate");
		Add<Text>("KillsText").gameObject.AddComponent<KillsController>();
		Add<Text>("Duration").gameObject.AddComponent<DurationTimer>();
		GameObject pause = Obj("PauseManager");
		GameObject pauseMenu = pause.AddComponent<PauseManager>().PauseMenu = Obj("PauseMenu", pause, active: false);
		pauseMenu.AddComponent<LoadOnCLickUnpause>().loadingImage = Add<Image>("Loading", pauseMenu, false).gameObject;
		Box(Obj("Background", x: 400, y: 240), 800, 480).transform.position = new Vector3(400, 240, 10);
		Box(Obj("ShootBoundary", x: 100, y: 240), 200, 200).transform.position = new Vector3(100, 240, -1);
		Box(Obj("Boundary", x: 400, y: 240), 1000, 700).AddComponent<DestroyByBoundary>();
		Obj("EventSystem").AddComponent<EventSystem>();
		MainCamera();
	}

	static GameObject Player(string name, GameObject bullet)
	{
		GameObject player = Obj(name, tag: "PlayerMain", x: 100, y: 240);
		player.AddComponent<Animator>();
		var controller = player.AddComponent<PlayerController>();
		controller.bulletSpeed = 200;
		controller.ShotSpawm = Obj("ShotSpawm", player, x: 100, y: 240).transform;
		controller.Player = player.transform;
		controller.bullet = bullet;
		Fill(controller, typeof(AudioClip));
		return player;
	}

	static GameObject Bullet()
	{
		GameObject bullet = Box(Obj("Bullet", tag: "Bullet"), 4, 4);
		bullet.AddComponent<Rigidbody>();
		var contact = bullet.AddComponent<DestroyByContact>();
		contact.blood_small = Blood("BloodSmall");
		contact.blood_big = Blood("BloodBig");
		return EngineHost.MakePrefab(bullet);
	}

	static GameObject Blood(string name)
	{
		GameObject blood = Obj(name);
		blood.AddComponent<DestroyAfterTime>();
		return EngineHost.MakePrefab(blood);
	}

	static GameObject Enemy(int kind)
	{
		GameObject zombie = Box(Obj("Zombie" + (kind + 1), tag: "Enemy", x: 750, y: 240), 40, 80);
		zombie.transform.rotation = Quaternion.AngleAxis(-90, new Vector3(0, 1, 0));
		var enemy = zombie.AddComponent<Enemy>();
		enemy.HP = EnemyHP[kind];
		enemy.fireRate = 1;
		enemy.moneyAmount = 10 + 5 * kind;
		enemy.damageDealt = 20 + 5 * kind;
		enemy.AnimDead = new AnimationClip { name = "Dead", length = 1 };
		zombie.AddComponent<Rigidbody>();
		zombie.AddComponent<Animator>();
		Obj("HealthBar", zombie, x: 750, y: 290).AddComponent<SpriteRenderer>().transform.localScale = new Vector3(1, 0.1f, 1);
		Box(Obj("Head", zombie, "Head", x: 750, y: 270), 20, 20);
		Box(Obj("Body", zombie, "Body", x: 750, y: 230), 40, 60);
		return EngineHost.MakePrefab(zombie);
	}

	static void Shop()
	{
		GameObject shop = Obj("Shop");
		var loader = shop.AddComponent<ShopLoader>();
		Fill(loader, typeof(GameObject), typeof(Slider), typeof(Text), typeof(Image));
		Func<string, GameObject> part = name => (GameObject)typeof(ShopLoader).GetField(name).GetValue(loader);
		for (int n = 2; n <= 8; n++)
			part("Weap" + n + "Equip").transform.parent = part("Weapon" + n + "Upgrade").transform;
		loader.Weap1Equip.SetActive(false);
		Loader(shop);
		MainCamera();
	}

	static void GameFinished()
	{
		GameObject finish = Obj("Finish");
		Loader(finish);
		finish.AddComponent<LoadAdditive>();
		var cutscene = Obj("Cutscene").AddComponent<CutsceneController>();
		var dialog = Obj("CutDialog").AddComponent<CC_GUI>();
		dialog.m_DialogGO = Obj("Dialog");
		var speed = Obj("CutSpeed").AddComponent<CC_PlaySpeed>();
		speed.m_PlaybackSpeed = 0.5f;
		var load = Obj("CutEnd").AddComponent<CC_LoadLevel>();
		load.m_ToLoadLevel = "Main Menu";
		dialog.CC = speed.CC = load.CC = cutscene;
		MainCamera();
	}

	static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", bool active = true, float x = 0, float y = 0)
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.parent = parent?.transform;
		g.transform.position = new Vector3(x, y, 0);
		g.SetActive(active);
		return g;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Obj(name, parent, active: active).AddComponent<T>();
	}

	static Slider Bar(string name, float value, GameObject parent = null)
	{
		var slider = Add<Slider>(name, parent);
		slider.maxValue = 100;
		slider.value = value;
		return slider;
	}

	static GameObject Box(GameObject g, float width, float height)
	{
		g.AddComponent<Collider>().size = new Vector3(width, height, 1);
		return g;
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	// A hidden loading image and the LoadOnClick that shows it.
	static GameObject Loader(GameObject g)
	{
		return g.AddComponent<LoadOnClick>().loadingImage = Add<Image>("Loading", g, false).gameObject;
	}

	static void MainCamera()
	{
		Obj("Main Camera", tag: "MainCamera").AddComponent<UnityEngine.Camera>().transform.position = new Vector3(0, 0, -10);
	}

	// A plain object, named after the field, for each field of these kinds that the scene leaves unset.
	static void Fill(Component script, params Type[] kinds)
	{
		foreach (FieldInfo field in script.GetType().GetFields().Where(f => kinds.Contains(f.FieldType) && f.GetValue(script) == null))
			if (field.FieldType == typeof(GameObject))
				field.SetValue(script, Obj(field.Name, script.gameObject));
			else if (field.FieldType == typeof(AudioClip))
				field.SetValue(script, Clip(field.Name));
			else
			{
				GameObject g = Obj(field.Name, script.gameObject);
				object c = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(field.FieldType).Invoke(g, null);
				if (c is Slider slider)
					slider.maxValue = 100;
				field.SetValue(script, c);
			}
	}
}
