// Stand-in for the Windows Script Host COM library (IWshRuntimeLibrary, wshom.ocx), which can't
// be had here: the shortcut interface, with the members the program sets before Save().
namespace IWshRuntimeLibrary
{
	/// <summary>
	/// A shortcut to a program, written to its file by Save().
	/// </summary>
	public interface IWshShortcut
	{
		/// <summary>Program the shortcut starts.</summary>
		string TargetPath { get; set; }

		/// <summary>Command line given to the program, as typed (quotes included).</summary>
		string Arguments { get; set; }

		/// <summary>Folder the program starts in.</summary>
		string WorkingDirectory { get; set; }

		/// <summary>Text shown for the shortcut.</summary>
		string Description { get; set; }

		/// <summary>Icon file, optionally followed by ", index".</summary>
		string IconLocation { get; set; }

		void Save();
	}
}
