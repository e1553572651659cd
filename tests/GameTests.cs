using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game and the engine stand-in keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// xUnit makes a new GameTests for each test, so each test has its own writer; within one test
	/// it keeps collecting output across every NewGame call.
	/// </summary>
	private readonly StringWriter _output = new StringWriter();

	/// <summary>
	/// A first run of the game, started as example/ starts it, with what it prints kept in _output.
	/// </summary>
	private AI NewGame()
	{
		Console.SetOut(_output);
		// GGameStats is static and outlives earlier tests, so it is reset here to get a first run.
		GGameStats.IsFirstRun = true;
		Program.Begin();
		return GameObject.Find("AI").GetComponent<AI>();
	}

	private static void Play(params string[] moves)
	{
		foreach (var move in moves)
			Program.Move(move);
	}

	/// <summary>
	/// Reads GUIText.text directly, unlike Program.TextOf, so it also sees text that is disabled or
	/// fully transparent.
	/// </summary>
	private static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<GUIText>().text;
	}

	private static Color Tint(string name)
	{
		return GameObject.Find(name).GetComponent<GUITexture>().color;
	}

	private static Vector3 Position(string name)
	{
		return GameObject.Find(name).transform.position;
	}

	[Fact]
	public void StartFadesInWithTintedIconsAndHiddenGroups()
	{
		NewGame();
		Assert.Equal(Color.black, Tint("Fader"));
		Assert.Equal(new Color(1f, 0f, 0f, 0.3f), Tint("IconO2"));
		Assert.Equal(new Color(0f, 1f, 0f, 0.3f), Tint("IconRadiance"));
		Assert.Equal(new Color(1f, 0f, 0f, 0.3f), Tint("IconElectricity"));
		foreach (var tag in new[] { "Mushrooms", "Plants", "People", "Drones", "Herbivores", "Herbivores2", "Carnivores", "Biomass" })
			Assert.Null(GameObject.Find(tag));

		// "wait 1.1" runs Math.Round(1.1 * 30) = 33 frames. With FadeTime 1 the fader loses 1/30
		// of alpha a frame, so it reaches zero within about 30 frames, and Color.Lerp's clamp then
		// gives exactly Color.clear.
		Play("wait 1.1");
		Assert.Equal(Color.clear, Tint("Fader"));
	}

	[Fact]
	public void IntroductionIsSaidAfterTheFadeInAPieceAtATime()
	{
		NewGame();
		// 0.9 s is 27 frames and the next 0.3 s is 9 more, so the two checks fall on either side
		// of 1.2 s.
		Play("wait 0.9");
		Assert.Equal(string.Empty, Text("Subtitles"));

		Play("wait 0.3");
		int hour = DateTime.Now.Hour;
		// Uses the same hour split as Subtitles.Show when it replaces %part_of_the_day%.
		Assert.Equal("Good " + (hour < 12 ? "morning" : hour < 18 ? "afternoon" : "evening") + ",", Text("Subtitles"));
		Assert.Contains("[sound] Introduction", _output.ToString());

		Play("wait 6");
		Assert.StartsWith("\nMy behavioral inhibitors", Text("Subtitles"));

		Play("wait 15");
		Assert.Equal(string.Empty, Text("Subtitles"));
	}

	[Fact]
	public void TerminalMenuShowsWhileThePlayerStandsInItsTrigger()
	{
		NewGame();
		Play("go Cage Terminal");
		// Go sends OnTriggerEnter to the terminal, which calls AI.ActivateTerminal with the
		// object's name; the 30 frames that follow let the menu reach the Choices text.
		Assert.Equal("Cage Terminal:\n1: Let herbivores out\n2: Let carnivores out\n", Text("Choices"));

		// Going elsewhere first sends OnTriggerExit to the terminal the player stood in, so
		// DeActivateTerminal empties the menu.
		Play("go Door");
		Assert.Equal(string.Empty, Text("Choices"));
	}

	[Fact]
	public void CommandChangesStatsSaysItsPhraseAndIsUsedUp()
	{
		var ai = NewGame();
		// The "1" move sets Input.KeyDown only for the first of its 30 frames; Frame then turns it
		// into KeyUp and clears it.
		Play("go Hydroponics Terminal", "1");
		Assert.Equal(1, ai.Oxygen);
		Assert.StartsWith("Oh, great. Now there're plants everywhere.", Text("Subtitles"));
		Assert.Contains("[sound] B3", _output.ToString());
		Assert.NotNull(GameObject.Find("Plants"));
		Assert.Equal(string.Empty, Text("Choices"));
		Assert.Equal(new Color(1f, 1f, 0f, 0.3f), Tint("IconO2"));
		Assert.Equal("Grow More Plants", Text("ProgressBar"));
		// A range rather than one value, since the bar fills a little every frame after Play
		// starts within these 30 frames.
		Assert.InRange(GameObject.Find("ProgressBar").transform.localScale.x, 0.3f, 0.37f);

		Play("wait 2");
		// Fill clamps to 1 and ProgressBar.Update stops once x reaches 1, so the value is exactly
		// 1.
		Assert.Equal(1f, GameObject.Find("ProgressBar").transform.localScale.x);

		Play("go Hydroponics Terminal");
		Assert.Equal("Hydroponics Terminal:\n1: Synthesize Mushrooms\n2: Utilize plants\n", Text("Choices"));
	}

	[Fact]
	public void RefusedCommandStaysInTheMenu()
	{
		NewGame();
		Play("go Hydroponics Terminal", "3");
		Assert.StartsWith("What, has your destructive nature", Text("Subtitles"));
		Assert.Contains("3: Utilize plants", Text("Choices"));

		Play("3");
		// Splitting on the phrase and subtracting one counts how often it was printed: twice, once
		// per press.
		Assert.Equal(2, _output.ToString().Split("Trying to say: C5").Length - 1);
	}

	[Fact]
	public void FatalOutcomeEndsTheRunAndSpaceReplaysWithoutIntroduction()
	{
		NewGame();
		Play("wait 2", "go Cage Terminal", "2");
		// Find skips inactive objects, so null here means the player is no longer an active object
		// of the scene.
		Assert.Null(GameObject.Find("Player"));
		Play("go Door");
		// Go prints this and returns false before any frames run, so this move takes no time.
		Assert.Contains("The player can't move.", _output.ToString());

		Play("wait 1.9");
		Assert.Equal(string.Empty, Text("Subtitles"));
		Assert.Equal(Color.black, Tint("Fader"));
		Assert.Equal(0f, GameObject.Find("GameOverText").GetComponent<GUIText>().color.a);

		Play("wait 0.8");
		Assert.StartsWith("Do you really have an idea", Text("Subtitles"));
		Assert.InRange(GameObject.Find("GameOverText").GetComponent<GUIText>().color.a, 0.25f, 0.45f);

		// "space" holds the key down for a single frame; the 3 s after it cover the reload and the
		// fade-in.
		Play("wait 1.5", "space", "wait 3");
		Assert.NotNull(GameObject.Find("Player"));
		Assert.Equal(string.Empty, Text("Subtitles"));
		// Output spans both runs, so a single count shows that the replay after the ending did not
		// say the introduction again.
		Assert.Equal(1, _output.ToString().Split("Trying to say: Introduction").Length - 1);
	}

	[Fact]
	public void FlyAwayCarriesTheStatsToTheGameoverScene()
	{
		NewGame();
		Play("go Engine Terminal", "2", "go Flight Control Terminal", "1", "wait 1");
		// Running turns false only when LoadLevel reaches the "gameover" scene.
		Assert.False(Program.Running);
		Assert.Equal(1, GGameStats.Oxygen);
		Assert.Equal(1, GGameStats.Radiation);
		Assert.Contains("Scene gameover", _output.ToString());
	}

	[Fact]
	public void DoorsOpenAndShutFully()
	{
		NewGame();
		Play("go Door");
		Assert.Equal(new Vector3(-2.5f, 0f, 10f), Position("LeftDoor"));
		Assert.Equal(new Vector3(2.5f, 0f, 10f), Position("RightDoor"));
		Assert.Equal(0.5f, GameObject.Find("ProgressBar").transform.localScale.x);
		Assert.Contains("[sound] Open", _output.ToString());

		Play("go Medical Terminal");
		Assert.Equal(new Vector3(-1f, 0f, 10f), Position("LeftDoor"));
		Assert.Equal(new Vector3(1f, 0f, 10f), Position("RightDoor"));
		Assert.Equal(0.8f, GameObject.Find("ProgressBar").transform.localScale.x);
		Assert.Contains("[sound] Close", _output.ToString());
	}

	[Fact]
	public void CameraKeepsItsOffsetAndCloses10PercentAFrame()
	{
		NewGame();
		var start = Position("Main Camera");
		var goal = Position("Door") + (start - Position("Player"));
		Play("go Door");
		// The goal is the door plus the camera's offset from the player, which starts at the
		// origin. For z that is 10 + 10 = 4 after the 30 frames of one move, starting from -6.
		// Each frame keeps 0.9 of the gap, so 10 * 0.9^30 ≈ 0.42 is left, giving z ≈ 3.58.
		Assert.Equal(goal.z - (goal.z - start.z) * Math.Pow(0.9, 30), Position("Main Camera").z, 3);
		Assert.Equal(goal.y, Position("Main Camera").y, 3);
	}

	[Fact]
	public void SolarPanelsOpenOnlyAtEngineExactly2()
	{
		var ai = NewGame();
		// Select is called by command name without a terminal or any frames; the asserts treat its
		// result as whether the command was accepted.
		ai.Select("Run engine diagnostics");
		Assert.False(ai.Select("Open Solar Panels"));
		ai.Select("Run engine diagnostics");
		Assert.True(ai.Select("Open Solar Panels"));
		Assert.Equal(1, ai.Electricity);
		ai.Select("Run engine diagnostics");
		Assert.False(ai.Select("Open Solar Panels"));

		ai = NewGame();
		// Fields are set directly before Select to pick the outcome under test.
		ai.Crew = 2;
		ai.Select("Run engine diagnostics");
		Assert.True(ai.Select("Open Solar Panels"));
	}

	[Fact]
	public void WakePeopleIsRefusedAfterTheLifeSupportIsOff()
	{
		var ai = NewGame();
		Assert.True(ai.Select("Turn off the life-support system"));
		Assert.False(ai.Select("Wake people"));
		Assert.Contains("Trying to say: E9", _output.ToString());
	}

	[Fact]
	public void ProtomoleculeWipesTheCrewAtFood0AndEndsTheGameBelow()
	{
		var ai = NewGame();
		ai.Food = 2;
		ai.Crew = 2;
		ai.Select("Free the protomolecule");
		Assert.Equal(0, ai.Crew);
		Assert.NotNull(GameObject.Find("Player"));
		Assert.Contains("Trying to say: D14", _output.ToString());

		ai = NewGame();
		ai.Food = 1;
		ai.Select("Free the protomolecule");
		Assert.Null(GameObject.Find("Player"));
		Assert.Contains("Trying to say: C14", _output.ToString());
	}

	[Fact]
	public void CarnivoresEndTheGameOnOxygenThenOnSupply()
	{
		var ai = NewGame();
		ai.Select("Let carnivores out");
		Assert.Contains("Trying to say: D7", _output.ToString());

		ai = NewGame();
		ai.Oxygen = 1;
		ai.Select("Let carnivores out");
		Assert.Contains("Trying to say: C7", _output.ToString());
		Assert.Null(GameObject.Find("Player"));
	}

	[Fact]
	public void SynthesizeFoodSaysOnlyItsOwnOutcome()
	{
		var ai = NewGame();
		ai.Electricity = 2;
		ai.Select("Synthesize food");
		Assert.Equal(2, ai.Supply);
		Assert.Contains("Trying to say: B16", _output.ToString());

		ai = NewGame();
		ai.Oxygen = 1;
		ai.Select("Synthesize food");
		// Subtitles.Show starts its text only after its delay, so frames must run before the
		// phrase is visible.
		Play("wait 1");
		Assert.StartsWith("Ooh, great scientist", Text("Subtitles"));

		ai = NewGame();
		ai.Select("Synthesize food");
		Play("wait 4");
		Assert.StartsWith("Just great.", Text("Subtitles"));
		// Output keeps growing across the three NewGame calls, so one B16 in total means only the
		// first game said it.
		Assert.Equal(1, _output.ToString().Split("Trying to say: B16").Length - 1);
	}
}
