using System.Diagnostics;
using System.IO;
using Xunit;

// C1: the start, as the Unity player runs it: a fresh process boots the stub scene to the title screen.
public class StartTests
{
	[Fact]
	public void BootsFromTheStubSceneToTheTitle()
	{
		string host = Path.Combine(System.AppContext.BaseDirectory, "Host.dll");
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + host + "\" 400") { RedirectStandardOutput = true };
		start.Environment["UNITY_PLAYERPREFS"] = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		using (Process run = Process.Start(start))
		{
			string log = run.StandardOutput.ReadToEnd();
			run.WaitForExit();
			Assert.Equal(0, run.ExitCode);
			Assert.Contains("stub scene left: False", log);
			Assert.Matches("pages shown: .*sc_splash", log);
		}
	}
}
