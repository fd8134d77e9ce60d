// The game's scenes as their scene files would stand: each builds the objects that the scripts' public fields
// ask for and wires them. Art is blank placeholders named after what they show.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	private static readonly string[] Faces = { "nai", "bau", "ga", "ca", "cua", "tom" };
	private static readonly string[] Chips = { "1k", "2k", "5k", "10k", "20k", "50k", "100k", "200k", "500k" };
	private static bool registered;

	public static void Register()
	{
		// Start may run more than once; the scene builders are added only the first time.
		if (registered)
			return;
		registered = true;
		SceneManager.Add("Menu", Menu);
		SceneManager.Add("Game1", Game1);
		SceneManager.Add("Game2", Game2);
		// This scene holds only a back key, set to scene 0.
		SceneManager.Add("XepHang", () => Add<BackPressed>("BackPressed").IdxSceneLoad = 0);
		SceneManager.Add("Basics", () =>
		{
			var basics = Add<Basics>("Basics");
			(basics.cubeA, basics.cubeB) = (Cube("CubeA"), Cube("CubeB"));
		});
		SceneManager.Add("Sequences", () => Add<Sequences>("Sequences").target = Cube("Cube"));
	}

	private static Transform Make(string name, Component parent = null, float y = 0)
	{
		var made = new GameObject(name).transform;
		made.SetParent(parent?.transform, false);
		made.position = new Vector3(0, y, 0);
		return made;
	}

	private static T Add<T>(string name, Component parent = null) where T : Component, new() => Make(name, parent).gameObject.AddComponent<T>();

	private static GameObject Hidden(Component component)
	{
		component.gameObject.SetActive(false);
		return component.gameObject;
	}

	/// <summary>
	/// Only Image and SpriteRenderer get the sprite; any component gets the active flag.
	/// </summary>
	private static T Picture<T>(T component, string sprite, bool active = true) where T : Component
	{
		if (component is Image image)
			image.sprite = new Sprite(sprite);
		if (component is SpriteRenderer renderer)
			renderer.sprite = new Sprite(sprite);
		component.gameObject.SetActive(active);
		return component;
	}

	private static Sprite[] Sprites(string[] names) => names.Select(n => new Sprite(n)).ToArray();

	private static Transform Cube(string name) => Picture(Add<SpriteRenderer>(name), "cube").transform;

	private static MusicHelper MusicAndBackKey(int backScene)
	{
		Add<BackPressed>("BackPressed").IdxSceneLoad = backScene;
		var music = Add<MusicHelper>("MusicHelper");
		music.AudioSource = music.gameObject.AddComponent<AudioSource>();
		music.AudioClips = new[] { new AudioClip("song0", 30), new AudioClip("song1", 40), new AudioClip("song2", 50) };
		return music;
	}

	private static void Menu()
	{
		var music = MusicAndBackKey(-1);
		var menu = Add<MenuManager>("MenuManager");
		menu.Music = Add<Toggle>("Music");
		menu.Music.onValueChanged.AddListener(music.OnChange);
		Add<Button>("Game1").onClick.AddListener(menu.GoGameScene1);
		Add<Button>("Game2").onClick.AddListener(menu.GoGameScene2);
		Add<Button>("XepHang").onClick.AddListener(menu.GoXepHang);
		Add<Button>("NorviZo").onClick.AddListener(menu.OpenNorviZo);
	}

	// What both game scenes hold: music, the back key, the dice and their result images.
	private static DiceController Dice()
	{
		MusicAndBackKey(0);
		var dice = Picture(Add<SpriteRenderer>("Dice"), "dia").gameObject.AddComponent<DiceController>();
		// The three slots are children of Dice, so an inactive Dice hides them; until they get a
		// sprite they print no line.
		dice.Slots = Enumerable.Range(1, 3).Select(i => Add<SpriteRenderer>("Dice" + i, dice)).ToArray();
		// Same face order as the results' Sprites, so a face index names the same picture in both.
		dice.sprites = Sprites(Faces);
		dice.Nap = Picture(Add<SpriteRenderer>("Nap"), "bowl").gameObject;
		(dice.StartPos, dice.EndPos, dice.HeightEnd) = (Make("StartPos", null, 5), Make("EndPos"), Make("HeightEnd", null, 3));
		dice.path = new[] { new Vector3(1, 2, 0), new Vector3(-1, 1, 0), new Vector3(0, 0.5f, 0) };
		dice.OffsetY = 0.5f;
		var results = Add<ItemHolderPanelResult>("Results");
		results.DiceController = dice;
		results.Sprites = Sprites(Faces);
		results.Images = Enumerable.Range(1, 3).Select(i => Add<Image>("Result" + i, results)).ToArray();
		return dice;
	}

	private static void Game1()
	{
		var game = Add<GameController>("GameController");
		game.DiceController = Dice();
		// Parallel to Chips: index 3 is "10k" and 10000. Both arrays must keep the same length and
		// order.
		game.Moneys = new[] { 1000, 2000, 5000, 10000, 20000, 50000, 100000, 200000, 500000 };
		game.MoneyPanel = Add<MoneyPanel>("MoneyPanel");
		game.MoneyPanel.Toogles = Chips.Select(c => Add<Toggle>(c, game.MoneyPanel)).ToArray();
		var prefabs = Make("Prefabs");
		// The templates keep activeSelf true under a hidden parent: they run no Start or Update
		// and are not printed, while copies made by Instantiate, which have no parent, are active.
		Hidden(prefabs);
		var panel = game.ItemHolderManager = Add<ItemHolderPanel>("ItemHolderPanel");
		panel.ItemHolders = new Transform[6];
		panel.Holders = new ItemHolderPanel.ItemHolder[6];
		for (int i = 0; i < 6; i++)
		{
			// A copy per pass: otherwise every lambda would see i after the loop, 6.
			int face = i;
			var button = Add<Button>(Faces[i], panel);
			button.onClick.AddListener(() => panel.Clicked(face));
			panel.ItemHolders[i] = Make("Chips", button);
			panel.Holders[i] = new ItemHolderPanel.ItemHolder { An = Picture(Add<Image>("An", button), "An", false), Thua = Picture(Add<Image>("Thua", button), "Thua", false) };
		}
		panel.MoneyPrefab = Add<Image>("Money", prefabs).gameObject.AddComponent<Money>();
		panel.MoneyPrefab.Image = panel.MoneyPrefab.gameObject.GetComponent<Image>();
		panel.MoneyPrefab.SpriteMoneys = Sprites(Chips);
		var effects = game.EffectManager = Add<EffectManager>("Effects");
		effects.EffectPrefab = Add<Effect>("Effect", prefabs);
		effects.EffectPrefab.Text = effects.EffectPrefab.gameObject.AddComponent<Text>();
		(effects.StartPosition, effects.EndPosition) = (Make("EffectStart", null, -1), Make("EffectEnd", null, 1));
		game.StopWatch = Add<StopWatch>("StopWatch");
		game.StopWatch.Number = Add<Text>("Number", game.StopWatch);
		// Hiding StopWatch hides its Number child too.
		game.StopWatchGameobj = Hidden(game.StopWatch);
		effects.trans = Make("Toast");
		game.Msg = Add<Text>("Msg", effects.trans);
		game.Toast1 = Hidden(effects.trans);
		game.GoldD = Add<Text>("GoldD");
		(game.Xoc, game.Mo) = (Add<Button>("Xoc"), Add<Button>("Mo"));
		Add<Button>("HuyCuoc").onClick.AddListener(game.OnHuyCuoc);
		Add<Button>("TrangChu").onClick.AddListener(game.OnTrangChu);
	}

	private static void Game2()
	{
		var buttons = Add<ButtonHandler>("ButtonHandler");
		buttons.DiceController = Dice();
		(buttons.Xoc, buttons.Mo) = (Add<Button>("Xoc"), Add<Button>("Mo"));
		var show = Add<Show79>("Show79");
		(show.DiceController, show.ButtonHandler) = (buttons.DiceController, buttons);
		show.ThanTai = Picture(Add<Image>("ThanTai"), "ThanTai").gameObject;
	}
}
