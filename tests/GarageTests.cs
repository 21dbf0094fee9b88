/*
 * Checks the garage against the save it keeps through PlayerPrefs and PlayerPrefsX. The tests
 * cover the first launch's defaults, browsing the eight cars with Destr and Sinistr, buying,
 * upgrading, refusals, the confirmation panel, starting a race and the present for an older save.
 * Each test launches through Host.Start and waits about 3 s, until the buttons are enabled.
 * Buttons are then tapped by object name. The gruppoConferma panel counts as open at x 0 and
 * closed at x -1. SavedGame writes a save before launch, so the game starts from data already on
 * disk.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests : Play
{
	static rotateScn1 Garage { get { return Get<rotateScn1>("garage"); } }

	[Fact]
	public void FirstLaunchMakesTheSaveAndOpensTheGarage ()
	{
		Host.Start();
		Assert.Equal(13000, PlayerPrefs.GetInt("soldiInCassa"));
		// On a new save only car 0 is owned.
		Assert.Equal(new[] { true, false, false, false, false, false, false, false }, PlayerPrefsX.GetBoolArray("comprata"));
		Assert.Equal(new[] { 5000, 6500, 8700, 15000, 19000, 24000, 40000, 110000 }, PlayerPrefsX.GetIntArray("costoMacchina"));
		Assert.Equal(new int[8], PlayerPrefsX.GetIntArray("modificheArr"));
		Assert.Equal(8, PlayerPrefsX.GetFloatArray("velocitaMaxBase").Length);
		Assert.Equal(new bool[8], PlayerPrefsX.GetBoolArray("Achiev"));
		// The arrows stay off while the intro plays; by 3.5 s they are on and the Nero overlay has
		// almost faded.
		Assert.False(Get<Ago_joystickC>("Destr").enabled);
		Do("wait 1");
		Assert.Equal(0.5f, GameObject.Find("logo").transform.position.x, 3);
		Do("wait 2.5");
		Assert.False(Shown("logo"));
		Assert.True(Get<GUITexture>("Nero").color.a < 0.05f);
		Assert.True(Get<Ago_joystickC>("Destr").enabled && Get<Ago_joystickC>("Starter").enabled);
		Assert.Equal("13000$", Text("scrittaSoldiInCassa"));
		Assert.Equal("Upgrade Car", Text("ScrittUpgradeCar"));
		// An upgrade costs (level + 1) * 400, so the first is 400$.
		Assert.Equal("400$", Text("costoModif"));
	}

	[Fact]
	public void BrowsingStopsAtTheEndsAndShowsEachCar ()
	{
		Host.Start();
		// Sinistr on car 0 leaves the choice at 0.
		Do("wait 3", "tap Sinistr", "wait 0.3");
		Assert.Equal(0, Garage.attualeCar);
		Assert.False(Shown("lucchetto"));
		Do("tap Destr", "wait 0.3");
		Assert.Equal(1, Garage.attualeCar);
		Assert.Equal("car1(Clone)", Garage.oggettiROT[0].name);
		Assert.Equal("6500$", Text("costoMacchin"));
		Assert.True(Shown("lucchetto"));
		Assert.Equal(0.01f + 0.35f / 3, GameObject.Find("RettangFrenata").transform.localScale.x, 4);
		// Seven more taps from car 1 would reach 8, but browsing stops at the last car, 7.
		for (int i = 0; i < 7; i++) Do("tap Destr", "wait 0.3");
		Assert.Equal(7, Garage.attualeCar);
		Assert.Equal("110000$", Text("costoMacchin"));
		Do("tap Sinistr", "wait 0.3");
		Assert.Equal(6, Garage.attualeCar);
		// Only one car object may exist, so each car shown replaces the one before.
		Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("car"));
	}

	[Fact]
	public void BuyingTakesThePriceAndOwnsTheCar ()
	{
		Host.Start();
		Do("wait 3", "tap Destr", "wait 0.3", "tap lucchetto", "wait 0.1");
		Assert.Equal(0, GameObject.Find("gruppoConferma").transform.position.x);
		Do("tap tastoSI", "wait 0.5");
		// 13000 - 6500 leaves 6500.
		Assert.Equal(6500, PlayerPrefs.GetInt("soldiInCassa"));
		Assert.True(PlayerPrefsX.GetBoolArray("comprata")[1]);
		Assert.Equal(-1, GameObject.Find("gruppoConferma").transform.position.x);
		Assert.False(Shown("lucchetto"));
		Assert.Equal("6500$", Text("scrittaSoldiInCassa"));
	}

	[Fact]
	public void TooLittleMoneyRefusesTheCar ()
	{
		Host.Start();
		// Car 3 costs 15000, more than the 13000 in hand. The game plays the error sound, turns
		// the money red for less than 0.5 s and keeps the panel closed.
		Do("wait 3", "tap Destr", "wait 0.3", "tap Destr", "wait 0.3", "tap Destr", "wait 0.3", "tap lucchetto");
		Assert.Equal(3, Garage.attualeCar);
		Assert.True(Get<AudioSource>("errore").isPlaying);
		Assert.Equal(Color.red, Get<GUIText>("scrittaSoldiInCassa").color);
		Assert.Equal(-1, GameObject.Find("gruppoConferma").transform.position.x);
		Do("wait 0.5");
		Assert.Equal(Color.black, Get<GUIText>("scrittaSoldiInCassa").color);
		Assert.Equal(13000, PlayerPrefs.GetInt("soldiInCassa"));
	}

	[Fact]
	public void UpgradeTakesItsPriceAndGrowsTheBars ()
	{
		Host.Start();
		Do("wait 3");
		float bar = GameObject.Find("RettangAcceller").transform.localScale.x;
		Do("tap Modifica", "wait 0.1", "tap tastoSI", "wait 0.5");
		// 13000 - 400 = 12600, and the next level costs (1 + 1) * 400 = 800.
		Assert.Equal(12600, PlayerPrefs.GetInt("soldiInCassa"));
		Assert.Equal(1, PlayerPrefsX.GetIntArray("modificheArr")[0]);
		Assert.Equal("800$", Text("costoModif"));
		Assert.True(GameObject.Find("RettangAcceller").transform.localScale.x > bar);
	}

	[Fact]
	public void UpgradesCostLevelPlusOneTimes400AndStopAtFive ()
	{
		Host.Start();
		Do("wait 3");
		for (int i = 0; i < 5; i++) Do("tap Modifica", "wait 0.1", "tap tastoSI", "wait 0.5");
		// Five levels cost 6000 in all, leaving 7000. A sixth confirmation changes neither the
		// level nor the money.
		Assert.Equal(13000 - 400 - 800 - 1200 - 1600 - 2000, PlayerPrefs.GetInt("soldiInCassa"));
		Assert.Equal("No Upgrade", Text("ScrittUpgradeCar"));
		Assert.False(Shown("soldiModObj"));
		Do("tap Modifica", "wait 0.1", "tap tastoSI", "wait 0.5");
		Assert.Equal(5, PlayerPrefsX.GetIntArray("modificheArr")[0]);
		Assert.Equal(7000, PlayerPrefs.GetInt("soldiInCassa"));
	}

	[Fact]
	public void UpgradeIsRefusedOnAnUnownedCarOrWithTooLittleMoney ()
	{
		Host.Start();
		Do("wait 3", "tap Destr", "wait 0.3", "tap Modifica");
		// An upgrade on an unowned car turns the lock red instead of opening the panel.
		Assert.Equal(Color.red, Get<GUITexture>("lucchetto").color);
		Assert.Equal(-1, GameObject.Find("gruppoConferma").transform.position.x);
		// A second launch on a save holding 300, less than the 400 the first upgrade costs.
		SavedGame(300, true);
		Host.Start();
		Do("wait 3", "tap Modifica");
		Assert.Equal(Color.red, Get<GUIText>("scrittaSoldiInCassa").color);
		Assert.Equal(-1, GameObject.Find("gruppoConferma").transform.position.x);
		Assert.Equal(300, PlayerPrefs.GetInt("soldiInCassa"));
	}

	[Fact]
	public void NoClosesTheConfirmationAndTakesNothing ()
	{
		Host.Start();
		Do("wait 3", "tap Modifica", "wait 0.1", "tap tastoNO", "wait 0.5");
		Assert.Equal(-1, GameObject.Find("gruppoConferma").transform.position.x);
		Assert.Equal(13000, PlayerPrefs.GetInt("soldiInCassa"));
		Assert.Equal(0, PlayerPrefsX.GetIntArray("modificheArr")[0]);
		Assert.True(Get<Ago_joystickC>("Destr").enabled);
	}

	[Fact]
	public void StartSavesTheOwnedCarAndLoadsTheMenu ()
	{
		Host.Start();
		Do("wait 3", "tap Destr", "wait 0.3", "tap Starter", "wait 0.5");
		Assert.Equal(0, Application.loadedLevel);
		// Starter does nothing on an unowned car. Once the car is bought, it loads level 1 and
		// saves the chosen car.
		Do("tap lucchetto", "wait 0.1", "tap tastoSI", "wait 0.5", "tap Starter", "wait 0.2");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("attualeCar"));
	}

	[Fact]
	public void TheMoneyButtonOpensTheStorePage ()
	{
		Host.Start();
		Do("wait 3", "tap rubaSoldi");
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.JalriNia.TRAFFICSURF", log.ToString());
	}

	[Fact]
	public void AnOlderSaveGetsThePriceTableAndThePresentOnce ()
	{
		// Without primaPartita3C, the launch replaces the price table of 1000s and keeps the
		// money. The present is shown once and not again on a later launch.
		SavedGame(500, false);
		Host.Start();
		Assert.Equal(new[] { 5000, 6500, 8700, 15000, 19000, 24000, 40000, 110000 }, PlayerPrefsX.GetIntArray("costoMacchina"));
		Assert.Equal(500, PlayerPrefs.GetInt("soldiInCassa"));
		Do("wait 3");
		Assert.True(Shown("LittlePresent"));
		Do("wait 3");
		Assert.False(Shown("LittlePresent"));
		Host.Start();
		Do("wait 3");
		Assert.False(Shown("LittlePresent"));
	}

	static void SavedGame (int money, bool priceTableKept)
	{
		PlayerPrefsX.SetBool("primaPartita", true);
		if (priceTableKept) PlayerPrefsX.SetBool("primaPartita3C", true);
		PlayerPrefs.SetInt("soldiInCassa", money);
		// Every car gets 0.5 in each of the three base stats.
		foreach (string stat in new[] { "frenataBase", "velocitaMaxBase", "manovrabilitaBase" })
			PlayerPrefsX.SetFloatArray(stat, Enumerable.Repeat(0.5f, 8).ToArray());
		PlayerPrefsX.SetIntArray("modificheArr", new int[8]);
		PlayerPrefsX.SetIntArray("costoMacchina", Enumerable.Repeat(1000, 8).ToArray());
		PlayerPrefsX.SetBoolArray("comprata", new[] { true, false, false, false, false, false, false, false });
	}
}
