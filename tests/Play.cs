using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh install and plays the example's scenes as a user would.
public abstract class Play {

	protected Play() {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		Advertisement.SetReadyForTest(true);
		Scenes.RegisterAll();
		CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
	}

	protected static void Load(string scene) { Assert.True(Player.Load(scene)); }

	protected static void Do(params string[] commands) {
		foreach (string command in commands) Assert.Equal("", Player.Run(command));
	}

	protected static string Screen { get { return Player.Show(); } }

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	protected static string Words(string name) { return Find(name).GetComponent<Text>().text; }

	// The board cell x,y as show prints it: o peg, O raised peg, * lit slot, . empty.
	protected static char Cell(int x, int y) { return Player.Board().Split('\n')[6 - y][2 * x]; }

	protected static string Console(Action act) {
		TextWriter before = System.Console.Out;
		StringWriter output = new StringWriter();
		System.Console.SetOut(output);
		try { act(); } finally { System.Console.SetOut(before); }
		return output.ToString();
	}

	protected static string Tomorrow(int days = 1) { return DateTime.Now.Date.AddDays(days).ToString("yyyyMMddHHmmss"); }
}
