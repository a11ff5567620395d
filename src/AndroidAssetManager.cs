using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Points the native side at the package's assets folder, which JSB.SetRootDir paths are resolved
/// against.
/// </summary>
public static class AndroidAssetManager {
	[DllImport ("jsbinterface", EntryPoint = "initAssetManager", CallingConvention = CallingConvention.Cdecl)]
	private static extern void initAssetManager(string assetsPath);

	public static void Init() {
		initAssetManager(Application.dataPath + "/assets");
	}
}
