// The start: builds the scene in code as the editor would have saved it, runs frames, then reads commands until input ends.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Runs the whole session: after Scene.Build, each non-blank input line is echoed and handed to
	/// Commands.Execute, and when ReadLine returns null at the end of input every root object is
	/// destroyed.
	/// </summary>
	public static void Main(string[] args)
	{
		Scene.Build();
		Console.WriteLine("Scene started. Commands: <object> <Method> [args] | pointer <down|up|exit|drag|click> <object> [dx dy] | wait <seconds> | screen");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Blank lines and lines whose first non-space character is # never reach Execute, so
			// they print nothing and advance no frame.
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			Commands.Execute(line);
		}
		// Input ended: the game quits, so its scripts get OnDisable and OnDestroy.
		foreach (GameObject root in Scene.Roots) UnityEngine.Object.Destroy(root);
		// Object.Destroy only takes effect at the end of a frame, so this zero-length step lets
		// the queued destroys run without advancing game time.
		Engine.Step(0);
	}
}

public static class Commands
{
	const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	/// <summary>
	/// Splits the line into words and runs one command. Apart from a wait or screen that succeeds,
	/// every command is followed by one 1/60 s frame, even one that failed, so a call's effects on
	/// Update-driven scripts show before the next line.
	/// </summary>
	public static object Execute(string line)
	{
		// A null separator splits on any whitespace and empty entries are dropped, so "  Hero
		// Jump " gives the two words Hero and Jump.
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		object result = null;
		try
		{
			switch (w[0])
			{
				// wait and screen return here, before the frame step below: wait has already run
				// its own frames, and screen prints the state without changing it.
				case "wait": Wait(float.Parse(w[1], CultureInfo.InvariantCulture)); return null;
				case "screen": PrintScreen(); return null;
				case "pointer":
					// The drag offset is read only when both dx and dy are given: "pointer drag
					// Joystick 10 -5" gives (10, -5), while a lone dx leaves it zero.
					Vector2 delta = w.Length > 4 ? new Vector2(Num(w[3]), Num(w[4])) : Vector2.zero;
					EventSystem.Deliver(Scene.Find(w[2]), Pointer(w[1]), delta);
					break;
				default:
					result = Call(Scene.Find(w[0]), w[1], w.Skip(2).ToArray());
					break;
			}
		}
		catch (Exception e)
		{
			// A missing word raises an index error and a bad number a format error, and both land
			// here. Reflection wraps exceptions thrown inside the called method, so the inner
			// one's message is printed when there is one.
			Console.WriteLine("error: " + (e.InnerException ?? e).Message);
		}
		Engine.Step(1f / 60);
		return result;
	}

	static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static EventTriggerType Pointer(string kind)
	{
		switch (kind)
		{
			case "down": return EventTriggerType.PointerDown;
			case "up": return EventTriggerType.PointerUp;
			case "exit": return EventTriggerType.PointerExit;
			case "drag": return EventTriggerType.Drag;
			case "click": return EventTriggerType.PointerClick;
		}
		throw new ArgumentException("unknown pointer event " + kind);
	}

	// Calls the method on every component of the object (or the object itself) that has it with that many parameters,
	// as the engine's messages reach every script; a field's or property's name alone prints its value.
	static object Call(GameObject go, string name, string[] args)
	{
		if (go == null) throw new ArgumentException("no such object");
		object result = null;
		bool called = false;
		// Components are tried in the order GetComponents returns them, and the GameObject itself
		// comes last, so a GameObject method such as SetActive is reached only after every
		// component.
		foreach (object target in go.GetComponents<Component>().Cast<object>().Append(go))
		{
			// The first method with that name and parameter count wins; overloads are told apart
			// only by how many arguments were typed.
			MethodInfo m = target.GetType().GetMethods(Flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
			FieldInfo f = target.GetType().GetField(name, Flags | BindingFlags.Static);
			PropertyInfo p = target.GetType().GetProperty(name, Flags | BindingFlags.Static);
			// A field or property is read only when this target has no matching method, no
			// arguments were typed and no method has run yet. It returns at once, so if one
			// component has a field X and a later one a method X(), the field is printed and the
			// method never runs.
			if (m == null && (f != null || p != null) && args.Length == 0 && !called)
			{
				result = f != null ? f.GetValue(target) : p.GetValue(target);
				Console.WriteLine("-> " + result);
				return result;
			}
			if (m == null) continue;
			ParameterInfo[] ps = m.GetParameters();
			object[] values = ps.Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
			// result keeps the return value of the last target called.
			result = m.Invoke(target, values);
			if (m.ReturnType != typeof(void)) Console.WriteLine("-> " + result);
			called = true;
		}
		if (!called) throw new ArgumentException("no method " + name + " with " + args.Length + " argument(s) on " + go.name);
		return result;
	}

	/// <summary>
	/// Parses by parameter type. For any other type the text is taken as an object name, so a Text
	/// parameter given "MapName" gets that object's Text, and an unknown name passes null instead
	/// of failing.
	/// </summary>
	static object Convert(string s, Type t)
	{
		if (t == typeof(string)) return s;
		if (t == typeof(int)) return int.Parse(s, CultureInfo.InvariantCulture);
		if (t == typeof(float)) return Num(s);
		if (t == typeof(bool)) return bool.Parse(s);
		if (t.IsEnum) return Enum.Parse(t, s, true);
		GameObject go = Scene.Find(s);
		if (t == typeof(GameObject)) return go;
		return go != null ? go.GetComponent(t) : null;
	}

	// Runs frames in real time, so that web requests can finish.
	public static void Wait(float seconds)
	{
		// Sleeps 15 ms a turn and steps by the real time passed, so "wait 0.05" gives about three
		// or four frames of roughly 0.015 s or more; "wait 0" runs none.
		Stopwatch clock = Stopwatch.StartNew();
		double last = 0;
		while (clock.Elapsed.TotalSeconds < seconds)
		{
			Thread.Sleep(15);
			double now = clock.Elapsed.TotalSeconds;
			Engine.Step((float)(now - last));
			last = now;
		}
	}

	// The stand-in of a rendered frame: the active objects with their UI state.
	public static void PrintScreen()
	{
		foreach (GameObject root in Scene.Roots) Print(root.transform, 0);
		// The overlay line is printed only if GUI drew during the current frame.
		if (GUI.drawnFrame == Time.frameCount) Console.WriteLine("GUI overlay  alpha=" + GUI.drawnColor.a.ToString("0.00", CultureInfo.InvariantCulture));
	}

	static void Print(Transform t, int depth)
	{
		// activeInHierarchy is also false under an inactive parent, so a hidden panel's whole
		// subtree is left out.
		if (!t.gameObject.activeInHierarchy) return;
		List<string> parts = new List<string>();
		foreach (Component c in t.gameObject.GetComponents<Component>())
		{
			if (c is Behaviour b && !b.enabled) continue;
			// Disabled behaviours are skipped, and each component adds at most one part. Fill and
			// alpha appear only below 1, and a RectTransform only when its size is non-zero.
			if (c is Text text) parts.Add("text=\"" + text.text + "\"");
			else if (c is Image image) parts.Add("image=" + (image.overrideSprite ?? image.sprite)?.name + (image.fillAmount < 1 ? " fill=" + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "") + (image.color.a < 1 ? " alpha=" + image.color.a.ToString("0.00", CultureInfo.InvariantCulture) : ""));
			else if (c is Button button) parts.Add(button.interactable ? "button" : "button(disabled)");
			else if (c is Toggle toggle) parts.Add("toggle=" + (toggle.isOn ? "on" : "off"));
			else if (c is Dropdown dropdown) parts.Add("dropdown=" + dropdown.value + " [" + string.Join(", ", dropdown.options.Select(o => o.text)) + "]");
			else if (c is Camera camera) parts.Add("orthographicSize=" + camera.orthographicSize.ToString("0.###", CultureInfo.InvariantCulture));
			else if (c is RectTransform rect && rect.sizeDelta != Vector2.zero) parts.Add("size=" + rect.sizeDelta.x.ToString("0.#", CultureInfo.InvariantCulture) + "x" + rect.sizeDelta.y.ToString("0.#", CultureInfo.InvariantCulture));
		}
		Console.WriteLine(new string(' ', depth * 2) + t.gameObject.name + (parts.Count > 0 ? "  " + string.Join("  ", parts) : ""));
		foreach (Transform child in t) Print(child, depth + 1);
	}
}
