// A plain stand-in for the Unity engine, which cannot be had here: only the members that src/ calls.
// The screen is drawn as text on the console.
using System;
using System.IO;

namespace UnityEngine
{
	public class MonoBehaviour
	{
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public struct Rect
	{
		public Rect(float x, float y, float width, float height)
		{
		}
	}

	public class GUI
	{
		// The label of the button that the host clicks in the frame it draws; null draws without a click.
		public static string Click;

		public static void Label(Rect position, string text)
		{
			Console.WriteLine(text);
		}

		public static bool Button(Rect position, string text)
		{
			Console.WriteLine("[" + text + "]");
			return text == Click;
		}
	}

	public class TextAsset
	{
		public byte[] bytes;
	}

	public class Resources
	{
		// Resources ship as raw bytes in Resources/ beside the program; a missing one loads as null.
		public static object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".bytes");
			if (!File.Exists(file))
			{
				return null;
			}
			TextAsset asset = new TextAsset();
			asset.bytes = File.ReadAllBytes(file);
			return asset;
		}
	}

	public class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}
