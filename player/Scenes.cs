// The host's part of the game: each scene built in code, with only the objects and inspector values
// that the scripts look up. Art is a blank placeholder named after its field.
using System;
using System.Linq;
using UnityEngine;

public static class Scenes {
	public static void Register() {
		Engine.scenes["Menu"] = Menu;
		Engine.scenes["Intro"] = Intro;
		Engine.scenes["Info"] = Info;
		Engine.scenes["Table"] = Table;
		Engine.scenes["LoadingLevel"] = LoadingLevel;
		Engine.scenes["Terrain"] = Terrain;
		for (int n = 1; n <= 10; n++) {
			// Copies the loop counter so each lambda keeps its own level; capturing n would make
			// every entry load level 11.
			int level = n;
			Engine.scenes["Level_" + n] = () => Level(level);
		}
		Engine.scenes["Level_41"] = BonusLevel;
	}

	private static GameObject Obj(string name, string tag = "Untagged", float x = 0, float y = 0, float z = 0) {
		GameObject o = new GameObject(name);
		o.tag = tag;
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	private static GameObject Child(GameObject parent, string name, string tag, float x, float y, float z) {
		GameObject o = Obj(name, tag);
		o.transform.parent = parent.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	private static GameObject Box(GameObject o, float sx, float sy, float sz, string material) {
		o.transform.localScale = new Vector3(sx, sy, sz);
		o.AddComponent<Collider>();
		Show(o, material);
		return o;
	}

	private static Renderer Show(GameObject o, string material) {
		Renderer r = o.AddComponent<Renderer>();
		r.material = new Material(material);
		return r;
	}

	private static Rigidbody Body(GameObject o, float mass, bool gravity) {
		Rigidbody rb = o.AddComponent<Rigidbody>();
		rb.mass = mass;
		rb.useGravity = gravity;
		return rb;
	}

	private static Texture2D Tex(string name) {
		// Only the name matters, since the GUI records name a texture by its name.
		return new Texture2D(1, 1) { name = name };
	}

	private static Texture2D[] Texs(string name, int count) {
		// Numbered from 1: Texs("wobbyColor", 5) gives wobbyColor1 to wobbyColor5.
		return Enumerable.Range(1, count).Select(i => Tex(name + i)).ToArray();
	}

	private static GUISkin Skin(string name) {
		return new GUISkin { name = name };
	}

	/// <summary>Every scene has a main camera: the sounds are played where it stands.</summary>
	private static GameObject MainCamera() {
		GameObject o = Obj("MainCamera", "MainCamera");
		o.AddComponent<Camera>();
		return o;
	}

	private static GUIText Text(string name) {
		// Tagged with its own name, so it is found both by Find and by FindGameObjectWithTag.
		return Obj(name, name).AddComponent<GUIText>();
	}

	private static GUITexture Picture(string name, bool enabled) {
		GUITexture t = Obj(name, name).AddComponent<GUITexture>();
		t.texture = Tex(name);
		t.enabled = enabled;
		return t;
	}

	private static void Menu() {
		MainCamera();
		Menu menu = Obj("Menu").AddComponent<Menu>();
		menu.myMenuSkin = Skin("myMenuSkin");
		menu.background_bw = Tex("background_bw");
	}

	private static void Intro() {
		MainCamera();
		Text("Text");
		Obj("background", "background").AddComponent<GUITexture>();
		Obj("Intro").AddComponent<Intro>().backgrounds = Texs("background", 6);
	}

	private static void Info() {
		MainCamera();
		Info info = Obj("Info").AddComponent<Info>();
		info.infoSkin = Skin("infoSkin");
		info.cageStage0 = Tex("cageStage0");
		info.cageStage1 = Tex("cageStage1");
		info.cageStage2 = Tex("cageStage2");
		info.cageStage3 = Tex("cageStage3");
		info.picWood = Tex("picWood");
		info.picStone = Tex("picStone");
		info.picMetal = Tex("picMetal");
		info.noSeal = Tex("noSeal");
		info.oneSeal = Tex("oneSeal");
		info.twoSeals = Tex("twoSeals");
		info.threeSeals = Tex("threeSeals");
	}

	private static void Table() {
		MainCamera();
		Table table = Obj("Table").AddComponent<Table>();
		table.normalSkin = Skin("normalSkin");
		table.wobbiesSkin = Skin("wobbiesSkin");
		table.wobbyColor = Texs("wobbyColor", 5);
		table.wobbyColorShine = Texs("wobbyColorShine", 5);
		table.wobbybw = Texs("wobbybw", 5);
		table.wobbybwShine = Texs("wobbybwShine", 5);
		table.bildExit = Tex("bildExit");
		table.bildInfo = Tex("bildInfo");
		table.table = Tex("table");
		table.sealColor = Tex("sealColor");
		table.sealBlack = Tex("sealBlack");
		table.seal = Tex("seal");
		table.oneArrow = Tex("oneArrow");
		table.twoArrows = Tex("twoArrows");
		table.threeArrows = Tex("threeArrows");
		table.blueBorder = Tex("blueBorder");
	}

	private static void LoadingLevel() {
		MainCamera();
		Text("Text");
		Text("tipp");
		Obj("dontDestroy", "dontDestroy");
		Obj("LoadingLevel").AddComponent<LoadingLevel>();
	}

	/// <summary>The landscape around the cage: camera, cannon 14 units out, controls, texts, sky and ground.</summary>
	private static void Terrain() {
		MyCamera myCamera = MainCamera().AddComponent<MyCamera>();
		GameObject cannon = Obj("cannon", "cannon", 14, 0.5f, 0);
		Cannon script = cannon.AddComponent<Cannon>();
		script.myCamera = myCamera;
		// Child positions are relative to the cannon at (14, 0.5, 0), so the muzzle stands at (14,
		// 1.1, 0).
		script.Rohr = Child(cannon, "Rohr", "Untagged", 0, 0.3f, 0);
		Show(script.Rohr, "Rohr");
		script.ShootPosition = Child(cannon, "muzzle", "Untagged", 0, 0.6f, 0);
		script.ShootPosition.AddComponent<ParticleSystem>();
		Picture("joystick", true).gameObject.AddComponent<Joystick>().myCamera = myCamera;
		GUIBalls balls = Obj("GUIBalls", "GUIBalls").AddComponent<GUIBalls>();
		balls.myCamera = myCamera;
		balls.ballDark = Tex("ballDark");
		balls.ballLight = Tex("ballLight");
		GUIShoot shoot = Picture("GUIShoot", true).gameObject.AddComponent<GUIShoot>();
		shoot.scriptKamera = myCamera;
		shoot.bildAnzeigeSchussFront = Tex("bildAnzeigeSchussFront");
		shoot.bildAnzeigeSchussPrevious = Tex("bildAnzeigeSchussPrevious");
		Text("bannerText");
		Text("statsText");
		Text("loading");
		Picture("bannerTexture", true);
		Obj("texture", "texture").AddComponent<GUITexture>();
		// The stats background and the three seals start hidden.
		Picture("statsBackground", false);
		for (int i = 1; i <= 3; i++) {
			Picture("seal" + i, false);
		}
		foreach (string name in new[] { "rainbow", "sun", "skybox", "cloud1", "cloud2" }) {
			Show(Obj(name, name, 0, 40, 0), name);
		}
		Obj("Sky").AddComponent<Sky>();
		// A box 1 unit high centred at y = -0.5, so the grass top lies at y = 0.
		Box(Obj("ground", "Untagged", 0, -0.5f, 0), 200, 1, 200, "grass");
		GameObject laub = Obj("laub", "Untagged", -20, 1, 3);
		Show(laub, "laub");
		laub.AddComponent<BillboardLaub>();
		Obj("FpsCounter").AddComponent<FpsCounter>();
	}

	/// <summary>Levels 1-5 are the tutorials; 7-9 add a moving obstacle and 10 a decoy cage.</summary>
	private static void Level(int n) {
		GameObject castle = Obj("Castle", "Castle");
		if (n == 1) {
			castle.AddComponent<ProcessTut1>().arrow = Tex("arrow");
		} else if (n <= 5) {
			// Levels 2 to 5 look their script up by name, ProcessTut2 to ProcessTut5 in the
			// Assembly-CSharp assembly, so renaming either the classes or the assembly breaks
			// these levels.
			castle.AddComponent(Type.GetType("ProcessTut" + n + ", Assembly-CSharp"));
		} else {
			castle.AddComponent<ProcessLvl>();
		}
		GameObject cage = Cage("Target", "Target", 0);
		Target target = cage.AddComponent<Target>();
		target.meshes = new[] { new Mesh { name = "cage" }, new Mesh { name = "cageBroken" } };
		target.materialsRusty = new Material("rusty");
		target.railings = Railings(cage);
		target.cover = Cover(cage);
		// Fifteen materials in this order: wobbyArm1-5, wobbyBodyBroken1-5, wobbyBody1-5; index 5
		// is wobbyBodyBroken1.
		target.materialsWobby = new[] { "wobbyArm", "wobbyBodyBroken", "wobbyBody" }.SelectMany(m => Enumerable.Range(1, 5).Select(i => new Material(m + i))).ToArray();
		GameObject wobby = Obj("wobby", "wobby", 0, 1, 0);
		wobby.AddComponent<Animation>();
		Show(Child(wobby, "wobbyBody", "wobbyBody", 0, 0, 0), "wobbyBody");
		Show(Child(wobby, "wobbyArmLeft", "wobbyArmLeft", 0, 0, 0.3f), "wobbyArm");
		Show(Child(wobby, "wobbyArmRight", "wobbyArmRight", 0, 0, -0.3f), "wobbyArm");
		Balls();
		// All four points lie at x = 5 to 9, between the cannon at x = 14 and the cage at x = 0; a
		// and b are 4 units to either side.
		Vector3 a = new Vector3(7, 1, -4), b = new Vector3(7, 1, 4), c = new Vector3(9, 1, 0), d = new Vector3(5, 1, 0);
		if (n == 7) {
			MoveLinearBetween2Points m = Obstacle().AddComponent<MoveLinearBetween2Points>();
			m.startPoint = a;
			m.endPoint = b;
			m.timeToMove = 4;
		} else if (n == 8) {
			MoveLinearBetween3Points m = Obstacle().AddComponent<MoveLinearBetween3Points>();
			m.startPoint = a;
			m.middlePoint = c;
			m.endPoint = b;
			m.timeToMove = 6;
		} else if (n == 9) {
			MoveLinearBetween4Points m = Obstacle().AddComponent<MoveLinearBetween4Points>();
			m.startPoint = a;
			m.middlePoint = c;
			m.middlePoint2 = b;
			m.endPoint = d;
			m.timeToMove = 8;
		} else if (n == 10) {
			// The decoy stands 4 units aside, untagged and under another name, so lookups of
			// "Target" by name or tag find only the real cage.
			GameObject decoy = Cage("TargetFake", "Untagged", -4);
			TargetFake fake = decoy.AddComponent<TargetFake>();
			fake.meshes = new[] { new Mesh { name = "cage" }, new Mesh { name = "cageBent" }, new Mesh { name = "cageBroken" } };
			fake.materialsGridBar = new[] { new Material("gridBar"), new Material("gridBarBent") };
			fake.railings = Railings(decoy);
			fake.cover = Cover(decoy);
		}
	}

	/// <summary>A 2-unit cage standing on the ground, asleep until a hit wakes it.</summary>
	private static GameObject Cage(string name, string tag, float z) {
		GameObject cage = Obj(name, tag, 0, 1, z);
		cage.transform.localScale = new Vector3(2, 2, 2);
		Show(cage, "cage");
		Body(cage, 5, true);
		// A fresh mesh that only shares the name "cage"; the tests read this name to tell an
		// intact cage from a broken one.
		cage.AddComponent<MeshCollider>().sharedMesh = new Mesh { name = "cage" };
		return cage;
	}

	private static GameObject[] Railings(GameObject cage) {
		return Enumerable.Range(1, 4).Select(i => {
			// One railing per corner: 1 at (-0.9, -0.9), 2 at (0.9, -0.9), 3 at (-0.9, 0.9), 4 at
			// (0.9, 0.9) in x and z.
			GameObject r = Child(cage, "railing" + i, "Untagged", i % 2 == 0 ? 0.9f : -0.9f, 0.45f, i > 2 ? 0.9f : -0.9f);
			r.transform.localScale = new Vector3(0.1f, 0.45f, 0.1f);
			Show(r, "railing");
			return r;
		}).ToArray();
	}

	private static GameObject Cover(GameObject cage) {
		GameObject cover = Child(cage, "cover", "Untagged", 0, 1, 0);
		Show(cover, "cover");
		return cover;
	}

	private static GameObject Obstacle() {
		return Box(Obj("obstacle"), 0.5f, 2, 1.5f, "wood");
	}

	/// <summary>The balls Schuss1-3, parked below the ground, asleep and without gravity.</summary>
	private static void Balls() {
		for (int i = 1; i <= 3; i++) {
			// Each ball has its own spot: Schuss1 at (20, -10, 2), Schuss3 at (20, -10, 6).
			GameObject ball = Box(Obj("Schuss" + i, "Untagged", 20, -10, i * 2), 0.3f, 0.3f, 0.3f, "ball");
			Body(ball, 1, false);
			ball.AddComponent<ParticleSystem>();
			ball.AddComponent<Halo>();
			ball.AddComponent<Bullet>();
		}
	}

	/// <summary>The bonus castle: 28 pieces stacked above y = 1.2 within |x| &lt;= 1, asleep until hit.</summary>
	private static void BonusLevel() {
		GameObject castle = Obj("Castle", "Castle", 0, 0.6f, 0);
		Show(castle, "stone");
		castle.AddComponent<ProcessBonusLevel>();
		castle.AddComponent<GUIBonusLevel>();
		// Here the target is a bare marker at (0, 2, 0), with no cage and no Target script.
		Obj("Target", "Target", 0, 2, 0);
		for (int i = 0; i < 28; i++) {
			// Four columns at x = -0.6, -0.2, 0.2, 0.6 and seven rows from y = 1.4 to 3.8; i / 4
			// must stay an integer division, so piece6 (i = 5) sits at (-0.2, 1.8).
			GameObject piece = Box(Obj("piece" + (i + 1), "Untagged", -0.6f + i % 4 * 0.4f, 1.4f + i / 4 * 0.4f, 0), 0.4f, 0.4f, 0.4f, "wood");
			Body(piece, 0.1f, true);
			piece.AddComponent<ObjectBonusLevel>();
		}
		Balls();
	}
}
