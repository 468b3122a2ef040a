using System;
using System.IO;
using System.Drawing;
using System.Reflection;

namespace MibeTo.Controls.Helper
{
	/// <summary>
	/// Reads the pictures embedded in the application assembly by their manifest names
	/// (MibeTo.Application.Resources.&lt;name&gt;); this library cannot reference the application,
	/// so the assembly is found by its name at the first call.
	/// </summary>
	public sealed class RessourceHelper
	{
		/// <summary>
		/// Pictures the search pane asks for by name; each member is the file name without ".gif".
		/// </summary>
		public enum EnumRessource
		{
			searchcenter,
			loupe,
			puceoc
		}

		private const string APPLICATION_ASSEMBLY = "MibeTo.Application";
		private const string RESOURCES_NAMESPACE = "MibeTo.Application.Resources.";

		private static Assembly m_assembly = null;

		private RessourceHelper()
		{
		}

		/// <summary>
		/// The loaded application assembly, else the one loaded by name; null when it cannot be
		/// found, so every picture reads as missing.
		/// </summary>
		private static Assembly GetAssembly()
		{
			if (m_assembly == null)
			{
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (assembly.GetName().Name == APPLICATION_ASSEMBLY)
					{
						m_assembly = assembly;
						break;
					}
				}
				if (m_assembly == null)
				{
					try
					{
						m_assembly = Assembly.Load(APPLICATION_ASSEMBLY);
					}
					catch (IOException)
					{
						m_assembly = null;
					}
				}
			}
			return m_assembly;
		}

		private static Stream GetStream(string resourceName)
		{
			Assembly assembly = GetAssembly();
			if (assembly == null)
				return null;
			return assembly.GetManifestResourceStream(resourceName);
		}

		/// <summary>
		/// A new Image on each call, which the caller may dispose; null when no resource has that
		/// name. The stream stays open, as GDI+ reads it for the life of the image (animated gifs).
		/// </summary>
		public static Image GetImage(string resourceName)
		{
			Stream stream = GetStream(resourceName);
			if (stream == null)
				return null;
			return Image.FromStream(stream);
		}

		public static Image GetImage(EnumRessource ressource)
		{
			return GetImage(RESOURCES_NAMESPACE + ressource.ToString() + ".gif");
		}

		public static Icon GetIcon(string resourceName)
		{
			Stream stream = GetStream(resourceName);
			if (stream == null)
				return null;
			using (stream)
			{
				return new Icon(stream);
			}
		}

		/// <summary>
		/// The toolbar separator, drawn here: a 2x20 groove, a gray line with a white one to its
		/// right, shown centred in the 8x24 box before each bar.
		/// </summary>
		public static Image GetSep()
		{
			Bitmap bmp = new Bitmap(2, 20);
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
			{
				g.DrawLine(Pens.Gray, 0, 0, 0, 19);
				g.DrawLine(Pens.White, 1, 0, 1, 19);
			}
			return bmp;
		}
	}
}
