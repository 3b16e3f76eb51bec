using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, a new run each time, and plays commands as a player would.
/// </summary>
static class Game
{
	public static void Start(int level = 0)
	{
		// A new process would start with these statics fresh; Reset empties PlayerPrefs first.
		Engine.Reset();
		UserPrefs.Load();
		UserPrefs.isAmazonBuild = false;
		Variables.isBtnFreeSource = false;
		UnityAdsHelper.Outcome = "finished";
		Program.Start(level);
	}

	public static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Program.Command(command);
		NoErrors();
	}

	// A script's exception is logged, as Unity logs it, and fails the test.
	public static void NoErrors()
	{
		Assert.DoesNotContain(Engine.Log, line => line.StartsWith("[error]"));
	}

	// From the menu to the race's "Go".
	public static void Race(int level)
	{
		Start(level);
		Run("send SelectionMenu onBtnClick btn_Play");
		WaitFor(() => Get<Text>("CountDown").text == "Go");
	}

	public static void WaitFor(System.Func<bool> done)
	{
		for (int frame = 0; frame < 2000 && !done(); frame++)
			Engine.Run(0.02f);
		NoErrors();
		Assert.True(done());
	}

	public static T Get<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static GameObject Player { get { return GameObject.FindWithTag("Player"); } }

	public static int Count(string line)
	{
		return Engine.Log.Count(l => l == line);
	}
}

static class Race
{
	public static void RunTo(float z)
	{
		Game.WaitFor(() => Game.Player.transform.position.z >= z);
	}

	public static void JumpBefore(float hurdleZ)
	{
		RunTo(hurdleZ - 8);
		Game.Run("send Hud onJumpBtnClick");
	}

	public static bool Ended()
	{
		return GameObject.Find("LevelComplete") != null || GameObject.Find("LevelFailed") != null;
	}
}
