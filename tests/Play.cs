using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in and the scripts keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs frames of the engine stand-in and returns what they printed.
/// </summary>
public static class Play
{
	public static string Frames(int count)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Engine.RunFrames(count);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
