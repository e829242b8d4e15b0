// The typed commands of the host: taps, NGUI messages, the throttle slider, keys, tilt, touches,
// mouse, waiting, and `show` (what the screen shows and where the plane is).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Commands
{
	public const string PrefsFile = "game.prefs";

	public const string Help =
		"click Type.Method [args] [#n] | send Type OnPress true|false / OnDrag x y / OnDragEnd / OnClick [#n] | slider v |\n" +
		"key KeyCode down|up | tilt x y | touch x y [x y] / touch none | mouse dx dy | wait seconds | show | quit";

	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	/// Runs one typed line and returns what it prints (empty when it prints nothing).
	public static string Run(string line)
	{
		string[] w = Words(line);
		if (w.Length == 0)
			return "";
		try
		{
			switch (w[0])
			{
				case "click": return Click(w);
				case "send": return Send(w);
				case "slider": return Slider(F(w[1]));
				case "key":
					Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true), w[2] == "down");
					return "";
				case "tilt":
					Input.acceleration = new Vector3(F(w[1]), F(w[2]), -1f);
					return "";
				case "touch":
					if (w[1] == "none")
						Input.SetTouches();
					else if (w.Length >= 5)
						Input.SetTouches(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[3]), F(w[4])));
					else
						Input.SetTouches(new Vector2(F(w[1]), F(w[2])));
					return "";
				case "mouse":
					Input.SetMouseDelta(F(w[1]), F(w[2]));
					return "";
				case "wait":
					Engine.Run(F(w[1]));
					return "";
				case "show": return Show();
				case "quit":
					PlayerPrefs.SaveFile(PrefsFile);
					return "saved " + PrefsFile;
				default: return "unknown command: " + w[0] + "\n" + Help;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			return "bad command: " + line.Trim() + "\n" + Help;
		}
	}

	static float F(string s) { return float.Parse(s, Inv); }

	/// The words of a line; "double quotes" keep spaces in one word.
	static string[] Words(string line)
	{
		List<string> words = new List<string>();
		foreach (Match m in Regex.Matches(line, "\"([^\"]*)\"|\\S+"))
			words.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Value);
		return words.ToArray();
	}

	// ---- taps and messages -----------------------------------------------------------------------

	/// A tap on the button wired to Type.Method: the method of the n-th active Type, called with the args.
	static string Click(string[] w)
	{
		int n = Nth(ref w);
		int dot = w[1].LastIndexOf('.');
		Type type = FindType(w[1].Substring(0, dot));
		string name = w[1].Substring(dot + 1);
		if (type == null)
			return "no type " + w[1].Substring(0, dot);
		Component target = Find(type, n);
		if (target == null)
			return "no active " + type.Name + " #" + n;
		string[] args = new string[w.Length - 2];
		Array.Copy(w, 2, args, 0, args.Length);
		foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			ParameterInfo[] ps = m.GetParameters();
			if (m.Name != name || args.Length > ps.Length || (args.Length < ps.Length && !ps[args.Length].IsOptional))
				continue;
			object[] values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
				values[i] = i < args.Length ? Parse(args[i], ps[i].ParameterType) : ps[i].DefaultValue;
			try
			{
				object result = m.Invoke(target, values);
				return m.ReturnType == typeof(void) ? "" : name + " = " + result;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return "";
			}
		}
		return "no method " + type.Name + "." + name + " taking " + args.Length + " arguments";
	}

	/// An NGUI event (OnPress, OnDrag, OnDragEnd, OnClick) sent to the n-th active object with a Type.
	static string Send(string[] w)
	{
		int n = Nth(ref w);
		Type type = FindType(w[1]);
		if (type == null)
			return "no type " + w[1];
		Component target = Find(type, n);
		if (target == null)
			return "no active " + type.Name + " #" + n;
		object arg = null;
		if (w[2] == "OnPress")
			arg = bool.Parse(w[3]);
		else if (w[2] == "OnDrag")
			arg = new Vector2(F(w[3]), F(w[4]));
		target.gameObject.SendMessage(w[2], arg, SendMessageOptions.DontRequireReceiver);
		return "";
	}

	/// The throttle slider of the gameplay window: moved to v, it calls what its OnValueChange is wired to.
	static string Slider(float v)
	{
		GamePlayWnd wnd = GamePlayWnd.Instance;
		if (wnd == null || wnd.SpeedUpSlider == null || !wnd.SpeedUpSlider.gameObject.activeInHierarchy)
			return "the throttle slider is not on screen";
		wnd.SpeedUpSlider.value = v;
		wnd.OnSliderValueChange();
		return "";
	}

	/// Takes a trailing "#n" off the words (1 = the first, the default).
	static int Nth(ref string[] w)
	{
		string last = w[w.Length - 1];
		if (w.Length < 3 || !last.StartsWith("#"))
			return 1;
		Array.Resize(ref w, w.Length - 1);
		return int.Parse(last.Substring(1), Inv);
	}

	static Type FindType(string name)
	{
		foreach (Assembly a in new[] { typeof(GamemodeManager).Assembly, typeof(UILabel).Assembly })
			foreach (Type t in a.GetTypes())
				if ((t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t))
					return t;
		return null;
	}

	/// The n-th component of the type on an active scene object, in the scene's order.
	public static Component Find(Type type, int n)
	{
		foreach (GameObject go in Engine.SceneObjects)
		{
			if (!go.activeInHierarchy)
				continue;
			Component c = go.GetComponent(type);
			if (c != null && --n == 0)
				return c;
		}
		return null;
	}

	static object Parse(string s, Type t)
	{
		if (t == typeof(string))
			return s;
		if (t == typeof(bool))
			return bool.Parse(s);
		if (t.IsEnum)
			return Enum.Parse(t, s, true);
		return System.Convert.ChangeType(s, t, Inv);
	}

	// ---- show ------------------------------------------------------------------------------------

	/// What the screen shows: each active window of the interface with its active labels, sprites,
	/// sliders and textures, the cameras that draw (and the hangar in view), then the game: mode,
	/// level, plane, controls, minimap, loop, CPUs, what was spawned in the world, the sounds playing.
	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		GameObject ui = GameObject.Find(Scenes.UiRootName);
		if (ui != null)
			foreach (Transform wnd in ui.transform)
				if (wnd.gameObject.activeInHierarchy)
					ShowWindow(sb, wnd);

		foreach (GameObject go in Engine.SceneObjects)
		{
			Camera cam = go.GetComponent<Camera>();
			if (cam != null && cam.enabled && go.activeInHierarchy)
				sb.AppendFormat(Inv, "camera: {0} at {1} turned {2}{3}\n", go.name, V(go.transform.position), V(go.transform.eulerAngles),
					go.GetComponent<CameraFollow>() != null ? " follow mode " + go.GetComponent<CameraFollow>().CurCameraMode : "");
		}
		CamerasCtrl cams = CamerasCtrl.Instance;
		if (HangarPlanesCtrl.Instance != null && cams != null && cams.HangarCamera != null && cams.HangarCamera.enabled && cams.HangarCamera.gameObject.activeInHierarchy)
		{
			sb.Append("hangar:");
			foreach (Transform plane in HangarPlanesCtrl.Instance.transform)
				if (plane.gameObject.activeSelf)
					sb.Append(' ').Append(plane.name);
			sb.Append('\n');
		}

		GamemodeManager gm = GamemodeManager.Instance;
		if (gm != null)
			sb.AppendFormat(Inv, "game: mode {0} level {1} playing {2} loading {3} paused {4}\n",
				gm.CurrentGamemode, gm.CurrentLevel, gm.IsPlaying, gm.IsLoading, Time.timeScale == 0f);
		ShowPlane(sb);
		ControlManager controls = ControlManager.Instance;
		if (controls != null)
			sb.AppendFormat(Inv, "controls: throttle {0:0.00} gear {1} brake {2} stick{3}{4}{5}{6}\n", controls.ThrottleAmount,
				controls.IsGearForward ? "forward" : "reverse", controls.IsBrakeActive ? "on" : "off", controls.LeftPressed ? " left" : "",
				controls.RightPressed ? " right" : "", controls.UpPressed ? " up" : "", controls.DownPressed ? " down" : "");
		NewMiniMapCtrl map = NewMiniMapCtrl.Instance;
		if (map != null && map.OrtoMapCamera != null)
			sb.AppendFormat(Inv, "map: size {0:0} at {1} player {2} from {3} to {4} path {5} points\n", map.OrtoMapCamera.orthographicSize,
				V(map.OrtoMapCamera.transform.position), V(map.PlayerMarker.transform.position), V(map.FromMarker.transform.position),
				V(map.ToMarker.transform.position), map.LineRendererObject.positionCount);
		if (Persistent.Instance != null)
			sb.AppendFormat(Inv, "loop: {0}\n", Persistent.Instance.CurrentLoopID);
		if (CtrlCpuPlayer.Instance != null)
		{
			sb.Append("cpus:");
			foreach (OneCPUController cpu in CtrlCpuPlayer.Instance.CPUs)
				if (cpu != null)
					sb.Append(' ').Append(V(cpu.transform.position));
			sb.Append('\n');
		}
		// what was spawned into the world: planes, CPUs, the star, effects, cargo
		SortedDictionary<string, int> spawned = new SortedDictionary<string, int>();
		foreach (GameObject go in Engine.SceneObjects)
			if (go.activeInHierarchy && go.name.EndsWith("(Clone)") && go.transform.root.name != Scenes.UiRootName)
				spawned[go.name] = spawned.TryGetValue(go.name, out int count) ? count + 1 : 1;
		sb.Append("spawned:");
		foreach (KeyValuePair<string, int> one in spawned)
			sb.Append(' ').Append(one.Key).Append(one.Value > 1 ? " x" + one.Value : "");
		sb.Append("\nsounds:");
		foreach (GameObject go in Engine.SceneObjects)
		{
			AudioSource source = go.GetComponent<AudioSource>();
			if (source != null && source.isPlaying)
				sb.Append(' ').Append(go.name);
		}
		return sb.ToString();
	}

	/// The window's active widgets as a tree: a label's text, a sprite's name, a slider's value; an
	/// object without a widget of its own heads the widgets under it.
	static void ShowWindow(StringBuilder sb, Transform wnd)
	{
		sb.Append('[').Append(wnd.name).Append("]\n");
		ShowChildren(sb, wnd, "  ");
	}

	static void ShowChildren(StringBuilder sb, Transform parent, string indent)
	{
		foreach (Transform child in parent)
		{
			if (!child.gameObject.activeSelf)
				continue;
			StringBuilder below = new StringBuilder();
			ShowChildren(below, child, indent + "  ");
			string own = Describe(child);
			if (own != null || below.Length > 0)
				sb.Append(indent).Append(own ?? child.name + ":").Append('\n').Append(below);
		}
	}

	static string Describe(Transform t)
	{
		UILabel label = t.GetComponent<UILabel>();
		UISprite sprite = t.GetComponent<UISprite>();
		UISlider slider = t.GetComponent<UISlider>();
		GUITexture texture = t.GetComponent<GUITexture>();
		if (label != null && label.enabled)
			return (label.name == label.text ? label.text : label.name + ": " + label.text) + Colour(label);
		if (sprite != null && sprite.enabled)
			return sprite.name + " [" + sprite.spriteName + "]" + Colour(sprite);
		if (texture != null && texture.enabled)
			return string.Format(Inv, "{0} [texture at {1:0} {2:0} size {3:0} x {4:0}]", texture.name, texture.pixelInset.x, texture.pixelInset.y,
				texture.pixelInset.width, texture.pixelInset.height);
		if (slider != null)
			return string.Format(Inv, "{0} = {1:0.00}", slider.name, slider.value);
		return null;
	}

	static string Colour(UIWidget w)
	{
		return w.color == Color.white ? "" : string.Format(Inv, " (colour {0:0.##} {1:0.##} {2:0.##})", w.color.r, w.color.g, w.color.b);
	}

	/// The flying plane: where it is, its speed, altitude, time left and state.
	static void ShowPlane(StringBuilder sb)
	{
		Motorcycle_Controller m = Motorcycle_Controller.Instance;
		Cockpit_PlaneScript c = Cockpit_PlaneScript.Instance;
		if (m != null && m.body != null)
			sb.AppendFormat(Inv, "plane: {0} at {1} speed {2:0.00} altitude {3:0.0} time left {4:0} onGround {5} overWater {6} crashed {7}",
				m.transform.root.name, V(m.body.position), m.forwardSpeed, m.altitude, m.timeLeft, m.onGround, m.overWater, m.crashed);
		else if (c != null && c.body != null)
			sb.AppendFormat(Inv, "plane: {0} at {1} speed {2:0.00} altitude {3:0.0} time left {4:0} onGround {5} overWater {6} crashed {7} engine {8} gear down {9}",
				c.transform.root.name, V(c.body.position), c.forwardSpeed, c.altitude, c.timeLeft, c.onGround, c.overWater, c.crashed, c.EngineStarted, c.isLandingGearDown);
		else
		{
			sb.Append("plane: none\n");
			return;
		}
		WaterGetterTrigerListener water = (m != null ? (Component)m : c).GetComponent<WaterGetterTrigerListener>();
		if (water != null && water.OnWaterContactEffect != null)
			sb.Append(water.OnWaterContactEffect.enableEmission ? " spray on" : " spray off");
		sb.Append('\n');
	}

	static string V(Vector3 v) { return string.Format(Inv, "({0:0.0}, {1:0.0}, {2:0.0})", Z(v.x), Z(v.y), Z(v.z)); }

	// no "-0.0"
	static float Z(float f) { return Math.Abs(f) < 0.05f ? 0f : f; }
}
