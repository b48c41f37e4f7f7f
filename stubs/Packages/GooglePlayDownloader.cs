// Stand-in for the Google Play expansion-file (OBB) downloader plugin. External storage is the
// folder named by $EXPANSION_FILE_PATH; FetchOBB stands in for the store's download.
using System;
using System.IO;
using System.Linq;

public static class GooglePlayDownloader
{
	const string MainFileName = "main.1.app.obb";

	/// <summary>Null when the setting is missing or its folder does not exist: no external storage.</summary>
	public static string GetExpansionFilePath()
	{
		string path = Environment.GetEnvironmentVariable("EXPANSION_FILE_PATH");
		return !string.IsNullOrEmpty(path) && Directory.Exists(path) ? path : null;
	}

	/// <summary>The main OBB file in that folder, or null.</summary>
	public static string GetMainOBBPath(string expansionFilePath)
	{
		if (expansionFilePath == null || !Directory.Exists(expansionFilePath)) return null;
		return Directory.GetFiles(expansionFilePath, "main.*.obb").FirstOrDefault();
	}

	public static void FetchOBB()
	{
		string folder = GetExpansionFilePath();
		if (folder != null) File.WriteAllText(Path.Combine(folder, MainFileName), "expansion file");
	}
}
