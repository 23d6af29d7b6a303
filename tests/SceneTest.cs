/*
 * Shared base for the scene tests. The constructor seeds Unity's random generator and builds a new
 * scene, commands go through Program.Execute one line at a time, and the other helpers read the
 * built GUI back. Tests run one at a time because they share static state such as the console
 * writer, stored preferences and Unity's global settings.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the example's scene afresh and plays it through the example's commands.
public abstract class SceneTest
{
	/// <summary>
	/// The game controller returned by the scene build; its children are the menus and labels the
	/// helpers look up.
	/// </summary>
	protected GameController gui;

	protected SceneTest () {
		// A fixed seed makes chance rolls, such as the soldier event, come out the same on every
		// run.
		UnityEngine.Random.seed = 7;
		gui = ExampleScene.Build();
	}

	protected static void Run (params string[] lines) {
		foreach (string line in lines) Program.Execute(line);
	}

	protected static string Printed (params string[] lines) {
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		// The console writer is restored in finally, so a failing command does not leave the next
		// test's output captured.
		Console.SetOut(printed);
		try { Run(lines); } finally { Console.SetOut(console); }
		return printed.ToString();
	}

	protected string[] Shown () {
		// Several children can share a tag, so tags are de-duplicated and kept in child order.
		return gui.transform.Cast<Transform>().Where(c => c.gameObject.activeSelf).Select(c => c.tag).Distinct().ToArray();
	}

	protected string Label (string path) {
		// Paths are relative to the controller, such as "ModeButton/ModeLabel"; a missing path
		// makes Find return null and the lookup throw.
		return gui.transform.Find(path).GetComponent<Text>().text;
	}

	protected Color LabelColor (string path) {
		return gui.transform.Find(path).GetComponent<Text>().color;
	}

	protected ZombieAI[] Spawned () {
		// Only active members of the zombie pool count, so a dead zombie drops out once it is
		// switched off.
		return gui.zombies.Where(z => z.gameObject.activeSelf).ToArray();
	}

	protected CarAIControl Car () {
		// The car is whichever object carries the controller's ammo pickup.
		return gui.carAmmoPickup.GetComponent<CarAIControl>();
	}

	// A game with only these wave records.
	protected void StartGame (params string[] waves) {
		// With no records given, the scene's own normal waves stay in place;
		// HardScalesFameAndTimeBonus relies on this after setting hardWaves.
		if (waves.Length > 0) gui.normalWaves = waves;
		Run("click GameStartButtonClicked", "click StartButtonClicked");
	}

	/// <summary>
	/// Label colours for the support titles: normal when the action can be used, delay while the
	/// car is not parked, and not-affordable when fame is too low; all three share the same alpha.
	/// </summary>
	protected static readonly Color normal = new Color(1f, 1f, 1f, 0.627f);
	protected static readonly Color delay = new Color(0.5f, 0.5f, 0.5f, 0.627f);
	protected static readonly Color notAffordable = new Color(0.75f, 0f, 0f, 0.627f);
}
