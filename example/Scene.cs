// The start: it plays the engine's part and no more. It builds the game's objects as the scene
// would, wakes them, runs Start, then reads commands from standard input, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Scene
{
	/// <summary>
	/// The scene last loaded; Load destroys that scene's roots before it builds the next one.
	/// </summary>
	static Scene current;

	/// <summary>
	/// Filled by Build in gold, oil, diamond order and handed to checkRadar2 by the "radar"
	/// command; the tests index the arrows 0 to 2 in that same order.
	/// </summary>
	public Transform[] radarArrows;
	/// <summary>
	/// Every object made by Root, in creation order; Load activates them in this order, so managers
	/// created first in Build come before RocketManager, which is created last.
	/// </summary>
	readonly List<GameObject> roots = new List<GameObject>();
	/// <summary>
	/// Behaviours whose Start has already run; HashSet.Add returns false for one already in the
	/// set, which keeps Start to once per behaviour.
	/// </summary>
	readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

	public static void Main()
	{
		Scene scene = Load();
		string line;
		// ReadLine gives null at end of input, which ends the program.
		while ((line = Console.ReadLine()) != null) {
			try {
				scene.Run(line);
			} catch (Exception e) {
				// A method reached through MethodInfo.Invoke has its exception wrapped in a
				// TargetInvocationException, so the inner exception's message is the one the game
				// code raised; the loop then goes on to the next line.
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	/// <summary>
	/// Builds the scene in place of the one before: every root is built inactive, then they wake in
	/// order (the managers before RocketManager, whose Awake reads them), and Start runs.
	/// </summary>
	public static Scene Load()
	{
		// On a second Load, the previous scene's roots are destroyed so that two scenes'
		// singletons and objects do not coexist.
		if (current != null) {
			foreach (GameObject root in current.roots)
				Object.Destroy(root);
		}
		current = new Scene();
		Transform prefabs = current.Build();
		foreach (GameObject root in current.roots) {
			// The prefab holder stays inactive, so its templates never wake, start or update; only
			// their clones take part in the game.
			if (root.transform != prefabs)
				root.SetActive(true);
		}
		// Start runs only after every root is active, so every Awake has set its instance before
		// any Start reads one.
		current.StartNew();
		return current;
	}

	public void Run(string line)
	{
		// Extra spaces are dropped and a blank line does nothing; only the first word after the
		// command is used.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		string arg = words.Length > 1 ? words[1] : null;
		switch (words[0]) {
		case "frame":
			// "frame" alone runs one frame and "frame 5" runs five; a word that is not a number
			// makes int.Parse throw, and Main prints the error.
			Frame(arg == null ? 1 : int.Parse(arg));
			break;
		case "rocket":
			// "rocket 300" puts the rocket at (0, 300, 0); the invariant culture reads "12.5" the
			// same on every machine, and a missing height makes float.Parse throw.
			GameManager.instance.rocket.position = new Vector3(0, float.Parse(arg, CultureInfo.InvariantCulture), 0);
			break;
		case "radar":
			// Runs one radar check at once, outside any frame.
			CreateObjectManager.instance.checkRadar2(radarArrows);
			break;
		case "show":
			// Find returns the first object with that name, so a name that repeats, such as
			// "Cost", shows only one of them.
			Transform found = Find(arg);
			if (found == null)
				Console.WriteLine("Nothing in the scene is called " + arg);
			else
				Print(found, "");
			break;
		default:
			// Any other word is taken as "Class.Method", such as "EndingManager.NextStep".
			Call(words[0], arg);
			break;
		}
	}

	/// <summary>
	/// Calls a public method of a scene component, as a button, an animation event or a touch does.
	/// </summary>
	void Call(string target, string arg)
	{
		// Anything other than exactly one dot gives a null component and the "Nothing in the
		// scene" message.
		string[] names = target.Split('.');
		MonoBehaviour component = names.Length != 2 ? null
			: Object.FindObjectsOfType<MonoBehaviour>(true).FirstOrDefault(b => b.GetType().Name == names[0]);
		if (component == null) {
			Console.WriteLine("Nothing in the scene is called " + target);
			return;
		}
		int argCount = arg == null ? 0 : 1;
		// An overload is chosen by argument count: no argument picks a parameterless method, one
		// argument a one-parameter method, the first found if several match.
		MethodInfo method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == names[1] && m.GetParameters().Length == argCount);
		if (method == null) {
			Console.WriteLine(names[0] + " has no public method " + names[1] + " taking " + argCount + " argument(s)");
			return;
		}
		object[] args = arg == null ? new object[0]
			: new[] { Convert.ChangeType(arg, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
		object result = method.Invoke(component, args);
		// A method returning null prints an empty line.
		if (method.ReturnType != typeof(void))
			Console.WriteLine(result);
	}

	public void Frame(int count)
	{
		for (int i = 0; i < count; i++) {
			// New behaviours, such as clones placed in the previous frame or objects just
			// activated, get Start before this frame's Updates.
			StartNew();
			// The array is taken before any Update runs, so objects created during this frame's
			// Updates are first updated in the next frame.
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>(false)) {
				// Skips behaviours destroyed or deactivated by an earlier Update in the same
				// frame.
				if (behaviour != null && behaviour.gameObject.activeInHierarchy)
					Send(behaviour, "Update");
			}
		}
	}

	// Start runs once for each active behaviour, before its first Update.
	void StartNew()
	{
		// Only active behaviours are found, so one on an inactive object gets its Start the first
		// frame it is found active.
		foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>(false)) {
			if (started.Add(behaviour))
				Send(behaviour, "Start");
		}
	}

	static void Send(MonoBehaviour behaviour, string message)
	{
		// The method is looked up by name, public or private; a behaviour without it is passed
		// over.
		MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (method != null)
			method.Invoke(behaviour, null);
	}

	public Transform Find(string name)
	{
		// Inactive objects are searched as well.
		return Object.FindObjectsOfType<Transform>(true).FirstOrDefault(t => t.name == name);
	}

	// One line an object: active or not, position, and what it shows; its children below it.
	static void Print(Transform t, string indent)
	{
		List<string> line = new List<string> { indent + t.name, t.gameObject.activeSelf ? "active" : "inactive" };
		// A position of zero is left out, so an object at the origin shows no position.
		if (!t.position.Equals(Vector3.zero))
			line.Add(t.position.ToString());
		if (!t.lookTarget.Equals(Vector3.zero))
			line.Add("points at " + t.lookTarget);
		foreach (Component c in t.GetComponents<Component>()) {
			if (c is Text)
				line.Add("\"" + ((Text)c).text + "\"");
			// Alpha is printed only when it is not 1; a Text is also a Graphic, so it can print
			// both its text and its alpha.
			if (c is Graphic && ((Graphic)c).color.a != 1)
				line.Add("alpha=" + ((Graphic)c).color.a.ToString(CultureInfo.InvariantCulture));
			if (c is Image && ((Image)c).sprite != null)
				line.Add("sprite=" + ((Image)c).sprite.name);
			if (c is SpriteRenderer && ((SpriteRenderer)c).sprite != null)
				line.Add("sprite=" + ((SpriteRenderer)c).sprite.name);
			if (c is Slider)
				line.Add("value=" + ((Slider)c).value.ToString(CultureInfo.InvariantCulture));
			if (c is Button)
				line.Add("interactable=" + ((Button)c).interactable);
			// The Animator's "state" integer, which GameManager.ChangeState sets on the canvas.
			if (c is Animator)
				line.Add("state=" + ((Animator)c).GetInteger("state"));
		}
		Console.WriteLine(string.Join(" ", line));
		// Children follow depth first, two more spaces each level.
		for (int i = 0; i < t.childCount; i++)
			Print(t.GetChild(i), indent + "  ");
	}

	GameObject Root(string name)
	{
		GameObject root = new GameObject(name);
		// Roots stay inactive while Build fills their fields, so no Awake runs on a half-built
		// object.
		root.SetActive(false);
		roots.Add(root);
		return root;
	}

	static GameObject Child(string name, Transform parent, string tag = "Untagged")
	{
		GameObject child = new GameObject(name);
		// Pickups and obstacles take their tags here ("Gold", "Oli", "Diamon" and so on); the
		// radar tests select objects by these tags.
		child.tag = tag;
		child.transform.parent = parent;
		return child;
	}

	static T Add<T>(string name, Transform parent) where T : Component, new()
	{
		return Child(name, parent).AddComponent<T>();
	}

	// Art is not part of this code: blank sprites with names.
	static Sprite[] Sprites(string name, int count)
	{
		// Sprites("hull_", 3) gives hull_0, hull_1 and hull_2.
		return Enumerable.Range(0, count).Select(i => new Sprite(name + i)).ToArray();
	}

	/// <summary>
	/// The game's objects with every field that the scripts read. Returns the holder of the
	/// prefabs, which stays inactive as prefabs stay out of the scene.
	/// </summary>
	Transform Build()
	{
		GameManager game = Root("GameManager").AddComponent<GameManager>();
		TextManager texts = Root("TextManager").AddComponent<TextManager>();
		GameObject sound = Root("SoundManager");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<SoundManager>().effectClips = new[] { new AudioClip("fx_select"), new AudioClip("fx_buy") };
		Root("SocialManager").AddComponent<SocialManager>();
		Root("ADMananger").AddComponent<ADMananger>();
		Root("InAppPurchaser").AddComponent<InAppPurchaser>();

		GameObject canvas = Root("Canvas");
		game.animCanvas = canvas.AddComponent<Animator>();
		game.textGold = Add<Text>("Gold", canvas.transform);
		game.textDiamon = Add<Text>("Diamon", canvas.transform);
		game.textBox = Add<Text>("TextBox", canvas.transform);
		// The text box and the alarm stay hidden until GameManager.SetTextBox or a TextManager
		// alarm shows them.
		game.textBox.gameObject.SetActive(false);
		texts.textAlarm = Add<Text>("Alarm", canvas.transform);
		texts.textAlarm.gameObject.SetActive(false);

		GameObject rocket = Root("Rocket");
		game.rocket = rocket.transform;
		GameObject radar = Root("Radar");
		game.radarManager = radar.AddComponent<RadarManager>();
		radarArrows = new[] { "ArrowGold", "ArrowOil", "ArrowDiamon" }.Select(n => Child(n, radar.transform).transform).ToArray();
		foreach (Transform arrow in radarArrows)
			arrow.gameObject.SetActive(false);

		CreateObjectManager objects = Root("Objects").AddComponent<CreateObjectManager>();
		// The tests find the four groups by these names.
		objects.objectsGrp = new[] { "All", "Left", "Middle", "Right" }.Select(n => Child(n, objects.transform).transform).ToArray();
		Transform prefabs = Root("Prefabs").transform;
		objects.objItemDiamon = Child("ItemDiamon", prefabs, "Diamon");
		objects.objItemGold = Child("ItemGold", prefabs, "Gold");
		// Only the gold template carries a GoldManager, so only gold clones can be pulled toward
		// the rocket.
		objects.objItemGold.AddComponent<GoldManager>();
		objects.objItemOli = Child("ItemOli", prefabs, "Oli");
		objects.obj_ring = Child("Ring", prefabs, "Ring");
		objects.obj_cloud_pref = Child("CloudObstacle", prefabs, "Cloud");
		objects.objStone1 = Child("Stone1", prefabs, "Stone");
		objects.objStone2 = Child("Stone2", prefabs, "Stone");
		objects.objStone3 = Child("Stone3", prefabs, "Stone");
		objects.objUFO1 = Child("UFO1", prefabs, "UFO");
		objects.objUFO2 = Child("UFO2", prefabs, "UFO");
		objects.objUFO3 = Child("UFO3", prefabs, "UFO");
		objects.cloudPref = Child("Cloud", prefabs);
		objects.shine = Child("Shine", prefabs);
		objects.nebura = new[] { Child("Nebula1", prefabs), Child("Nebula2", prefabs) };

		GameObject ending = Root("Ending");
		ending.AddComponent<EndingManager>().animEnding = ending.AddComponent<Animator>();
		Root("Effect").AddComponent<EffectOff>();

		// Created last, so it is the last root to wake, after the managers it reads.
		BuildShop(Root("RocketManager").AddComponent<RocketManager>(), canvas.transform, rocket.transform);
		return prefabs;
	}

	static void BuildShop(RocketManager shop, Transform canvas, Transform rocket)
	{
		shop.rocketBoxColBase = rocket.gameObject.AddComponent<BoxCollider2D>();
		shop.fire = Child("Fire", rocket).transform;
		shop.rocketCam = new[] { Child("Cam", rocket) };
		shop.rocketSprite = new RocketManager.RcoketSprite[7];
		shop.rocketBoxCols = new BoxCollider2D[7];
		for (int i = 0; i < 7; i++) {
			Transform body = Child("Rocket" + i, rocket).transform;
			shop.rocketBoxCols[i] = body.gameObject.AddComponent<BoxCollider2D>();
			// Each rocket body gets its own collider size: i = 3 gives size (1.6, 3.5) and offset
			// (0, 0.3).
			shop.rocketBoxCols[i].size = new Vector2(1 + 0.2f * i, 2 + 0.5f * i);
			shop.rocketBoxCols[i].offset = new Vector2(0, 0.1f * i);
			shop.rocketSprite[i] = new RocketManager.RcoketSprite {
				rocketObj = body.gameObject,
				sprHull = Add<SpriteRenderer>("Hull", body),
				sprArmor = Add<SpriteRenderer>("Armor", body),
				sprEngine = Add<SpriteRenderer>("Engine", body),
				sprWingsL = Add<SpriteRenderer>("WingsL", body),
				sprWingsR = Add<SpriteRenderer>("WingsR", body),
			};
		}
		shop.spHull = Sprites("hull_", 70);
		shop.spArmor = Sprites("armor_", 70);
		shop.spEngine = Sprites("engine_", 70);
		shop.spWings = Sprites("wings_", 70);

		// One slot a part and item, in the order of RocketManager's SELECT_ values, named as its button.
		Transform ui = Child("Shop", canvas).transform;
		string[] slots = { "HULL", "ARMOR", "WINGS", "ENGINE", "OLITANK", "EARNINGS", "BOOSTERS", "ITEM1", "RADAR", "ITEM3" };
		Slider[] sliders = new Slider[slots.Length];
		Text[] levels = new Text[slots.Length];
		shop.lvUI = new GameObject[slots.Length];
		shop.buyBtn = new GameObject[slots.Length];
		shop.textMax = new GameObject[slots.Length];
		shop.textBuyCost = new Text[7];
		shop.objBuys = new GameObject[7];
		shop.btnBuys = new Button[7];
		shop.textItemBuy = new Text[3];
		for (int i = 0; i < slots.Length; i++) {
			Transform slot = Child(slots[i], ui).transform;
			shop.lvUI[i] = Child("LV", slot);
			// Slots 4 to 6 (OLITANK, EARNINGS, BOOSTERS) show their level as text, the others as a
			// slider, so sliders[4..6] and the other entries of levels stay null.
			if (i >= 4 && i <= 6)
				levels[i] = shop.lvUI[i].AddComponent<Text>();
			else
				sliders[i] = shop.lvUI[i].AddComponent<Slider>();
			Text cost = Add<Text>("Buy", slot);
			shop.buyBtn[i] = cost.gameObject;
			// The first seven slots are upgrades with a cost text, object and button; the last
			// three put their cost text in textItemBuy, so RADAR (i = 8) fills textItemBuy[1].
			if (i < 7) {
				shop.textBuyCost[i] = cost;
				shop.objBuys[i] = cost.gameObject;
				shop.btnBuys[i] = cost.gameObject.AddComponent<Button>();
			} else {
				shop.textItemBuy[i - 7] = cost;
			}
			shop.textMax[i] = Child("Max", slot);
		}
		shop.sliderHull = sliders[0];
		shop.sliderArmor = sliders[1];
		shop.sliderWings = sliders[2];
		shop.sliderEngine = sliders[3];
		shop.textUpgradeOliTank = levels[4];
		shop.textUpgradeEarnings = levels[5];
		shop.textUpgradeBoosters = levels[6];
		shop.sliderItem1 = sliders[7];
		shop.sliderRadar = sliders[8];
		shop.sliderItem3 = sliders[9];

		// The rocket's buy (with its price), use and locked buttons.
		Transform buyUse = Child("BuyUse", ui).transform;
		shop.btnBuyUse = new[] { "BuyRocket", "UseRocket", "Locked" }.Select(name => {
			GameObject button = Child(name, buyUse);
			button.AddComponent<Image>();
			button.AddComponent<Button>();
			GameObject label = Child("Label", button.transform);
			// Labels read "BUY", "USE" and "LOCKED".
			label.AddComponent<Text>().text = name.Replace("Rocket", "").ToUpperInvariant();
			label.AddComponent<Outline>();
			label.AddComponent<Outline>();
			return button;
		}).ToArray();

		Transform upMax = Child("UpMax", ui).transform;
		shop.imageUpMax = Enumerable.Range(0, 7).Select(i => Add<Image>("UpMax" + i, upMax)).ToArray();
		shop.sprUpMaxOn = Sprites("upmax_on_", 7);
		shop.sprUpMaxOff = Sprites("upmax_off_", 7);

		Transform packs = Child("Packs", ui).transform;
		shop.textGoldBuy = new Text[2];
		shop.textGoldGet = new Text[2];
		shop.textDiamonBuy = new Text[2];
		shop.textDiamonGet = new Text[2];
		// Builds GOLD1, GOLD2, DIAMON1 and DIAMON2, each with its own "Cost" and "Get" children.
		for (int i = 0; i < 2; i++) {
			Transform gold = Child("GOLD" + (i + 1), packs).transform;
			shop.textGoldBuy[i] = Add<Text>("Cost", gold);
			shop.textGoldGet[i] = Add<Text>("Get", gold);
			Transform diamon = Child("DIAMON" + (i + 1), packs).transform;
			shop.textDiamonBuy[i] = Add<Text>("Cost", diamon);
			shop.textDiamonGet[i] = Add<Text>("Get", diamon);
		}
	}
}
