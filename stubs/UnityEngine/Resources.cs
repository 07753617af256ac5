// Stand-in for Unity's Resources: assets from a folder, UNITY_RESOURCES (default Resources/ beside
// the program). A text asset is a file with any extension; a texture or audio clip is a placeholder
// found by name.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		public static string Folder = Environment.GetEnvironmentVariable("UNITY_RESOURCES") ?? Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) { return Load(path, typeof(TextAsset)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(Folder, Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			if (systemTypeInstance == typeof(TextAsset)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			var asset = (Object)Activator.CreateInstance(systemTypeInstance);
			asset.name = Path.GetFileName(path);
			return asset;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}
}
