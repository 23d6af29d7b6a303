// The host's part: loads the example scene, then reads the player's commands from standard input,
// one a line, and runs frames of a fixed length between them (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// One frame covers 0.05 s of real time, 20 frames a second; Host.Frame scales it by
	/// Time.timeScale.
	/// </summary>
	public const float FrameLength = 0.05f;

	public static void Main () {
		ExampleScene.Build();
		string line;
		while ((line = Console.ReadLine()) != null) Execute(line);
	}

	static float Number (string text) {
		// The invariant culture makes "1.5" parse the same under any locale; text that is not a
		// number throws.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// GameObject.Find only sees objects active in the hierarchy, so inactive objects are reported
	/// here as missing. Callers test the null result through Object's implicit bool.
	/// </summary>
	static GameObject Active (string name) {
		GameObject g = GameObject.Find(name);
		if (g == null) Console.WriteLine("no active object " + name);
		return g;
	}

	/// <summary>
	/// Carries out one command, then runs one frame; "wait" runs frames for that many seconds.
	/// </summary>
	public static void Execute (string line) {
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A blank line runs no frame.
		if (words.Length == 0) return;
		GameObject gui = GameObject.Find("GUI");
		GameObject target = null;
		switch (words[0]) {
			case "click":
				// The button name is a public method of GameController, invoked with no arguments.
				MethodInfo button = typeof(GameController).GetMethod(words[1]);
				if (button == null) Console.WriteLine("no button " + words[1]);
				else button.Invoke(gui.GetComponent<GameController>(), null);
				break;
			case "key":
				// Host.Press makes GetKeyDown true in the next frame, which is the Host.Frame call
				// at the end of this command.
				Host.Press(Enum.Parse<KeyCode>(words[1]));
				break;
			case "type":
				// Substring(5) drops "type " and keeps any spaces inside the name.
				gui.transform.Find("FinalNameInput/Text").GetComponent<Text>().text = line.Trim().Substring(5);
				break;
			case "wait":
				// "wait 1" runs 20 frames: t stops once it reaches 0.999. The 0.001 margin keeps
				// float drift in t from adding a 21st frame, and the return skips the usual extra
				// frame.
				for (float t = 0; t < Number(words[1]) - 0.001f; t += FrameLength) Host.Frame(FrameLength);
				return;
			case "move":
				if (target = Active(words[1])) target.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
				break;
			case "set":
				if (target = Active(words[1])) Set(target, words[2].Split('.'), words[3]);
				break;
			case "send":
				// The optional number is passed as a boxed float; MonoBehaviour.Call converts it
				// to the receiving method's parameter type.
				if (target = Active(words[1])) target.SendMessage(words[2], words.Length > 3 ? (object)Number(words[3]) : null);
				break;
			case "trigger":
				GameObject other = Active(words[2]);
				// The receiver gets other's Collider, or null if other has none.
				if ((target = Active(words[1])) && other) target.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
				break;
			case "show":
				Show(gui);
				break;
			default:
				Console.WriteLine("unknown command " + words[0]);
				break;
		}
		// Each command other than wait is followed by exactly one frame.
		Host.Frame(FrameLength);
	}

	// What the first-person kit changes: a field or property of a component, by type name.
	static void Set (GameObject target, string[] member, string value) {
		// Matches by the type's short name among components on the target itself; the k.gameObject
		// test drops those of its children. For example, "set Player PlayerHealth.health 50" sets
		// the field to 50f.
		Component c = target.transform.GetComponentsInChildren<Component>().FirstOrDefault(k => k.gameObject == target && k.GetType().Name == member[0]);
		if (c == null) {
			Console.WriteLine("no " + member[0] + " on " + target.name);
			return;
		}
		FieldInfo field = c.GetType().GetField(member[1]);
		PropertyInfo property = c.GetType().GetProperty(member[1]);
		// A field of that name wins over a property; the text is then converted to the member's
		// type with the invariant culture.
		Type type = field != null ? field.FieldType : property.PropertyType;
		object converted = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		if (field != null) field.SetValue(c, converted);
		else property.SetValue(c, converted);
	}

	static void Show (GameObject gui) {
		GameController controller = gui.GetComponent<GameController>();
		// GetComponentsInChildren skips inactive objects, so only labels under screens that are
		// showing are printed. A colour is added only when the label is not fully opaque.
		foreach (Text label in gui.transform.GetComponentsInChildren<Text>()) {
			Console.WriteLine("  " + label.name + ": \"" + label.text + "\"" + (label.color.a < 1 ? " " + label.color : ""));
		}
		Console.WriteLine("  settings: quality " + QualitySettings.GetQualityLevel() + ", anti-aliasing " + QualitySettings.antiAliasing + ", volume " + AudioListener.volume
			+ ", skybox " + (RenderSettings.skybox ? RenderSettings.skybox.name : "none") + ", cursor locked " + Screen.lockCursor + ", time scale " + Time.timeScale);
		// The car is reached through the ammo pickup, which sits on the same AICar object.
		CarAIControl car = controller.carAmmoPickup.GetComponent<CarAIControl>();
		Console.WriteLine("  AICar: " + (car.gameObject.activeSelf ? "" : "hidden, ") + (car.GetDriving() ? "driving" : "stopped") + " at " + car.transform.position);
		foreach (ZombieAI zombie in controller.zombies) Zombie(zombie);
		foreach (ZombieAI zombie in controller.zombiesNPC) Zombie(zombie);
		foreach (Soldier soldier in controller.soldiers) {
			if (soldier.gameObject.activeSelf) Console.WriteLine("  " + soldier.name + ": walking at " + soldier.transform.position);
		}
	}

	static void Zombie (ZombieAI zombie) {
		// Inactive zombies are left out of the listing.
		if (zombie.gameObject.activeSelf) Console.WriteLine("  " + zombie.name + ": " + zombie.enemyState + ", health " + zombie.health + " at " + zombie.transform.position);
	}
}
