/*
 * Breaks each job partway through, by a wrong or repeated input or by the turn to night, and
 * checks that its progress and drawn path reset. The last test checks that the rhythm prompts stop
 * while the player is away from the machine.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on: restarts, resets and the paths' limits.
/// </summary>
public class Rules
{
	[Fact]
	public void EdgeTracingRestartsOnARepeatedEdgeAndWipesAtTheOtherPhase()
	{
		Jobs.Load(0);
		// Going back along L0-L1 repeats an edge and restarts the trace.
		Jobs.Clicks("L0 L1 L0");
		Assert.Equal(0, Hamilton.instance.prog);
		Assert.Null(Hamilton.instance.prevLobo);
		// The 0.6-second wait lets the cleared segments fade out and go.
		Host.Wait(0.6f);
		Assert.Equal(0, Jobs.Count("Segment"));
		Jobs.Clicks("L0 L1 L4");
		Jobs.UntilNight();
		Assert.Equal(0, Hamilton.instance.prog);
	}

	[Fact]
	public void SimonRestartsOnAWrongKeyAndAtNight()
	{
		Jobs.Load(0);
		Jobs.Clicks("S5 S1");
		// Two right keys of the eight-step order give 2 / 8.
		Assert.Equal(2 / 8f, SimonDice.instance.prog);
		// S0 is not S6, the third key of the order, so progress goes back to 0.
		Host.Click("S0");
		Assert.Equal(0, SimonDice.instance.prog);
		Jobs.Clicks("S5 S1");
		Jobs.UntilNight();
		Assert.Equal(0, SimonDice.instance.prog);
	}

	[Fact]
	public void BallsKeepOffTheOthersPathAndStepBack()
	{
		Jobs.Load(0);
		// (2, -4) lies off M0's edges, so the ball stays at M0.
		Host.Drag("BlueBall", 2, -4);
		Assert.Equal(Host.Find("M0").transform.position, Host.Find("BlueBall").transform.position);
		// Stepping back from (4, -5) to (3, -5) undoes the half progress and leaves only the first
		// segment drawn.
		Host.Drag("BlueBall", 3, -5, 4, -5, 3, -5);
		Assert.Equal(0, LabyBolitas.prog);
		Assert.Equal(Host.Find("M1").transform.position, Host.Find("BlueBall").transform.position);
		Assert.Equal(1, Jobs.Count("Segment"));
	}

	[Fact]
	public void ObstacleOrNightClearsThePath()
	{
		Jobs.Load(0);
		// O9h breaks the way after O2h and clears it.
		Jobs.Clicks("O0h O1h O2h O9h");
		Assert.Equal(0, Obstaculos.instance.prog);
		Jobs.Clicks("O0h O1h");
		Jobs.UntilNight();
		Assert.Equal(0, Obstaculos.instance.prog);
		Assert.Equal(Color.red, Jobs.Colour("O8h"));
		Assert.Equal(Color.clear, Jobs.Colour("O1h"));
	}

	[Fact]
	public void MissingResetsOnAWrongKeyAndAtNight()
	{
		Jobs.Load(0);
		Jobs.Clicks("K5 K8");
		Assert.True(Host.Find("Result1") != null && Host.Find("Result2") == null);
		Host.Click("K9");
		Assert.Equal(0, Missing.instance.prog);
		Host.Click("K5");
		Jobs.UntilNight();
		Assert.Equal(0, Missing.instance.prog);
	}

	[Fact]
	public void PromptsStopWhenThePlayerLeaves()
	{
		Jobs.Load(1);
		// Five units away the machine goes inactive and removes its prompts.
		Host.Find("Player").transform.position = new Vector3(5, 0, 0);
		Host.Wait(2);
		Assert.Equal(LoveMachine.MachineState.Inactive, Host.Find("LoveMachine").GetComponent<LoveMachine>().State);
		Assert.Equal(0, Jobs.Count("Prompt"));
		Host.Find("Player").transform.position = Vector3.zero;
		Host.Wait(1);
		Host.Find("Player").transform.position = new Vector3(5, 0, 0);
		Host.Wait(2);
		Assert.Equal(0, Jobs.Count("Prompt"));
	}
}
