// The start: does Unity's part for the scene. It creates DemoInitializeBehaviour and calls its Awake,
// creates Main, then draws a frame at start and after each line read; a line that is a button's
// label clicks that button in that frame.
using System;
using System.Reflection;
using UnityEngine;

public class Start
{
	public static void Main()
	{
		new DemoInitializeBehaviour().Awake();
		Main main = new Main();
		// Unity calls OnGUI although it is private.
		MethodInfo onGUI = typeof(Main).GetMethod("OnGUI", BindingFlags.Instance | BindingFlags.NonPublic);
		string line = null;
		do
		{
			GUI.Click = line;
			onGUI.Invoke(main, null);
		} while ((line = Console.ReadLine()) != null);
	}
}
