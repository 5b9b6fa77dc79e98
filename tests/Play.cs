using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in and the scripts keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs frames of the engine stand-in and returns what they printed; the tests' shared checks.
/// </summary>
public static class Play
{
	public static string Frames(int count) => Output(() => Engine.RunFrames(count));

	// What the action printed to the console.
	public static string Output(Action run)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			run();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	public static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) =>
		Assert.True((expected - actual).magnitude < tolerance, expected + " != " + actual);

	// An euler angle in -180..180.
	public static float Signed(float angle) => angle > 180 ? angle - 360 : angle;
}
