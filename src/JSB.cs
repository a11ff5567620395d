/*
 * Binds functions exported by the native jsbinterface library to static methods using the cdecl
 * convention. The same library is given the assets folder by AndroidAssetManager, and SetRootDir
 * paths are resolved against it. Load and Initialize report success as a bool, and RunLoop takes
 * the time step to advance.
 */
using System.Runtime.InteropServices;

/// <summary>
/// Calls into the native flight engine wrapper. Properties are read and written by path, such as
/// "fcs/elevator-cmd-norm".
/// </summary>
public static class JSB {
	[DllImport ("jsbinterface", EntryPoint = "setRootDir", CallingConvention = CallingConvention.Cdecl)]
	public static extern void SetRootDir(string dir);
	[DllImport ("jsbinterface", EntryPoint = "load", CallingConvention = CallingConvention.Cdecl)]
	public static extern bool Load(string model);
	[DllImport ("jsbinterface", EntryPoint = "initialize", CallingConvention = CallingConvention.Cdecl)]
	public static extern bool Initialize(int mode);
	[DllImport ("jsbinterface", EntryPoint = "runLoop", CallingConvention = CallingConvention.Cdecl)]
	public static extern void RunLoop(float dt);
	[DllImport ("jsbinterface", EntryPoint = "hold", CallingConvention = CallingConvention.Cdecl)]
	public static extern void Hold(bool hold);
	/// <summary>
	/// Property values cross as double whatever the property holds.
	/// </summary>
	[DllImport ("jsbinterface", EntryPoint = "getProperty", CallingConvention = CallingConvention.Cdecl)]
	public static extern double GetProperty(string prop);
	[DllImport ("jsbinterface", EntryPoint = "setProperty", CallingConvention = CallingConvention.Cdecl)]
	public static extern void SetProperty(string prop, double val);
	[DllImport ("jsbinterface", EntryPoint = "terminate", CallingConvention = CallingConvention.Cdecl)]
	public static extern void Terminate();
}
