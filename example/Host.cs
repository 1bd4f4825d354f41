// The host: the part of Unity's player and of the scene files. It builds the scenes Menu and Level1
// as a scene file would hold them, runs frames, feeds the keys and clicks typed on standard input, one
// command a line, and prints what the screen shows after each.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using static System.FormattableString;
using Object = UnityEngine.Object;

/// <summary>
/// Drives the game from standard input. Main opens the Menu scene through Start, then for each
/// input line runs the command with Run and prints Screen, and it stops when input ends or
/// Application.hasQuit becomes true. Start registers both scene builders in Application.levels
/// before LoadLevel, because LoadLevel only queues a registered name and the RunFrame that follows
/// builds it. Run turns each command into frames: a key is held for the given number of frames and
/// then released, and a click sends OnClick and runs one frame. Screen reads the active scene back
/// through FindObjectsOfType and formats it with the invariant culture.
/// </summary>
public static class Host
{
	public static void Main()
	{
		Start("Menu");
		Console.Write(Screen());
		string line;
		// hasQuit is tested before reading, so a command that quits ends the loop without waiting
		// for another line.
		while (!Application.hasQuit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Run(line);
			Console.Write(Screen());
		}
	}

	// Registers the scenes and opens p_level.
	public static void Start(string p_level)
	{
		Application.levels["Menu"] = BuildMenu;
		Application.levels["Level1"] = BuildLevel1;
		Application.LoadLevel(p_level);
		// This frame builds the queued level, so the first Screen already shows it.
		Application.RunFrame();
	}

	// "KEY [frames]" holds a key, "wait N" runs frames, "click NAME [N]" clicks the Nth object so named.
	public static void Run(string p_command)
	{
		string[] words = p_command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// The count is the last word when it parses as a number, and 1 otherwise: "RightArrow 10"
		// gives 10, while "click Play" and a bare "wait" give 1.
		int number = words.Length > 1 && int.TryParse(words[^1], out int n) ? n : 1;
		if (words.Length == 0)
			return;
		if (words[0] == "wait")
			Frames(number);
		else if (words[0] == "click" && words.Length > 1)
		{
			// Names must match exactly, and N counts from 1 in the order that FindObjectsOfType
			// returns.
			Transform[] named = Object.FindObjectsOfType<Transform>().Where(t => t.name == words[1]).ToArray();
			if (named.Length < number)
				Console.WriteLine("nothing named " + words[1] + " to click");
			else
				named[number - 1].gameObject.SendMessage("OnClick");
			// One frame is run so that whatever the click queued, such as a level load, has
			// happened before the screen is printed.
			Frames(1);
		}
		else if (Enum.TryParse(words[0], out KeyCode key))
		{
			// GetKeyDown is true only in the first of these frames, and the key is held for all of
			// them, then released so the next command starts with it up.
			Input.Press(key);
			Frames(number);
			Input.Release(key);
		}
		else
			Console.WriteLine("commands: KEY [frames] (" + string.Join(", ", Enum.GetNames<KeyCode>()) + "), wait N, click NAME [N]");
	}

	static void Frames(int p_count)
	{
		for (int i = 0; i < p_count; ++i)
			Application.RunFrame();
	}

	public static string Screen()
	{
		StringBuilder screen = new StringBuilder("level " + Application.loadedLevelName + "\n");
		foreach (Player player in Object.FindObjectsOfType<Player>())
		{
			Animator animator = player.GetComponent<Animator>();
			// A negative x scale is read as facing left.
			screen.Append(Invariant($"player {player.transform.position} energy {player.Hp}/{player.MaxHp} animation {animator.state}")
				+ (animator.GetBool("walk") ? " walk" : "") + (player.transform.localScale.x < 0f ? " facing left\n" : " facing right\n"));
		}
		foreach (Camera camera in Object.FindObjectsOfType<Camera>())
			screen.Append(Invariant($"camera {camera.transform.position}\n"));
		foreach (UISlider bar in Object.FindObjectsOfType<UISlider>())
			screen.Append(Invariant($"mana bar {bar.value:0.00}\n"));
		if (Object.FindObjectsOfType<TableView>().Length > 0)
			screen.Append("hub:" + string.Concat(Object.FindObjectsOfType<TableViewComponent>().Select(c => Invariant(
				$" [{c.GetComponent<UISprite>().spriteName} x{c.NbrElem} at {c.Position}{(c.State == TableViewState.selected ? " selected" : "")}]"))) + "\n");
		foreach (GrowingObject plant in Object.FindObjectsOfType<GrowingObject>())
		{
			Bounds bounds = plant.GetComponent<SpriteRenderer>().bounds;
			// Bottom is the centre minus half the drawn height: the vine at y 1.5 and 3 high gives
			// bottom 0.00, level with the ground.
			screen.Append(Invariant($"plant {plant.name} age {plant.m_age}/{plant.m_maxAge} height {bounds.size.y:0.00} bottom {plant.transform.position.y - bounds.size.y / 2f:0.00}\n"));
		}
		if (Texts().Length > 0)
			screen.Append("texts: " + string.Join(" | ", Texts()) + "\n");
		ButtonScript[] buttons = Object.FindObjectsOfType<ButtonScript>();
		if (buttons.Length > 0)
			screen.Append("buttons: " + string.Join(" ", buttons.Select(b => b.name)) + "\n");
		return screen.ToString();
	}

	// The labels shown, but for the counts of the hub's slots.
	public static string[] Texts()
	{
		// A label on a hub slot is left out because it only holds that slot's count.
		return Object.FindObjectsOfType<UILabel>().Where(l => !l.GetComponent<TableViewComponent>()).Select(l => l.text).ToArray();
	}

	/// <summary>
	/// This runs inside the level build, so every Awake waits until the loader's level name and the
	/// button callbacks below are set.
	/// </summary>
	static void BuildMenu()
	{
		GameObject menu = new GameObject("Menu");
		LevelLoader loader = menu.AddComponent<LevelLoader>();
		loader.m_levelName = "Level1";
		foreach (string name in new[] { "Play", "Quit" })
			new GameObject(name).AddComponent<ButtonScript>().transform.parent = menu.transform;
		ButtonScript.GetComponent("Play", loader).Callback = loader.Load;
		ButtonScript.GetComponent("Quit", loader).Callback = loader.Quit;
	}

	// From the left: water, the player, a vine, a lollipop, a tree, the exit; all on the ground.
	static void BuildLevel1()
	{
		// The ground spans x from -10 to 20, and its top is at y 0. Each box below is centred half
		// its height above that, so it rests on the ground.
		Box("Ground", 5f, -0.5f, 30f, 1f, false);
		GameObject player = Box("Player", 0f, 0.5f, 0.5f, 1f, false);
		// The energy is set after AddComponent, which still comes before Player's Awake because
		// the build holds Awake back.
		player.AddComponent<Player>().m_hp = 50;
		player.AddComponent<MovementController>();
		player.AddComponent<PlayerController>();
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<Animator>();
		player.AddComponent<AudioSource>();
		GameObject camera = new GameObject("Camera");
		camera.transform.position = new Vector3(0f, 0.5f, -10f);
		camera.AddComponent<Camera>();
		SmoothCamera2D smooth = camera.AddComponent<SmoothCamera2D>();
		smooth.target = player.transform;
		smooth.m_zone = new Rect(0f, 0f, 20f, 10f);
		new GameObject("InitGame").AddComponent<InitGame>();
		GameObject hub = new GameObject("Hub");
		hub.AddComponent<UIWidget>().SetDimensions(400, 100);
		hub.AddComponent<TableView>();
		new GameObject("ItemHub").AddComponent<ItemHub>();
		GameObject bar = new GameObject("ManaBar");
		bar.AddComponent<UISlider>();
		bar.AddComponent<ManaBar>();
		Box("Water", -4f, 0.5f, 2f, 1f, true).AddComponent<Water>();
		Liane liane = Box("Liane", 2f, 1.5f, 0.5f, 3f, true).AddComponent<Liane>();
		liane.m_maxAge = 1f;
		liane.m_phases.Add(liane.GetComponent<SpriteRenderer>());
		Box("Lollipop", 3.5f, 0.25f, 0.5f, 0.5f, true).AddComponent<DropableObject>();
		(Object.Instantiate(Resources.Load("Prefabs/Tree")) as GameObject).transform.position = new Vector3(5.5f, 0.5f);
		Box("Exit", 8f, 0.5f, 1f, 1f, true).AddComponent<Exit>().m_levelName = "Menu";
	}

	// An object with a blank sprite and a collider of its size, centred on (p_x, p_y).
	static GameObject Box(string p_name, float p_x, float p_y, float p_width, float p_height, bool p_trigger)
	{
		GameObject box = new GameObject(p_name);
		box.transform.position = new Vector3(p_x, p_y);
		BoxCollider2D collider = box.AddComponent<BoxCollider2D>();
		collider.size = new Vector2(p_width, p_height);
		collider.isTrigger = p_trigger;
		Rect rect = new Rect(0f, 0f, p_width * 100f, p_height * 100f);
		// At 100 pixels to a unit, the texture matches the collider: 0.5 by 1 gives 50 by 100
		// pixels, with the pivot at the centre.
		box.AddComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D((int)rect.width, (int)rect.height), rect, new Vector2(0.5f, 0.5f));
		return box;
	}
}
