using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class JobTests
{
	[Fact]
	public void EachClickUploadsAndDownloadsTheImage()
	{
		// The start runs in a process of its own, so the SDK it initializes stays out of this one.
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + typeof(Start).Assembly.Location + "\"");
		info.RedirectStandardInput = true;
		info.RedirectStandardOutput = true;
		using (Process start = Process.Start(info))
		{
			// Start draws one frame before reading and one after each line, so these two lines
			// make three frames, the last two clicking the button.
			start.StandardInput.Write("Upload & Download\nUpload & Download\n");
			start.StandardInput.Close();
			string screen = start.StandardOutput.ReadToEnd();
			start.WaitForExit();
			Assert.Equal(2, Regex.Matches(screen, "#####Load image ").Count);
			Assert.Equal(2, Regex.Matches(screen, "SUCCESS!!!!!").Count);
			Assert.EndsWith("SUCCESS!!!!!", screen.TrimEnd());
		}
	}

	[Fact]
	public void ClickBeforeSetUpFailsToRegister()
	{
		// Nothing in this process calls DemoInitializeBehaviour.Awake.
		StringWriter screen = new StringWriter();
		Console.SetOut(screen);
		GUI.Click = "Upload & Download";
		typeof(Main).GetMethod("OnGUI", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new Main(), null);
		// Kii.AppID is still null, so RegisterAsPseudoUser passes InvalidOperationException to its
		// callback.
		Assert.Contains("ERROR: Failed to register user\nSystem.InvalidOperationException\n", screen.ToString());
	}
}
