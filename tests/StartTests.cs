using System.Diagnostics;
using System.IO;
using Xunit;

// C1: the start, as the Unity player runs it: a fresh process boots the stub scene to the title screen.
public class StartTests
{
	// runs the host for 400 frames on the given PlayerPrefs file; its exit code must be 0 (no exception)
	static string Start(string prefs)
	{
		string host = Path.Combine(System.AppContext.BaseDirectory, "Host.dll");
		// The argument 400 is the number of frames the host runs.
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + host + "\" 400") { RedirectStandardOutput = true };
		// Each run reads and writes its own prefs file, so runs do not share a profile.
		start.Environment["UNITY_PLAYERPREFS"] = prefs;
		using (Process run = Process.Start(start))
		{
			// Standard output is read to the end before waiting. Waiting first can hang once the
			// output pipe fills.
			string log = run.StandardOutput.ReadToEnd();
			run.WaitForExit();
			Assert.Equal(0, run.ExitCode);
			return log;
		}
	}

	[Fact]
	public void BootsFromTheStubSceneToTheTitle()
	{
		// A file name that does not exist yet stands for a new profile.
		string log = Start(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
		Assert.Contains("stub scene left: False", log);
		Assert.Matches("pages shown: .*sc_splash", log);
	}

	// a profile with no screen calibration yet (as "reset save" leaves it) opens the calibration instead of the title
	[Fact]
	public void BootsToTheScreenCalibrationOnAProfileThatHasNone()
	{
		string prefs = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		// The game entry is a JSON string inside JSON, so its quotes are escaped twice.
		File.WriteAllText(prefs, "{\"strings\":{\"game\":\"{\\\"_stats(Clone)\\\":{\\\"ProgressionStats\\\":{\\\"setScreen\\\":false}}}\"}}");
		string log = Start(prefs);
		Assert.Matches("pages shown: .*sc_AdjustScreen", log);
		Assert.DoesNotMatch("pages shown: .*sc_splash", log);
	}
}
