// Stand-in for Google's expansion-file downloader plug-in (the store's download service can't be
// had). The expansion folder comes from the EXPANSION_FILE_PATH setting (environment), null when
// unset; FetchOBB copies the main file from the folder named by EXPANSION_SOURCE_PATH.
using System;
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader {
	public static string GetExpansionFilePath() {
		return Environment.GetEnvironmentVariable("EXPANSION_FILE_PATH");
	}

	public static string GetMainOBBPath(string expansionFilePath) {
		return FindOBB(expansionFilePath, "main.*.obb");
	}

	public static string GetPatchOBBPath(string expansionFilePath) {
		return FindOBB(expansionFilePath, "patch.*.obb");
	}

	static string FindOBB(string folder, string pattern) {
		if (folder == null || !Directory.Exists(folder)) return null;
		string[] files = Directory.GetFiles(folder, pattern);
		return files.Length > 0 ? files[0] : null;
	}

	public static void FetchOBB() {
		string source = GetMainOBBPath(Environment.GetEnvironmentVariable("EXPANSION_SOURCE_PATH"));
		string target = GetExpansionFilePath();
		if (source == null || target == null) {
			Debug.Log("GooglePlayDownloader: no expansion source to fetch from");
			return;
		}
		Directory.CreateDirectory(target);
		File.Copy(source, Path.Combine(target, Path.GetFileName(source)), true);
	}
}
