// The host's part, as the Unity player would do it: the build list with scene 0 holding its
// Splash object, then frames of game time; the engine stand-in prints each scene load and log.
// GAME_SERVER_URL (the promotions' property list) and GAME_APP_ID (this app's store link) are the
// settings the promotion scripts read.
using System;
using System.IO;
using UnityEngine;

class Program
{
	static void Main()
	{
		GetLink.mainServerUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		AdsIds.appId = Environment.GetEnvironmentVariable("GAME_APP_ID");
		Host.Reset(Path.Combine(AppContext.BaseDirectory, "playerprefs.json"));
		Host.AddScene("Splash", () => {
			AddCamera();
			new GameObject("Splash").AddComponent<Splash>();
		});
		foreach (string name in new[] { "Home", "Selection", "Making", "Mould", "Decorating" }) {
			Host.AddScene(name, AddCamera);
		}
		Host.Start(0);
		Host.Run(3f);
	}

	static void AddCamera()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
	}
}
