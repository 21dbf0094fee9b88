/*
 * Race tests that drive the game through text commands and then read back UI texts, PlayerPrefs,
 * GooglePlayScores and object fields. Each test reaches a race through Play's ToRace or
 * SignedInRace, and then steers the player car with press, tilt and wait commands. The static
 * properties below look up the player car, the traffic manager and the UI afresh on every read, so
 * they stay valid after a restart replaces objects. Place puts a traffic car at an exact spot
 * relative to the player, so passes and crashes can be set up on purpose.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : Play
{
	static TrafficCarController Car { get { return GameObject.FindGameObjectWithTag("Player").GetComponent<TrafficCarController>(); } }
	static float Speed { get { return Car.GetComponent<Rigidbody>().velocity.z; } }
	static float X { get { return Car.transform.position.x; } }
	static float Z { get { return Car.transform.position.z; } }
	/// <summary>
	/// Substring(7) drops the seven-character "Score: " prefix before parsing the number.
	/// </summary>
	static float Score { get { return float.Parse(Text("ScoreUI").Substring(7)); } }
	static bool Paused { get { return Time.timeScale == 0; } }
	static Ago_GestTrafficoTutteAi Traffic { get { return Get<Ago_GestTrafficoTutteAi>("GestoreTutte"); } }
	/// <summary>
	/// Slots are indexed 0 to 2 in these tests; each read fetches whatever GameObject the slot
	/// holds now, so it follows replacements.
	/// </summary>
	static CalneRio_TrafficCarAi Slot (int i) { return (Traffic.level[i] as GameObject).GetComponent<CalneRio_TrafficCarAi>(); }
	static bool Banner { get { return Get<AndroidAdMobBanner>("pubblic").shown; } }

	/// <summary>Puts a traffic car in slot i, dx and dz from the player, through the traffic manager.</summary>
	static void Place (int slot, float dx, float dz, int lane, float speed) { Traffic.cancelCar(slot, X + dx, Z + dz, lane, speed); }

	/// <summary>
	/// Taps googl before choosing the mode. The tests that check achievements and GooglePlayScores
	/// results use this path.
	/// </summary>
	static void SignedInRace (string mode)
	{
		ToMenu();
		Do("tap googl", "wait 0.4", "tap " + mode, "wait 0.2");
	}

	[Fact]
	public void TheChosenCarSpeedsUpCoastsAndBrakes ()
	{
		Host.Start();
		// This path goes through the garage's Modifica and tastoSI buttons before Starter, and the
		// test then expects the car named auto0.
		Do("wait 3", "tap Modifica", "wait 0.1", "tap tastoSI", "wait 0.5", "tap Starter", "wait 1", "tap noLim", "wait 0.2");
		Assert.Equal("auto0", Car.name);
		// Worked value: 18 × 0.3 = 5.4, and 5.4 × (1 + 1/15) ≈ 5.76, checked to three decimals.
		Assert.Equal(18f * 0.3f * (1 + 1 / 15f), Car.QuantoAccell, 3);
		Do("press GyroAccel", "wait 1");
		Assert.Equal("Score: 0", Text("ScoreUI"));
		Do("wait 2");
		float v = Car.velocita;
		// Gear 3 matches the gear rule tested below: (int)v / 2 + 1 = 3 for v in [4, 6).
		Assert.True(v > 4 && Car.MrcAtt == 3 && Car.Rombo.pitch > 2);
		// The shown speed is velocita × 20 with no decimals, for example 4.6 → "Speed: 92".
		Assert.Equal("Speed: " + (v * 20).ToString("F0"), Text("VelocUI"));
		Assert.True(Score > 0);
		Assert.Equal("Best :  0", Text("RecordUI"));
		Assert.Equal("MaxSpeed: 0", Text("VelocRecUI"));
		Do("release GyroAccel", "wait 1");
		float coasted = v - Car.velocita;
		v = Car.velocita;
		Do("press GyroFreno", "wait 1");
		// Over the same one second, braking must take off more than three times the speed lost by
		// coasting.
		Assert.True(coasted > 0 && v - Car.velocita > 3 * coasted);
	}

	[Fact]
	public void TheGearFollowsTheSpeed ()
	{
		ToRace("noLim");
		Do("press GyroAccel");
		for (int i = 0; i < 24; i++)
		{
			Do("wait 0.5");
			// Gear rule: (int)velocita / 2 + 1, capped at 7. For example 5.9 → 5 / 2 + 1 = 3.
			Assert.Equal(System.Math.Min(7, (int)Car.velocita / 2 + 1), Car.MrcAtt);
		}
		// After 24 half-second steps (12 s) gear 4 means velocita has settled in [6, 8), so the
		// top gears are never reached.
		Assert.Equal(4, Car.MrcAtt);
	}

	[Fact]
	public void SteersInTheThreeControlModes ()
	{
		ToRace("noLim");
		float x = X;
		Do("tilt 0.3", "wait 0.3", "tilt 0", "wait 0.5");
		Assert.True(X > x + 0.1f);
		// Escape pauses the game, and each BtnControll tap moves tipocontrollo on by one (here 0 →
		// 1) and swaps the shown steering controls.
		Do("key escape", "wait 0.1", "tap BtnControll", "tap BtnResume", "wait 0.2");
		Assert.Equal(1, PlayerPrefs.GetInt("tipocontrollo"));
		Assert.True(Shown("SterzoAn") && Shown("GyroAccelAn") && !Shown("GyroAccel"));
		x = X;
		Do("press SterzoAn 1 -0.8", "wait 0.3", "release SterzoAn", "wait 0.5");
		Assert.True(X < x - 0.1f);
		Do("key escape", "wait 0.1", "tap BtnControll", "tap BtnResume", "wait 0.2");
		Assert.Equal(2, PlayerPrefs.GetInt("tipocontrollo"));
		Assert.True(Shown("NoGyroDx") && !Shown("SterzoAn"));
		x = X;
		Do("press NoGyroDx", "wait 0.3", "release NoGyroDx", "wait 0.5");
		Assert.True(X > x + 0.1f);
	}

	[Fact]
	public void TheControlModeWrapsAndIsKeptForTheNextRace ()
	{
		// Starting at mode 2 shows the wrap: one BtnControll tap goes back to 0.
		PlayerPrefs.SetInt("tipocontrollo", 2);
		ToRace("noLim");
		Assert.True(Shown("NoGyroSx") && Shown("GyroAccelAn") && !Shown("GyroAccel"));
		Do("tap Pause", "tap BtnControll");
		Assert.Equal(0, PlayerPrefs.GetInt("tipocontrollo"));
		Assert.True(Shown("GyroAccel") && !Shown("NoGyroSx") && !Shown("sterzoX2da"));
	}

	[Fact]
	public void RoadAndObstaclesMoveAheadAndTheRoadVariesPastZ15 ()
	{
		ToRace("noLim");
		// Local functions re-query the scene on each call, so the segments spawned later are
		// counted too.
		Transform[] segments() { return Object.FindObjectsOfType<Transform>().Where(t => t.name == "strada(Clone)").ToArray(); }
		float Ahead (string name) { return Object.FindObjectsOfType<Transform>().Where(t => t.name == name).Max(t => t.position.z); }
		float obstacles = Ahead("ostacolo0(Clone)");
		Do("press GyroAccel", "wait 3");
		Assert.True(Z < 15 && Ahead("strada(Clone)") > 15);
		Assert.All(segments(), s => Assert.Null(s.GetChild(2).renderer.material.mainTexture));
		Do("wait 4");
		Assert.True(Ahead("strada(Clone)") > Z + 10);
		Assert.Contains(segments(), s => s.GetChild(2).renderer.material.mainTexture != null);
		Assert.True(Object.FindObjectsOfType<Transform>().Where(t => t.name.StartsWith("ostacolo")).Max(t => t.position.z) > obstacles + 10);
	}

	[Fact]
	public void TrafficDrivesInLanesAndIsReplacedAhead ()
	{
		ToRace("noLim");
		Do("wait 1");
		// Three distinct entries in numeroPref mean the three slots use three different prefabs.
		Assert.Equal(3, Traffic.numeroPref.Distinct().Count());
		for (int i = 0; i < 3; i++)
		{
			CalneRio_TrafficCarAi car = Slot(i);
			Assert.InRange(car.NumeroCorsia, 1, 4);
			Assert.InRange(car.velocita, 3, 5);
			Assert.InRange(car.transform.position.z - Z, 11, 40);
			// Lane centres follow x = 1.25 − 0.5 × lane: lanes 1 to 4 sit at 0.75, 0.25, −0.25 and
			// −0.75, with 0.1 tolerance.
			Assert.InRange(car.transform.position.x - (1.25f - 0.5f * car.NumeroCorsia), -0.1f, 0.1f);
		}
		GameObject far = Slot(0).gameObject;
		// Pushing slot 0 fifty units further ahead takes it out of its range, and within 0.6 s it
		// must be gone and replaced.
		far.transform.position = far.transform.position + new Vector3(0, 0, 50);
		Do("wait 0.6");
		// Unity's overloaded comparison makes a destroyed GameObject equal null, so this checks
		// that the object was destroyed.
		Assert.False(far != null);
		Assert.InRange(Slot(0).transform.position.z - Z, 11, 40);
		// As many prefabs as slots: each replacement takes back its own slot's prefab.
		Traffic.TutteCarPrefab.RemoveRange(3, 2);
		// If placing never returns, Join times out after five seconds and the assertion fails.
		// IsBackground keeps a stuck thread from holding the test process open.
		System.Threading.Thread replacing = new System.Threading.Thread(() => { for (int i = 0; i < 4; i++) Place(i % 3, 0, 20 + 5 * i, i % 3 + 1, 3); }) { IsBackground = true };
		replacing.Start();
		Assert.True(replacing.Join(5000));
		Assert.Equal(3, Traffic.numeroPref.Distinct().Count());
	}

	[Fact]
	public void ACarBlockedAheadMovesUpALaneWithItsIndicator ()
	{
		ToRace("noLim");
		// Slot 1 starts 1.3 behind slot 0 in the same lane (2) and is faster (5 against 3), so it
		// is blocked.
		Place(0, 0, 20, 2, 3);
		Place(1, 0, 18.7f, 2, 5);
		bool on = false, off = false;
		for (int i = 0; i < 75; i++)
		{
			Do("wait 0.02");
			// Seeing the indicator both on and off while in lane 3 shows that it blinks rather
			// than just being switched on.
			if (Slot(1).NumeroCorsia == 3) { on |= Slot(1).luceFreccia.activeSelf; off |= !Slot(1).luceFreccia.activeSelf; }
		}
		Assert.Equal(3, Slot(1).NumeroCorsia);
		Assert.True(on && off);
		// Lane 3 is centred at −0.25, so x below 0.2 shows the car has actually moved over from
		// lane 2 at 0.25.
		Assert.True(Slot(1).transform.position.x < 0.2f);
	}

	[Fact]
	public void ASpawnIntoATakenPlaceIsRetried ()
	{
		ToRace("noLim");
		Do("wait 1");
		CalneRio_TrafficCarAi car = Slot(1);
		// The seed is set to replay the draws: this relies on SpawnCar drawing distance, lane and
		// offset in this order. The seed is then reset, so SpawnCar gets the same numbers and slot
		// 0, placed 1 ahead in that lane, blocks the first attempt.
		Random.seed = 5;
		float z = Z + car.offsetDistAi + Random.Range(car.minDistAi, car.maxDistAi);
		int lane = Random.Range(1, 5);
		float x = 1.25f - 0.5f * lane + Random.Range(-0.08f, 0.08f);
		Random.seed = 5;
		Slot(0).transform.position = new Vector3(x, 0.1f, z + 1);
		Slot(0).NumeroCorsia = lane;
		car.SpawnCar(1);
		Do("wait 0.02");
		// Right after the blocked spawn the slot still holds the old car. After 0.5 s it holds a
		// new one that is not within 2 of slot 0 in the same lane.
		Assert.Same(car.gameObject, Traffic.level[1]);
		Do("wait 0.5");
		Assert.NotSame(car.gameObject, Traffic.level[1]);
		Assert.False(Slot(1).NumeroCorsia == lane && System.Math.Abs(Slot(1).transform.position.z - Slot(0).transform.position.z) < 2);
	}

	[Fact]
	public void NearMissesChainAComboThatGoesToTheScore ()
	{
		SignedInRace("noLim");
		Do("press GyroAccel", "wait 12");
		Assert.True(Car.velocita > 6.5f);
		float score = Score;
		// Two cars are placed just ahead on either side (dx −0.42 in lane 3, +0.42 in lane 1), so
		// both are passed within the combo window.
		Place(0, -0.42f, 1.5f, 3, 3);
		Place(1, 0.42f, 3, 1, 3);
		Do("wait 0.5");
		Assert.Equal("+ 20", Text("PuntiComboUI"));
		Assert.Equal("Combo: X2", Text("ComboUI"));
		Assert.True(GameObject.Find("textureComboX").transform.localPosition.x > 0);
		Do("wait 1.5");
		// Precision 0 compares rounded scores. The total gain of 50 is what a two-pass chain must
		// add.
		Assert.Equal(score + 30 + 20, Score, 0);
		Assert.True(GameObject.Find("textureComboX").transform.localPosition.x < 0);
		Assert.Contains("achievement0", GooglePlayScores.unlocked);
		// Eight achievement flags are stored, and only the first is set after one combo.
		Assert.Equal(new[] { true, false, false, false, false, false, false, false }, PlayerPrefsX.GetBoolArray("Achiev"));
	}

	[Fact]
	public void PassesMoreThanOneAndAHalfSecondsApartDoNotChain ()
	{
		ToRace("noLim");
		Do("press GyroAccel", "wait 12");
		float score = Score;
		Place(0, -0.42f, 1.5f, 3, 3);
		Do("wait 2");
		Place(1, 0.42f, 1.5f, 1, 3);
		Do("wait 0.5");
		Assert.Equal("+ 10", Text("PuntiComboUI"));
		Do("wait 1.5");
		// The same two passes made 2 s apart give 10 each and no chained combo, for the expected
		// total shown.
		Assert.Equal(score + 10 + 10 + 40, Score, 0);
	}

	[Fact]
	public void ACrashSavesTheRunAndShowsTheResults ()
	{
		SignedInRace("noLim");
		Do("press GyroAccel", "wait 4");
		// A slower car 1.2 ahead in the player's lane (2) causes the crash.
		Place(0, 0, 1.2f, 2, 2);
		Do("wait 0.3");
		Assert.True(Car.BottoAudio.isPlaying && Car.UrloMan.isPlaying && !Car.Rombo.isPlaying);
		Assert.True(Shown("Hips"));
		Assert.Equal(Vector3.zero, Slot(0).GetComponent<Rigidbody>().velocity);
		Do("wait 1.5");
		float score = float.Parse(Text("ScrScoreOnly"));
		Assert.Equal("Your score:", Text("YourScoreis"));
		Assert.Equal("HighSpeed score: " + score.ToString("0") + ">>  " + (score / 10).ToString("0") + "$+", Text("ScrCalcSoloHiVel"));
		Assert.Equal("Close overtakes: 0>>  0$=", Text("ScrCalcSorpas"));
		// The expected cash assumes a balance of 13000 before the run, plus score / 10 earned.
		Assert.Equal(13000 + (int)score / 10, PlayerPrefs.GetInt("soldiInCassa"));
		Assert.Equal(score, PlayerPrefs.GetFloat("Record"), 1);
		Assert.Equal((int)score, GooglePlayScores.best["noLimit"]);
		Assert.True(GooglePlayScores.best["carTopSpeed"] > 80);
		Assert.False(Get<Ago_joystickC>("GyroAccel").enabled);
	}

	[Fact]
	public void TheResultsAddTheComboMoneyAndHalveTheBike ()
	{
		ToRace("noLim");
		Do("press GyroAccel", "wait 12");
		Place(0, -0.42f, 1.5f, 3, 3);
		Do("wait 2", "tilt 1", "wait 2.5");
		float score = float.Parse(Text("ScrScoreOnly"));
		// Worked example: score 510 gives a high-speed part of 500, which is 50$, and one close
		// overtake adds 5$, for a total of 55$.
		Assert.Equal("HighSpeed score: " + (score - 10).ToString("0") + ">>  " + ((score - 10) / 10).ToString("0") + "$+", Text("ScrCalcSoloHiVel"));
		Assert.Equal("Close overtakes: 1>>  5$=", Text("ScrCalcSorpas"));
		Assert.Equal("Your total revenue:   " + ((score - 10) / 10 + 5).ToString("0") + "$ ", Text("ScrCalcoloSoldi"));
		Assert.Equal(13000 + 5 + (int)score / 10, PlayerPrefs.GetInt("soldiInCassa"));
		Assert.False(Shown("ScrCalcoloSoldiDiviso"));
		Do("release GyroAccel", "tilt 0");
		ToRace("Moto");
		Do("press GyroAccel", "wait 3");
		Place(0, 0, 1.2f, 2, 2);
		Do("wait 2");
		score = float.Parse(Text("ScrScoreOnly"));
		// For the bike, the shown revenue is score / 10 / 2, so score 400 shows 20$.
		Assert.Equal("Your total revenue/4 :   " + (score / 10 / 2).ToString("0") + "$ ", Text("ScrCalcoloSoldi"));
		Assert.True(Shown("ScrCalcoloSoldiDiviso") && Shown("ScrCalcoloSoldiDiviso2"));
	}

	[Fact]
	public void RestartClearsTheResultsAndStartsAgain ()
	{
		ToRace("noLim");
		// A riavvia tap right after the crash does not skip the results; restarting needs
		// RestartScrObj, which is shown 2 s later.
		Do("press GyroAccel", "wait 3", "tilt 1", "wait 2.5", "tilt 0", "release GyroAccel", "tap riavvia");
		Assert.Equal("Your score:", Text("YourScoreis"));
		float record = PlayerPrefs.GetFloat("Record");
		Do("wait 2");
		Assert.True(Shown("RestartScrObj"));
		Do("tap riavvia", "wait 0.1");
		Assert.False(Car.stostrusciando);
		Assert.Equal(string.Empty, Text("YourScoreis"));
		Assert.False(Shown("riavvia"));
		// After a restart the car is back at x 0.25, the centre of lane 2, near z 0.
		Assert.Equal(0.25f, X, 2);
		Assert.True(Z < 0.5f);
		Do("wait 0.5");
		Assert.True(Get<Ago_joystickC>("GyroAccel").enabled);
		Assert.False(Shown("nero"));
		Assert.Equal("Best :  " + record.ToString("F0"), Text("RecordUI"));
		Assert.True(record > 0);
	}

	[Fact]
	public void TwoMinutesCountDownAndACrashOnlyResetsTheCar ()
	{
		ToRace("DueMinut");
		Do("wait 1");
		// The countdown shows 119 one second into the two-minute run.
		Assert.Equal("119", Text("timer"));
		Do("press GyroAccel", "tilt 1", "wait 1.5");
		Assert.True(Shown("Hips"));
		Do("tilt 0", "release GyroAccel", "wait 1.5");
		// In this mode a crash only puts the car back near the start. No results are shown, and
		// the timer keeps running.
		Assert.True(Z < 1.5f && !Shown("Hips"));
		Assert.Equal(string.Empty, Text("YourScoreis"));
		Do("wait 0.5", "press GyroAccel", "wait 4");
		Place(0, 0, 1.2f, 2, 2);
		Do("wait 0.5");
		Assert.True(Shown("Hips"));
		Do("release GyroAccel", "wait 1.5");
		Assert.True(Z < 1 && !Shown("Hips"));
		Assert.Equal(string.Empty, Text("YourScoreis"));
		Do("wait 46.5");
		// Time since 119 was shown: 1.5 + 1.5 + 0.5 + 4 + 0.5 + 1.5 + 46.5 = 56 s, so 119 − 56 =
		// 63.
		Assert.Equal("63", Text("timer"));
		Do("wait 63");
		Assert.Equal("0", Text("timer"));
		Assert.Equal("Your score:", Text("YourScoreis"));
		Assert.Equal(float.Parse(Text("ScrScoreOnly")), PlayerPrefs.GetFloat("Record2Min"), 1);
	}

	[Fact]
	public void ACrashJustBeforeTheEndDoesNotRestartTheRun ()
	{
		ToRace("DueMinut");
		// 114 + 4.9 s leaves about a second of the run, so the crash falls inside the last second
		// before the timer ends.
		Do("wait 114", "press GyroAccel", "wait 4.9");
		Place(0, 0, 1.2f, 2, 2);
		Do("wait 0.5");
		Assert.True(Shown("Hips"));
		Do("wait 0.8");
		Assert.Equal("Your score:", Text("YourScoreis"));
		Do("wait 1");
		// Z > 10 shows the car was not reset: the run ended with results instead.
		Assert.True(Shown("Hips") && Z > 10);
	}

	[Fact]
	public void TheBikeShowsItsRiderWheeliesAndKeepsBikeDistances ()
	{
		ToRace("Moto");
		Assert.True(Shown("motociclista"));
		Do("wait 0.6");
		Assert.True(Shown("provaDoppioCl"));
		Do("press GyroAccel", "wait 2");
		float single = Car.Impennata;
		Do("press GyroAccel 2", "wait 3");
		// Holding with two touches ("press GyroAccel 2") raises Impennata well above the
		// single-touch value.
		Assert.True(single < 2 && Car.Impennata > 4.5f);
		Assert.InRange(Car.transform.eulerAngles.x, 5, 30);
		Assert.All(Object.FindObjectsOfType<CalneRio_TrafficCarAi>(), c => Assert.Equal(30, c.offsetDistAi));
		Slot(0).transform.position = new Vector3(0.25f, 0.1f, Z - 10);
		Do("wait 0.5");
		// A car moved 10 behind the bike is sent ahead by more than 38, in line with the bike's
		// offsetDistAi of 30.
		Assert.True(Slot(0).transform.position.z > Z + 38);
		Transform cam = GameObject.Find("Main Camera").transform;
		Do("release GyroAccel", "tap CamerTst");
		Assert.Equal(21.9f, cam.localEulerAngles.x, 3);
		Assert.Equal(0.54f, cam.GetComponent<CameraSeguiDoppiaMod>().Ydist);
		Do("wait 0.4", "tap CamerTst");
		Assert.Equal(15.9f, cam.localEulerAngles.x, 3);
		Assert.Equal(Z - 0.7f, GameObject.Find("cameraMoto").transform.position.z, 1);
	}

	[Fact]
	public void ThePauseMenu ()
	{
		ToRace("noLim");
		Do("wait 8.5", "key escape", "wait 0.1");
		// Pausing sets timeScale to 0, shows nero, mutes the AudioListener and hides the banner.
		Assert.True(Paused && Shown("nero") && AudioListener.volume == 0 && !Banner);
		Assert.Equal(new[] { "Resume", "Control", "Garage", "Leaderboard", "Achievement", "Exit" },
			new[] { "BtnResume", "BtnControll", "BtnGarage", "BtnLeadreb", "BtnAchievm", "BtnExit" }.Select(Text));
		float z = Z;
		Do("wait 1");
		Assert.Equal(z, Z);
		Do("tap BtnResume", "wait 0.1");
		// After resuming, the menu labels are cleared again.
		Assert.True(!Paused && !Shown("nero") && AudioListener.volume == 1 && Text("BtnResume") == string.Empty);
		Do("wait 0.5", "tap Pause");
		Assert.True(Paused);
		Do("tap BtnLeadreb", "tap BtnAchievm", "tap BtnExit");
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
		// Play redirects Console.Out into log, so the service calls are checked by the lines they
		// write.
		Assert.Contains("Google Play: leaderboards shown", log.ToString());
		Assert.Contains("Google Play: achievements shown", log.ToString());
		Assert.Contains("Quit", log.ToString());
		Do("tap BtnGarage");
		// Garage loads level 0 and also undoes the pause.
		Assert.Equal(0, Application.loadedLevel);
		Assert.False(Paused);
	}

	[Fact]
	public void FocusPausesExceptForFourSecondsAfterAnInterstitial ()
	{
		ToRace("noLim");
		Do("focus false");
		Assert.True(Paused);
		Do("tap BtnResume", "wait 0.5");
		// Runs up to 20 crash-and-restart cycles until an interstitial is logged.
		for (int i = 0; i < 20 && !log.ToString().Contains("Interstitial shown"); i++)
			Do("tilt 1", "wait 2", "tilt 0", "wait 2", "tap riavvia", "wait 1");
		Assert.Contains("Interstitial shown", log.ToString());
		Do("wait 1", "focus false");
		Assert.False(Paused);
		Do("wait 3", "focus false");
		Assert.True(Paused);
	}

	[Fact]
	public void MusicNeverRepeatsATrackAndTheNoteMutesIt ()
	{
		ToRace("noLim");
		MusicaSottofondo music = Get<MusicaSottofondo>("musicGest");
		Assert.True(music.canzone.isPlaying);
		int last = music.scelta;
		for (int i = 0; i < 8; i++)
		{
			music.RandomCanzone();
			Do("wait 0.5");
			// Each new pick is in 1..3 and differs from the one before.
			Assert.NotEqual(last, music.scelta);
			Assert.InRange(music.scelta, 1, 3);
			last = music.scelta;
		}
		Do("tap note");
		// The note button toggles the volume between 0 and 0.4 and swaps its texture to HudCar's
		// noteoff.
		Assert.Equal(0, music.canzone.volume);
		Assert.Same(Get<HudCar>("hudCarObj").noteoff, Get<GUITexture>("note").texture);
		Do("wait 0.4", "tap note");
		Assert.Equal(0.4f, music.canzone.volume);
	}

	[Fact]
	public void TheCameraFollowsAndSwitchesView ()
	{
		PlayerPrefs.SetInt("tipocontrollo", 1);
		ToRace("noLim");
		Do("wait 1");
		Transform cam = GameObject.Find("Main Camera").transform;
		// With control mode 1 the camera follows 2.1 behind the car.
		Assert.Equal(Z - 2.1f, cam.position.z, 1);
		Do("tap CamerTst");
		Assert.Equal(FogMode.Exponential, RenderSettings.fogMode);
		Assert.Equal(37.6f, cam.GetComponent<Camera>().fieldOfView);
		Assert.Equal(0.5243748f, GameObject.Find("sterzoX2da").transform.localPosition.z);
		Do("wait 0.4", "tap CamerTst");
		Assert.Equal(FogMode.Linear, RenderSettings.fogMode);
		Assert.Equal(30, cam.GetComponent<Camera>().fieldOfView);
		Assert.Equal(0.6719516f, GameObject.Find("sterzoX2da").transform.localPosition.z);
		// The world z of sterzoX2da equals the camera z plus its local offset, so it moves with
		// the camera.
		Assert.Equal(cam.position.z + 0.6719516f, GameObject.Find("sterzoX2da").transform.position.z, 3);
	}

	[Fact]
	public void TheBannerCycles ()
	{
		ToRace("noLim");
		// The banner first appears between 7.6 and 7.8 s after the race starts. It stays about 15
		// s, hides for 15 s, and a crash hides it.
		Do("wait 7.6");
		Assert.False(Banner);
		Do("wait 0.2");
		Assert.True(Banner);
		Do("wait 14.8");
		Assert.True(Banner);
		Do("wait 0.2");
		Assert.False(Banner);
		Do("wait 15");
		Assert.True(Banner);
		Do("tilt 1", "wait 2.5");
		Assert.False(Banner);
	}

	[Fact]
	public void TheGuardRailSparksScrapesAndSlowsTheCar ()
	{
		ToRace("noLim");
		Do("wait 0.5", "tilt 0.3", "wait 0.8", "tilt -0.3", "wait 0.2", "tilt 0", "wait 0.3");
		Assert.True(Get<ParticleSystem>("ParticleDestr").isPlaying);
		Assert.Contains(Object.FindObjectsOfType<CntrScintilGuardR>(), r => r.struscio.isPlaying);
		// While scraping the rail, the rigidbody's forward speed drops below AccZ. Once the car is
		// steered off, it is back at exactly AccZ.
		Assert.True(Speed < Car.AccZ);
		Do("tilt -0.3", "wait 0.3", "tilt 0", "wait 0.1");
		Assert.False(Get<ParticleSystem>("ParticleDestr").isPlaying);
		Assert.Equal(Car.AccZ, Speed);
	}

	[Fact]
	public void SkyShadowsAndExtraCamerasFollowThePlayer ()
	{
		ToRace("noLim");
		Do("press GyroAccel", "wait 3");
		Assert.Equal(Z, GameObject.Find("cielo").transform.position.z, 1);
		Assert.Equal(GameObject.Find("coupeNer").transform.position.z, GameObject.Find("ombra").transform.position.z, 1);
		// The shadow keeps the car's z and sits 0.25 to the left in x; cameraAlto stays 1 behind.
		Assert.Equal(X - 0.25f, GameObject.Find("ombra").transform.position.x, 1);
		Assert.Equal(Z, GameObject.Find("ombraAuto").transform.position.z, 1);
		Assert.Equal(Z - 1, GameObject.Find("cameraAlto").transform.position.z, 1);
	}
}
