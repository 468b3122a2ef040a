// Stand-in for the Windows Script Host COM library (IWshRuntimeLibrary, wshom.ocx), which can't
// be had here: the shell object, of which the program uses CreateShortcut only.
namespace IWshRuntimeLibrary
{
	/// <summary>
	/// The shell object; it hands out shortcuts for a file path.
	/// </summary>
	public class WshShellClass
	{
		/// <summary>
		/// A shortcut to be written to pathLink by its Save(); nothing is written before.
		/// As with the COM library, the result is an object the caller casts to IWshShortcut.
		/// </summary>
		public object CreateShortcut(string pathLink)
		{
			return new WshShortcutClass(pathLink);
		}
	}
}
