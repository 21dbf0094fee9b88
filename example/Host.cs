// The example host: the rest of the engine's part. It builds each scene's objects as the game's
// scenes would hold them (art is a blank placeholder), turns typed commands into touches, tilt and
// keys, runs the frames and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
	/// <summary>
	/// Maps an element's name to the screen point of the touch the host put down for it. Release
	/// finds the touch again by that point, so each name holds at most one host finger at a time.
	/// </summary>
	static Dictionary<string, Vector2> fingers = new Dictionary<string, Vector2>();

	public static void Start ()
	{
		// Forgets the fingers of an earlier run before Engine.Start builds scene 0 through Build.
		fingers.Clear();
		Engine.Start(Build, 0);
	}

	public static void Command (string line)
	{
		// Splitting with RemoveEmptyEntries lets extra spaces between words do no harm, and a
		// blank line returns at once. Arguments are read by position without a count check, so a
		// command given fewer words than it reads throws.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0])
		{
			// A tap is a one-tap press held for 0.1 s, which is 5 frames at 0.02 s, and then
			// lifted. If the element is not on the screen, no frames run and nothing is lifted.
			case "tap": if (Press(w[1], 1, 0)) { Wait(0.1f); Release(w[1]); } break;
			// Tap count defaults to 1 and the offset to 0. For example, "press GyroAccel 2 0.5"
			// puts a two-tap finger halfway between the button's centre and its right edge. The
			// finger stays down across frames until a release or another press of the same name.
			case "press": Press(w[1], w.Length > 2 ? int.Parse(w[2]) : 1, w.Length > 3 ? Number(w[3]) : 0); break;
			case "release": Release(w[1]); break;
			// Only the x axis of the acceleration is set; y and z become 0. The value stays until
			// the next tilt.
			case "tilt": Input.acceleration = new Vector3(Number(w[1]), 0, 0); break;
			// Whatever words follow "key", only Escape is added to the keys down.
			case "key": Input.keysDown.Add(KeyCode.Escape); break;
			// OnApplicationFocus goes to the scripts of every live object, with the parsed true or
			// false.
			case "focus": Engine.Focus(bool.Parse(w[1])); break;
			case "wait": Wait(Number(w[1])); break;
			case "show": Show(); break;
			// The remaining words are joined again, so a name with a space such as "Main Camera"
			// can be found. When no object has the name, the null-conditional leaves nothing
			// printed after "at".
			case "where": string name = string.Join(" ", w.Skip(1)); Console.WriteLine(name + " at " + GameObject.Find(name)?.transform.position); break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	static void Wait (float seconds)
	{
		// The frame count is seconds over frameTime, rounded: 1 s gives 50 frames. Math.Round
		// rounds halves to even, so 0.01 s gives Round(0.5) = 0 and no frame runs.
		for (int i = 0; i < Math.Round(seconds / Engine.frameTime); i++) Engine.Frame();
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse with a dot whatever the machine's locale is.
	/// </summary>
	static float Number (string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>A finger down on the element's centre, moved by x of its half width.</summary>
	static bool Press (string name, int taps, float x)
	{
		GameObject g = GameObject.Find(name);
		// Only the centre is tested. The logo, at x -0.5, therefore can never be pressed.
		if (g == null || !OnScreen(g))
		{
			Console.WriteLine(name + " is not on the screen");
			return false;
		}
		// Lifting any earlier finger of this name first keeps a repeated press from leaving two
		// touches on the element.
		Release(name);
		fingers[name] = Spot(g, x);
		// The touch is added in its Began phase with the requested tap count, and it stays in
		// Input.touches until Release removes it.
		Input.touches.Add(new Touch { position = fingers[name], tapCount = taps, phase = TouchPhase.Began });
		return true;
	}

	static Vector2 Spot (GameObject g, float x)
	{
		// For a GUITexture, x shifts the point along the width: r.x + r.width * (1 + x) / 2 is the
		// left edge at -1, the centre at 0 and the right edge at 1. With an 800-wide screen, a
		// 0.1-wide button at 0.9 spans 680 to 760, so x = 0.5 gives 740. Ago_joystickC reads that
		// back as (740 - 680) / 80 * 2 - 1 = 0.5.
		if (g.GetComponent<GUITexture>() is GUITexture t)
		{
			Rect r = t.GetScreenRect();
			return new Vector2(r.x + r.width * (1 + x) / 2, r.y + r.height / 2);
		}
		// Anything without a GUITexture, such as a GUIText, takes its position as a fraction of
		// the screen, and x is ignored.
		return new Vector2(g.transform.position.x * Screen.width, g.transform.position.y * Screen.height);
	}

	static bool OnScreen (GameObject g)
	{
		Vector2 p = Spot(g, 0);
		// The edges count as on the screen. Because only the centre is tested, a half-visible
		// element counts as shown.
		return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
	}

	static void Release (string name)
	{
		// Touches are matched by position, so a touch of another element at the same point is
		// removed as well. GyroAccel and GyroAccelAn, for example, share one box.
		if (fingers.Remove(name, out Vector2 p)) Input.touches.RemoveAll(t => t.position.x == p.x && t.position.y == p.y);
	}

	static void Show ()
	{
		// Texts are listed only when enabled, non-empty and centred on the screen. Textures are
		// listed by name when enabled and on the screen.
		Console.WriteLine("scene " + Application.loadedLevel);
		foreach (GUIText t in Object.FindObjectsOfType<GUIText>().Where(t => t.enabled && t.text.Length > 0 && OnScreen(t.gameObject)))
			Console.WriteLine(t.name + ": " + t.text);
		Console.WriteLine("shown: " + string.Join(", ", Object.FindObjectsOfType<GUITexture>().Where(t => t.enabled && OnScreen(t.gameObject)).Select(t => t.name)));
	}

	static void Build (int level)
	{
		// Level 0 is the garage, 1 the menu and 5 AntiStress. Every other number builds a race, in
		// which Race treats 3 as the timed mode and 4 as the bike.
		if (level == 0) Garage();
		else if (level == 1) Menu();
		else if (level == 5) AntiStress();
		else Race(level);
	}

	static GameObject Obj (string name, string tag = "Untagged", GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name) { tag = tag };
		// The parent is set before localPosition, so x, y and z are an offset from the parent when
		// there is one.
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static GameObject Prefab (GameObject g)
	{
		// The template and its children leave the scene before Load awakens objects. Their scripts
		// therefore get no Awake or Update, and they serve only as originals for Instantiate.
		Engine.Prefab(g);
		return g;
	}

	static GUIText Text (string name, float x, float y, string text = "", string tag = "Untagged")
	{
		GUIText t = Obj(name, tag, null, x, y).AddComponent<GUIText>();
		t.text = text;
		return t;
	}

	static GUITexture Tex (string name, float x, float y, float w = 0.1f, float h = 0.1f, GameObject parent = null, string tag = "Untagged")
	{
		GameObject g = Obj(name, tag, parent, x, y);
		// The scale is the texture's width and height as fractions of the screen, which
		// GetScreenRect turns into pixels.
		g.transform.localScale = new Vector3(w, h, 1);
		return g.AddComponent<GUITexture>();
	}

	static Ago_joystickC Button (string name, float x, float y, bool on = true, float w = 0.1f, float h = 0.1f, GameObject parent = null)
	{
		Ago_joystickC j = Tex(name, x, y, w, h, parent).gameObject.AddComponent<Ago_joystickC>();
		// A disabled Ago_joystickC gets neither Start nor Update from the engine. Until some
		// script enables it, its tapCount and position stay 0 whatever touches it.
		j.enabled = on;
		return j;
	}

	static AudioSource Audio (string name, string tag = "Untagged") { return Obj(name, tag).AddComponent<AudioSource>(); }

	static BoxCollider Box (GameObject g, float x, float y, float z)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		return box;
	}

	static void Garage ()
	{
		rotateScn1 g = Obj("garage").AddComponent<rotateScn1>();
		// The garage's buttons are built disabled, so touching them has no effect through
		// Ago_joystickC until they are enabled.
		g.Destr = Button("Destr", 0.9f, 0.5f, false);
		g.Sinistr = Button("Sinistr", 0.1f, 0.5f, false);
		g.Starter = Button("Starter", 0.9f, 0.1f, false);
		g.Modifica = Button("Modifica", 0.7f, 0.1f, false);
		g.rubaSoldi = Button("rubaSoldi", 0.8f, 0.9f, false);
		g.lucchettoJoy = Button("lucchetto", 0.5f, 0.3f, false);
		g.lucchetto = g.lucchettoJoy.gameObject;
		// The group sits at x -1, which puts its two buttons at world x -0.6 and -0.4. While the
		// group stays there, Show and Press treat them as off the screen.
		g.gruppoConferma = Obj("gruppoConferma", x: -1);
		g.tastoSI = Button("tastoSI", 0.4f, 0.5f, parent: g.gruppoConferma);
		g.tastoNO = Button("tastoNO", 0.6f, 0.5f, parent: g.gruppoConferma);
		g.logo = Tex("logo", -0.5f, 0.7f).gameObject;
		// A black texture one screen wide and high, centred, which covers the whole screen.
		g.Nero = Tex("Nero", 0.5f, 0.5f, 1, 1);
		g.Nero.color = Color.black;
		g.oggettiROT = new List<Transform> { Obj("oggettiROT").transform };
		// Eight car templates, car0 to car7, all kept out of the scene by Prefab.
		g.TutteCarPrefab = Enumerable.Range(0, 8).Select(i => Prefab(Obj("car" + i))).ToList();
		g.cambio = Audio("cambio");
		g.comprato = Audio("comprato");
		g.next = Audio("next");
		g.errore = Audio("errore");
		g.soldiModObj = Tex("soldiModObj", 0.65f, 0.2f).gameObject;
		g.scrittaSoldiInCassa = Text("scrittaSoldiInCassa", 0.6f, 0.9f);
		g.scrittaSoldiInCassa.color = Color.black;
		g.costoModif = Text("costoModif", 0.75f, 0.2f);
		g.ScrittUpgradeCar = Text("ScrittUpgradeCar", 0.7f, 0.25f);
		g.costoMacchin = Text("costoMacchin", 0.5f, 0.2f);
		// The three thin rectangles share one x and are stacked 0.05 apart in y.
		g.RettangFrenata = Tex("RettangFrenata", 0.3f, 0.8f, 0.01f, 0.02f).transform;
		g.RettangAcceller = Tex("RettangAcceller", 0.3f, 0.75f, 0.01f, 0.02f).transform;
		g.Rettangmanovra = Tex("Rettangmanovra", 0.3f, 0.7f, 0.01f, 0.02f).transform;
		g.LittlePresent = Tex("LittlePresent", 0.5f, 0.5f).gameObject;
		// LittlePresent starts inactive, so neither Show nor the engine's frame loop reaches it.
		g.LittlePresent.SetActive(false);
	}

	static void Menu ()
	{
		GestoreSceltaQuadro m = Obj("menu").AddComponent<GestoreSceltaQuadro>();
		// A blank texture, used only as a value for the share call.
		m.shareTexture = new Texture2D();
		m.soldi = Text("soldi", 0.5f, 0.9f);
		m.soldi.color = Color.black;
		m.noLim = Button("noLim", 0.2f, 0.6f, false);
		m.DueMinut = Button("DueMinut", 0.4f, 0.6f, false);
		m.Moto = Button("Moto", 0.6f, 0.6f, false);
		m.AntiStress = Button("AntiStress", 0.8f, 0.6f, false);
		m.Garag = Button("Garag", 0.2f, 0.3f, false);
		m.googl = Button("googl", 0.4f, 0.3f, false);
		m.Leaderb = Button("Leaderb", 0.6f, 0.3f, false);
		m.Achievem = Button("Achievem", 0.8f, 0.3f, false);
		// JoyInvite is the only menu button built enabled.
		m.JoyInvite = Button("JoyInvite", 0.5f, 0.1f);
		m.nextA = Audio("nextA");
		m.errore = Audio("errore");
		Achievements();
	}

	static void Achievements ()
	{
		GestLeadAchiev a = Obj("GestoreLeadAchiev", "GestoreLeadAchiev").AddComponent<GestLeadAchiev>();
		// Order matters: GestLeadAchiev indexes these by board number 0 to 4. The eight
		// achievement ids serve numbers 0 to 7, and any other number is out of range.
		a.idLeaderboard = new[] { "noLimit", "twoMinutes", "bike", "carTopSpeed", "bikeTopSpeed" };
		a.idAchievement = Enumerable.Range(0, 8).Select(i => "achievement" + i).ToArray();
	}

	static void Race (int level)
	{
		// Level 4 is the bike race, which changes the player objects, adds a bike camera and the
		// wheelie hint.
		bool moto = level == 4;
		Achievements();
		// Each Gyro button is built at the same point and size as its An twin below, so one touch
		// there lands on both buttons at once.
		Ago_joystickC accel = Button("GyroAccel", 0.9f, 0.15f, h: 0.25f), fren = Button("GyroFreno", 0.75f, 0.15f, h: 0.25f);
		Ago_joystickC wheel = Button("SterzoAn", 0.2f, 0.25f, w: 0.3f, h: 0.4f);
		Ago_joystickC accelAn = Button("GyroAccelAn", 0.9f, 0.15f, h: 0.25f), frenAn = Button("GyroFrenoAn", 0.75f, 0.15f, h: 0.25f);
		Ago_joystickC left = Button("NoGyroSx", 0.1f, 0.15f, h: 0.25f), right = Button("NoGyroDx", 0.25f, 0.15f, h: 0.25f);
		// A full-screen texture, found by its "nero" tag rather than by a field.
		Tex("nero", 0.5f, 0.5f, 1, 1, tag: "nero");

		HudCar hud = Obj("hudCarObj").AddComponent<HudCar>();
		hud.textureComboX = Tex("textureComboX", -0.17f, 0.6f);
		hud.textComboX = Text("textComboX", -0.32f, 0.6f, "Combo!");
		hud.note = Tex("note", 0.95f, 0.9f);
		hud.Pause = Tex("Pause", 0.85f, 0.9f);
		hud.CamerTst = Tex("CamerTst", 0.75f, 0.9f);
		// noteon and note.texture are one and the same Texture object, while noteoff is a
		// different one.
		hud.noteon = hud.note.texture = new Texture();
		hud.noteoff = new Texture();
		hud.BtnResume = Text("BtnResume", 0.5f, 0.85f);
		hud.BtnControll = Text("BtnControll", 0.5f, 0.7f);
		hud.BtnGarage = Text("BtnGarage", 0.5f, 0.55f);
		hud.BtnLeadreb = Text("BtnLeadreb", 0.5f, 0.4f);
		hud.BtnAchievm = Text("BtnAchievm", 0.5f, 0.25f);
		hud.BtnExit = Text("BtnExit", 0.5f, 0.1f);
		hud.musicGest = Obj("musicGest").AddComponent<MusicaSottofondo>();
		// Three AudioSources on one object, each assigned to its own field.
		hud.musicGest.canzone1 = hud.musicGest.gameObject.AddComponent<AudioSource>();
		hud.musicGest.canzone2 = hud.musicGest.gameObject.AddComponent<AudioSource>();
		hud.musicGest.canzone3 = hud.musicGest.gameObject.AddComponent<AudioSource>();

		MostraPubblicita pub = Obj("pubblic", "pubblic").AddComponent<MostraPubblicita>();
		pub.bannerLead = pub.gameObject.AddComponent<AndroidAdMobBanner>();
		pub.bannerInterst = pub.gameObject.AddComponent<AndroidAdMobBannerInterstitial>();

		GestoreRisultato ris = Obj("GestorRisulta", "GestorRisulta").AddComponent<GestoreRisultato>();
		ris.rettangoloCalcolo = Tex("rettangoloCalcolo", 0.5f, 0.55f, 0.6f, 0.5f).gameObject;
		ris.logoSoldi = Tex("logoSoldi", 0.25f, 0.75f).gameObject;
		ris.riavvia = Button("riavvia", 0.5f, 0.2f);
		ris.riavviaObj = ris.riavvia.gameObject;
		ris.RestartScrObj = Text("RestartScrObj", 0.5f, 0.28f, "Restart").gameObject;
		ris.accel = accel;
		ris.fren = fren;
		ris.ScrCalcoloSoldiDiviso = Tex("ScrCalcoloSoldiDiviso", 0.75f, 0.44f).gameObject;
		ris.ScrCalcoloSoldiDiviso2 = Tex("ScrCalcoloSoldiDiviso2", 0.75f, 0.36f).gameObject;
		ris.YourScoreis = Text("YourScoreis", 0.5f, 0.75f);
		ris.ScrScoreOnly = Text("ScrScoreOnly", 0.5f, 0.68f);
		ris.ScrCalcSoloHiVel = Text("ScrCalcSoloHiVel", 0.5f, 0.6f);
		ris.ScrCalcSorpas = Text("ScrCalcSorpas", 0.5f, 0.52f);
		ris.ScrCalcoloSoldi = Text("ScrCalcoloSoldi", 0.5f, 0.44f);

		GUIText record = Text("RecordUI", 0.1f, 0.95f), score = Text("ScoreUI", 0.1f, 0.9f), combo = Text("ComboUI", 0.1f, 0.8f);
		GUIText punti = Text("PuntiComboUI", 0.1f, 0.75f), speed = Text("VelocUI", 0.1f, 0.85f), maxSpeed = Text("VelocRecUI", 0.3f, 0.95f);
		// The timer text exists only in level 3, the same level that sets Modalit2Minut on each
		// player.
		if (level == 3) Text("timer", 0.5f, 0.95f, tag: "timer");

		CalnerioGestoreCar road = Obj("AgoTrafficGest", "AgoTrafficGest").AddComponent<CalnerioGestoreCar>();
		road.levelStartPoint = Obj("levelStartPoint", z: -3).transform;
		GameObject segment = Obj("strada");
		// The two guardrails at x -1.15 and 1.15 are long boxes, each with its own AudioSource for
		// CntrScintilGuardR. They live inside the segment template and only collide once a copy is
		// in the scene.
		foreach (float side in new[] { -1.15f, 1.15f })
		{
			GameObject rail = Obj("guardrail", parent: segment, x: side, y: 0.1f);
			Box(rail, 0.2f, 0.5f, 3);
			rail.AddComponent<CntrScintilGuardR>().struscio = rail.AddComponent<AudioSource>();
		}
		Obj("asfalto", parent: segment).AddComponent<Renderer>();
		// The segment is made a template after its children are added, so Prefab marks the rails
		// and asphalt too.
		road.levelPart = Prefab(segment).transform;
		road.Obstacles = Enumerable.Range(0, 5).Select(i => Prefab(Obj("ostacolo" + i)).transform).ToArray();
		// The preload count is 4, one fewer than the five obstacle templates.
		road.obstaclesPreloadCount = 4;
		road.textureSt = new[] { new Texture(), new Texture(), new Texture() };

		Ago_GestTrafficoTutteAi traffic = Obj("GestoreTutte", "GestoreTutte").AddComponent<Ago_GestTrafficoTutteAi>();
		traffic.quantecar = 3;
		traffic.level = new List<Object>();
		traffic.GiocoMoto = moto;
		traffic.TutteCarPrefab = Enumerable.Range(0, 5).Select(i =>
		{
			GameObject t = Obj("trafficCar" + i, "AiCar");
			t.AddComponent<Rigidbody>();
			Box(t, 0.35f, 0.3f, 0.8f);
			// The trigger box is twice as wide as the solid one, a half width of 0.35 against
			// 0.175. A car coming from the side therefore reaches the trigger first and gets
			// OnTriggerEnter before any collision.
			Box(t, 0.7f, 0.3f, 0.8f).isTrigger = true;
			t.AddComponent<CalneRio_TrafficCarAi>().luceFreccia = Obj("luceFreccia", parent: t);
			return Prefab(t);
		}).ToList();

		GameObject ragdoll = Obj("ragdoll");
		Obj("Hips", parent: ragdoll).AddComponent<Rigidbody>();
		Prefab(ragdoll);
		// Each call builds one player car wired to the shared buttons, HUD texts, hud object and
		// ragdoll template. Every car shares them, and whichever car is active reads the same
		// controls.
		GameObject Player (string name)
		{
			GameObject car = Obj(name, "Player", x: 0.25f, y: 0.1f);
			car.AddComponent<Rigidbody>();
			// A flat box whose centre is 0.5 below the car, under the second, taller box.
			Box(car, 0.3f, 0.1f, 0.8f).center = new Vector3(0, -0.5f, 0);
			Box(car, 0.3f, 0.3f, 0.8f);
			for (int i = 0; i < 4; i++) car.AddComponent<AudioSource>();
			TrafficCarController c = car.AddComponent<TrafficCarController>();
			c.GyroAccel = accel; c.GyroFreno = fren; c.SterzoAn = wheel; c.GyroAccelAn = accelAn; c.GyroFrenoAn = frenAn; c.NoGyroSx = left; c.NoGyroDx = right;
			c.RecordUI = record; c.ScoreUI = score; c.ComboUI = combo; c.PuntiComboUI = punti; c.VelocUI = speed; c.VelocRecUI = maxSpeed;
			c.hudCarObj = hud; c.ragdoll = ragdoll; c.Modalit2Minut = level == 3; c.SonoMoto = moto; c.ResistenzaAria = 0.1f;
			car.AddComponent<collisPlayer>().TrafCarContr = c;
			car.AddComponent<velocitaANim>();
			// isKinematic keeps the physics step from moving the child by its velocity.
			Obj("coupeNer", "coupeNer", car).AddComponent<Rigidbody>().isKinematic = true;
			Obj("ombraAuto", parent: car, y: -0.1f).AddComponent<OmbraSeguente>().SeguiPerOmbra = car.transform;
			return car;
		}
		// The bike player is built but left out of Giocatore, so it stays active. Its rider child
		// is tagged motocicl.
		if (moto) Obj("motociclista", "motocicl", Player("moto"));
		traffic.Giocatore = moto ? new List<GameObject>() : Enumerable.Range(0, 8).Select(i => Player("auto" + i)).ToList();
		// The eight cars all start inactive. In the bike race the list is empty and nothing is
		// deactivated.
		traffic.Giocatore.ForEach(car => car.SetActive(false));

		foreach (string tag in new[] { "SgommataFumSX", "SgommataSX", "SgommataFumDX", "SgommataDX", "ParticleDestr" })
			Obj(tag, tag).AddComponent<ParticleSystem>();
		Audio("SuonoSgom", "SuonoSgom");
		Audio("urloman", "urloman");

		GameObject cam = Obj("Main Camera", "MainCamera");
		// The camera is tagged MainCamera, and its field of view is set to 30 where the Camera
		// default is 60.
		cam.AddComponent<Camera>().fieldOfView = 30;
		Obj("sterzoX2da", "sterzoX2da", cam, -0.1807437f, -0.1052203f, 0.6719516f);
		CameraSeguiDoppiaMod follow = cam.AddComponent<CameraSeguiDoppiaMod>();
		follow.Ydist = 1.3f;
		follow.Zdist = 2.1f;
		cam.AddComponent<Ago_ContDimensionC>();
		CameraSegureCar rear = Obj("cameraAlto").AddComponent<CameraSegureCar>();
		rear.Ydist = 6;
		rear.Zdist = 1;
		Obj("cielo").AddComponent<CieloADistanza>();
		Obj("ombra", y: -0.1f).AddComponent<SeguiOmbraPlayer>();
		// The remaining objects exist only in the bike race.
		if (!moto) return;
		cameraseguicarmoto bike = Obj("cameraMoto").AddComponent<cameraseguicarmoto>();
		bike.Ydist = 0.54f;
		bike.Zdist = 0.7f;
		provaDoppioClick hint = Obj("doppioClick").AddComponent<provaDoppioClick>();
		hint.provaDoppioCl = Text("provaDoppioCl", 0.5f, 0.5f, "Double tap and hold to wheelie").gameObject;
		// The hint text is built and then deactivated, so it is off until something activates it.
		hint.provaDoppioCl.SetActive(false);
	}

	static void AntiStress ()
	{
		GameObject player = Obj("Player", "Player");
		// A kinematic body is not moved by the physics step through its velocity, and its box
		// still takes part in contacts.
		player.AddComponent<Rigidbody>().isKinematic = true;
		Box(player, 1, 1, 1);
		RunController run = player.AddComponent<RunController>();
		run.UI = new ui
		{
			ScoreUI = Text("ScoreUI", 0.5f, 0.9f), newRecordUI = Text("newRecordUI", 0.5f, 0.7f), startHintUI = Text("startHintUI", 0.5f, 0.5f),
			restrartButton = Tex("restrartButton", 0.4f, 0.3f), exitButton = Tex("exitButton", 0.6f, 0.3f), clickSound = new AudioClip()
		};
		foreach (GUIText t in new[] { run.UI.ScoreUI, run.UI.newRecordUI, run.UI.startHintUI }) t.gameObject.AddComponent<TextScale>();
		// Both buttons get the same desired scale.
		foreach (GUITexture t in new[] { run.UI.restrartButton, run.UI.exitButton }) t.gameObject.AddComponent<TextureScale>().desiredScale = new Vector2(0.15f, 0.1f);
		run.sound = new Sound { BackgroundMusicPlayer = Audio("BackgroundMusicPlayer"), SFXPlayer = Audio("SFXPlayer"), backGroundMusic = new AudioClip(), clickSound = new AudioClip() };
		GameObject obstacle = Obj("obstacle");
		Box(obstacle, 0.5f, 1, 1);
		// When the obstacle is instantiated, the engine copies the mesh and its uv array, so each
		// obstacle owns its four uv entries.
		obstacle.AddComponent<MeshFilter>().mesh.uv = new Vector2[4];
		obstacle.AddComponent<coloraVertici>();
		// Obstacles are placed from 8 to 14 along x, with y 0 at both ends.
		run.Obstacles = new obstacles { obstaclePrefab = Prefab(obstacle).transform, Positions = new positions { min = new Vector2(8, 0), max = new Vector2(14, 0) } };

		// The camera sits at z -10 and follows the player with the same (3, 1) offset as the
		// background at z 5.
		GameObject cam = Obj("Main Camera", "MainCamera", z: -10);
		cam.AddComponent<Camera>();
		cameraSegueAntStres follow = cam.AddComponent<cameraSegueAntStres>();
		follow.Player = player.transform;
		follow.offset = new Vector2(3, 1);
		cam.AddComponent<BackGroundChanger>().startColor = new Color(0.3f, 0.6f, 0.9f);
		CameraFollow background = Obj("sfondo", z: 5).AddComponent<CameraFollow>();
		background.Player = player.transform;
		background.offset = new Vector2(3, 1);
	}
}
