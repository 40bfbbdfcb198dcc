// The host's part, as Unity would play it: builds level "ElGranDIaHall" in code the way the scene wires it,
// runs the frames with the keys typed on standard input (FRAMES [KEY ...] [click X Y]) and prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;

public static class Game
{
	public static void Main()
	{
		Load();
		string line;
		// Stops at the end of input, or once a script has called Application.Quit during a run.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			// Example: "3 right click 310 240" gives at = 2, a click at (310, 240, 0) and the keys
			// ["right"]. Without a click, at is -1 and every word after the count is a key. at > 0
			// is required because index 0 holds the frame count, and any words after the click's
			// two numbers are dropped.
			int at = Array.IndexOf(words, "click");
			Vector3? click = null;
			if (at > 0)
				click = new Vector3(float.Parse(words[at + 1]), float.Parse(words[at + 2]), 0f);
			Engine.Run(int.Parse(words[0]), click, words.Skip(1).Take((at > 0 ? at : words.Length) - 1).ToArray());
			// After Quit, nothing more is printed and the loop ends.
			if (!Engine.quit)
				Console.WriteLine(Screen());
		}
	}

	public static void Load()
	{
		// Registering the builder lets Application.LoadLevel with this name rebuild the scene
		// through Engine.Load at the end of a frame.
		Engine.levels["ElGranDIaHall"] = Build;
		Engine.Load("ElGranDIaHall");
	}

	static void Build()
	{
		var floor = new GameObject("Floor");
		floor.transform.position = new Vector3(0f, -0.5f, 20f); // top at y = 0
		// The box spans x from -10 to 10 and z from -10 to 50, so the player can run off either
		// side or off the far end.
		floor.AddComponent<Collider>().size = new Vector3(20f, 1f, 60f);

		var cam = new GameObject("Main Camera");
		cam.AddComponent<Camera>();

		var player = new GameObject("Player");
		// At y = 0.5 the player's unit box rests on the floor's top.
		player.transform.position = new Vector3(0f, 0.5f, 0f);
		player.AddComponent<Rigidbody>().mass = 100f;
		player.AddComponent<Collider>();
		player.AddComponent<PlayerControl>();
		player.AddComponent<JumpPlayer>().mainCamSuper = cam;

		cam.AddComponent<PlayerCamera>().target = player;
		var display = cam.AddComponent<PlayerProgressionDisplay>();
		display.brideArray = Textures("bride0", "bride1", "bride2", "bride3");
		display.brideScreen = Overlay("Bride Meter", display.brideArray[0]);
		display.menuScreen = Overlay("Menu Screen", Textures("menu")[0]);
		display.scoreFont = new Font();
		var beats = cam.AddComponent<AnimatedHeartBeats>();
		beats.heartArray = Textures("heart0", "heart1");
		beats.heartScreen = Overlay("Heart Beat", beats.heartArray[0]);

		// Eight trigger hearts stand in a line at z = 5, 10, ..., 40. Each has its own Renderer
		// and uses the camera object as its game manager.
		for (int z = 5; z <= 40; z += 5)
		{
			var heart = new GameObject("Heart");
			heart.tag = "Pickup";
			heart.transform.position = new Vector3(0f, 0.5f, z);
			heart.AddComponent<Collider>().isTrigger = true;
			heart.AddComponent<Renderer>();
			var capture = heart.AddComponent<HeartCapture>();
			capture.gameManager = cam;
			capture.parentNode = heart;
			var textures = heart.AddComponent<AnimatedHeartTextures>();
			textures.textPresenter = heart;
			// The hearts and the Heart Beat overlay share one texture array.
			textures.heartArray = beats.heartArray;
			heart.AddComponent<BillBoardOrienter>().m_BillboardNode = heart;
		}
	}

	static Texture2D[] Textures(params string[] names) => names.Select(n => new Texture2D { name = n }).ToArray(); // blank placeholders

	static GUITexture Overlay(string name, Texture texture)
	{
		var overlay = new GameObject(name).AddComponent<GUITexture>();
		overlay.texture = texture;
		return overlay;
	}

	public static string Screen()
	{
		// Only enabled overlays are listed, by texture name, followed by whatever OnGUI drew in
		// the last frame.
		var overlays = Engine.objects.Select(o => o.GetComponent<GUITexture>()).Where(g => g != null && g.enabled).Select(g => g.texture.name);
		// Invariant formatting keeps a dot as the decimal separator whatever the machine's
		// culture.
		return FormattableString.Invariant($"{Time.time:F2} player {GameObject.Find("Player").transform.position} camera {Camera.main.transform.position} ")
			+ string.Join(" ", overlays.Concat(GUI.drawn));
	}
}
