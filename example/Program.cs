// The start: does the engine's part for the scripts in src/. It lays out the scenes, runs frames of
// 0.02 s and plays each typed line as the player's input or contacts (README.md lists them).
using System;
using UnityEngine;

public static class Game
{
	public static void Setup()
	{
		// Each scene is a factory that Engine.Load calls afresh, so every load, a retry included,
		// builds new objects.
		Engine.Scenes["Menu"] = () => new[] { new GameObject("Main Camera", typeof(StartScript)) };
		Engine.Scenes["Level"] = () =>
		{
			var player = new GameObject("Player", typeof(Rigidbody), typeof(Animation), typeof(PlayerScript));
			// The explosion is never added to Engine.Objects, so it stays a prefab that
			// Object.Instantiate copies as "Explosion(Clone)".
			player.GetComponent<PlayerScript>().Explosion = new GameObject("Explosion").transform;
			var spawner = new GameObject("Spawner", typeof(BlockSpawnScript));
			spawner.transform.position = new Vector3(10, 0, 0);
			var spawn = spawner.GetComponent<BlockSpawnScript>();
			spawn.B10x1 = Block("B10x1");
			spawn.B1x5 = Block("B1x5");
			// Only the blocks tagged "Death" here, B1x1 and SpikePlatform, pass that tag on to
			// their clones.
			spawn.B1x1 = Block("B1x1", "Death");
			spawn.SpikePlatform = Block("SpikePlatform", "Death");
			return new[] { new GameObject("Main Camera", typeof(CameraScript)), player, spawner };
		};
		Engine.Load("Menu");
	}

	static Transform Block(string name, string tag = "Untagged") =>
		new GameObject(name, typeof(Collider), typeof(BlockSlideScript)) { tag = tag }.transform;

	public static void Play(string line)
	{
		var player = GameObject.Find("Player");
		// This is the text after the first space, so "touch B1x1(Clone)" gives "B1x1(Clone)". With
		// no space, IndexOf is -1 and a line like "jump" is kept whole.
		var text = line[(line.IndexOf(' ') + 1)..];
		// Find sees only objects in the scene, so a touch must name a clone, not a prefab.
		var trigger = GameObject.Find(text)?.GetComponent<Collider>();
		if (line.StartsWith("click "))
			GUI.click = text;
		if (line == "jump")
			Input.down.Add("Jump");
		if (player != null && line == "land")
			Engine.Send(player, "OnCollisionStay", new Collision { contacts = new[] { new ContactPoint { normal = Vector3.up } } });
		if (player != null && line == "leave")
			Engine.Send(player, "OnCollisionExit");
		if (player != null && trigger != null && line.StartsWith("touch "))
			Engine.Send(player, "OnTriggerEnter", trigger);
		if (line == "fall")
			player?.transform.position = player.transform.position with { y = -10 };
		// A number runs that many seconds of frames: "16.5" is 16.5 / 0.02 = 825 frames. Any other
		// line runs one frame, so the input and messages set above take effect.
		var frames = double.TryParse(line, out var seconds) ? (int)Math.Round(seconds / 0.02) : 1;
		for (var i = 0; i < frames; i++)
			Engine.Step(0.02f);
	}

	static string Show(Vector3 v) => $"({v.x:0.##}, {v.y:0.##}, {v.z:0.##})";

	public static void Main()
	{
		Setup();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			Play(line);
			// Step clears and refills GUI.drawn, so this prints only the last frame's drawing.
			GUI.drawn.ForEach(Console.WriteLine);
			foreach (var o in Engine.Objects)
			{
				var shown = o.name + " " + Show(o.transform.position);
				if (o.GetComponent<PlayerScript>() is PlayerScript p)
					shown += $" force {Show(p.rigidbody.force)} playing {p.animation.playing}";
				if (o.name == "Main Camera")
					shown += " rotation z " + o.transform.rotation.z;
				Console.WriteLine(shown);
			}
		}
	}
}
