// Stand-in for the Windows Script Host COM library (IWshRuntimeLibrary, wshom.ocx), which can't
// be had here: the shortcut object. Save() writes a freedesktop desktop entry ([Desktop Entry],
// Type=Application, Exec=program and arguments) to the path given to CreateShortcut, the form of
// a shortcut on the desktops of this system; a .exe program is started through mono.
using System;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
	internal class WshShortcutClass : IWshShortcut
	{
		private readonly string m_fullName;
		private string m_targetPath = string.Empty;
		private string m_arguments = string.Empty;
		private string m_workingDirectory = string.Empty;
		private string m_description = string.Empty;
		private string m_iconLocation = string.Empty;

		internal WshShortcutClass(string fullName)
		{
			m_fullName = fullName;
		}

		public string TargetPath
		{
			get { return m_targetPath; }
			set { m_targetPath = value ?? string.Empty; }
		}

		public string Arguments
		{
			get { return m_arguments; }
			set { m_arguments = value ?? string.Empty; }
		}

		public string WorkingDirectory
		{
			get { return m_workingDirectory; }
			set { m_workingDirectory = value ?? string.Empty; }
		}

		public string Description
		{
			get { return m_description; }
			set { m_description = value ?? string.Empty; }
		}

		public string IconLocation
		{
			get { return m_iconLocation; }
			set { m_iconLocation = value ?? string.Empty; }
		}

		public void Save()
		{
			if (m_targetPath.Length == 0)
				throw new InvalidOperationException("The shortcut has no target.");

			string exec = Quote(LocalPath(m_targetPath));
			// A .NET program is not started by the system itself here but through the runtime.
			if (Type.GetType("Mono.Runtime") != null && m_targetPath.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
				exec = "mono " + exec;
			if (m_arguments.Length > 0)
				exec += " " + Escape(m_arguments).Replace("%", "%%");

			StringBuilder entry = new StringBuilder();
			entry.Append("[Desktop Entry]\n");
			entry.Append("Type=Application\n");
			entry.Append("Name=").Append(Escape(m_description.Length > 0 ? m_description : Path.GetFileNameWithoutExtension(m_fullName))).Append('\n');
			if (m_description.Length > 0)
				entry.Append("Comment=").Append(Escape(m_description)).Append('\n');
			entry.Append("Exec=").Append(exec).Append('\n');
			if (m_workingDirectory.Length > 0)
				entry.Append("Path=").Append(Escape(LocalPath(m_workingDirectory))).Append('\n');
			// "C:\...\MibeTo.exe, 0": the icon file without its index.
			int comma = m_iconLocation.LastIndexOf(',');
			string icon = LocalPath(comma >= 0 ? m_iconLocation.Substring(0, comma) : m_iconLocation).Trim();
			if (icon.Length > 0)
				entry.Append("Icon=").Append(Escape(icon)).Append('\n');
			entry.Append("Terminal=false\n");

			string folder = Path.GetDirectoryName(m_fullName);
			if (folder.Length > 0 && !Directory.Exists(folder))
				Directory.CreateDirectory(folder);
			File.WriteAllText(m_fullName, entry.ToString(), new UTF8Encoding(false));
		}

		/// <summary>
		/// The program builds its paths with "\"; here they are written with this system's separator.
		/// </summary>
		private static string LocalPath(string path)
		{
			return path.Replace('\\', Path.DirectorySeparatorChar);
		}

		/// <summary>
		/// A string value of a desktop entry: backslashes and line breaks escaped.
		/// </summary>
		private static string Escape(string value)
		{
			return value.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t");
		}

		/// <summary>
		/// One quoted word of the Exec key: ", `, $ and \ take a backslash inside the quotes,
		/// then the value is escaped as any string, and % is doubled.
		/// </summary>
		private static string Quote(string word)
		{
			StringBuilder quoted = new StringBuilder("\"");
			foreach (char c in word)
			{
				if (c == '"' || c == '`' || c == '$' || c == '\\')
					quoted.Append('\\');
				quoted.Append(c);
			}
			quoted.Append('"');
			return Escape(quoted.ToString()).Replace("%", "%%");
		}
	}
}
