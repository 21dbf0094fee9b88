/*
 * Checks the menu reached from the garage. The tests cover the money shown, the buttons enabled
 * after a short delay, the scene each mode button loads, the bike's one-time load and its store
 * page, the invite, Google Play sign-in and boards, and a money gift. Launch runs the example host
 * as a separate process with its own application-data folder. This lets the bike check span two
 * real launches on one save file.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void ShowsTheMoneyAndTurnsTheButtonsOnAfterSixTenthsOfASecond ()
	{
		Host.Start();
		Do("wait 3", "tap Starter", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		// Buttons are still off 0.1 s after arriving and on by 0.7 s.
		Assert.False(Get<Ago_joystickC>("noLim").enabled);
		Do("wait 0.6");
		Assert.Equal("13000$", Text("soldi"));
		foreach (string button in new[] { "noLim", "DueMinut", "Moto", "Garag", "googl", "Leaderb", "Achievem", "AntiStress" })
			Assert.True(Get<Ago_joystickC>(button).enabled);
	}

	[Fact]
	public void ModeButtonsLoadTheirScenes ()
	{
		foreach (var (button, scene) in new[] { ("noLim", 2), ("DueMinut", 3), ("AntiStress", 5), ("Garag", 0) })
		{
			ToMenu();
			Do("tap " + button);
			Assert.Equal(scene, Application.loadedLevel);
		}
	}

	/// <summary>A launch of the example host as a user starts it, on the save in that application-data folder.</summary>
	static string Launch (string appData, string commands)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
		// On Linux, .NET takes the application-data folder from XDG_CONFIG_HOME, so each launch's
		// PlayerPrefs.json lands under appData.
		start.Environment["XDG_CONFIG_HOME"] = appData;
		using Process host = Process.Start(start);
		host.StandardInput.Write(commands);
		// Closing input ends the command list. Output is read to the end before WaitForExit, so a
		// full pipe cannot stall the host.
		host.StandardInput.Close();
		string output = host.StandardOutput.ReadToEnd();
		host.WaitForExit();
		return output;
	}

	[Fact]
	public void TheBikeLoadsOnceThenOpensItsStorePageInThatLaunchAndTheNext ()
	{
		const string store = "OpenURL https://play.google.com/store/apps/details?id=com.JalriNia.TRAFFICbike";
		ToRace("Moto");
		Assert.Equal(4, Application.loadedLevel);
		// The second Moto tap logs the store page, leaves level 1 loaded and saves ultimeMoto as
		// 2.
		ToRace("Moto");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains(store, log.ToString());
		Assert.Equal(2, PlayerPrefs.GetInt("ultimeMoto"));
		string appData = Directory.CreateTempSubdirectory().FullName, commands = "wait 3\ntap Starter\nwait 1\ntap Moto\nwait 0.5\nshow\n";
		Assert.Contains("Loaded level 4", Launch(appData, commands));
		// The relaunch reads the first launch's save, so the bike opens its store page instead of
		// loading level 4.
		string relaunch = Launch(appData, commands);
		Assert.Contains(store, relaunch);
		Assert.DoesNotContain("Loaded level 4", relaunch);
		Assert.Contains("scene 1", relaunch);
		Directory.Delete(appData, true);
	}

	[Fact]
	public void InviteOpensTheShareSheet ()
	{
		ToMenu();
		Do("tap JoyInvite");
		Assert.Contains("Share: INVITE YOUR FRIENDS TO JOIN A CHALLENGE!! / DOWNLOAD and race whit us!", log.ToString());
	}

	[Fact]
	public void GoogleSignsInAndOpensTheBoards ()
	{
		ToMenu();
		Do("tap Leaderb", "wait 0.4");
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
		Do("tap Achievem", "wait 0.4", "tap Leaderb", "wait 0.4");
		Assert.Contains("Google Play: achievements shown", log.ToString());
		Assert.Contains("Google Play: leaderboards shown", log.ToString());
		// Disconnecting by hand shows that googl signs in again.
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		Do("tap googl");
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
	}

	[Fact]
	public void AGiftAddsToTheSavedMoney ()
	{
		ToMenu();
		// 13000 + 250 = 13250, saved and shown.
		Get<GestoreSceltaQuadro>("menu").regalosoldi(250);
		Do("wait 0.1");
		Assert.Equal(13250, PlayerPrefs.GetInt("soldiInCassa"));
		Assert.Equal("13250$", Text("soldi"));
	}
}
