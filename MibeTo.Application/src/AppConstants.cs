/*
 * Holds fixed values for the application: the live service address, layout sizes, page format
 * strings, session timings, a colour pair and the C# source skeleton for a user script class.
 * TemplateClass rebuilds that skeleton with a StringBuilder on each read, while the other members
 * are compile-time constants or static fields.
 */
using System;
using System.Drawing;
using System.Text;

namespace MibeTo.Application
{
	/// <summary>
	/// Défini les constantes utilisée pour l'application
	/// </summary>
	public class AppConstants
	{
		#region Variables internes
		internal const string BASE_LIVE_URL = "http://www.cellar-live.example/wslive/LiveMibeTo.asmx";

		internal const int EXPLORER_PANE_WIDTH = 264;
		internal const int APP_HEADER_HEIGHT = 40;
		internal const string TEMPLATE_FILE = "Template.oc";
		/// <summary>
		/// Composite format strings: {0} and {1} are the two values a caller fills in, for example
		/// with string.Format.
		/// </summary>
		public const string OCW_REDIRECT_PAGE = "Redirect.aspx?Type={0}&Target={1}";
		public const string OCW_FINDER_PAGE = "Finder.aspx?Search={0}&Year={1}";
		public const string EMPTY_ITEM_TEXT = "(Vide)";
		internal const string NAMESPACE = "namespace MibeTo.Application";
		/// <summary>
		/// Must match the class name written into TemplateClass, which spells it out rather than
		/// building it from this constant, so renaming one requires renaming the other.
		/// </summary>
		internal const string CLASS_NAME = "UserScript";

		// 30 minutes de session
		public const int LIVE_SESSION_TIMEOUT = 1800000;
		/// <summary>
		/// In the same unit, where 1800000 is 30 minutes, this is 20 minutes, shorter than the
		/// session timeout.
		/// </summary>
		public const int KEEP_ALIVE_TIMEOUT = 1200000;

		// Template de script
		internal static string TemplateClass
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				
				// Ajout des directives using
				sb.Append("using System;\nusing System.Collections;\nusing System.Windows.Forms;\nusing MibeTo.Framework.Core;\nusing MibeTo.Application.Charting;\nusing MibeTo.Application;\nusing System.Reflection;\nusing System.Runtime.CompilerServices;\nusing System.Data;\n");

				// Ajout de quelques attributs
				sb.Append("[assembly: AssemblyTitle(\"Dynamic MibeTo Script\")]\n");
				sb.Append("[assembly: AssemblyDescription(\"Script a durée de vie limitée\")]\n");
				sb.Append("[assembly: AssemblyConfiguration(\"\")]\n");
				sb.Append("[assembly: AssemblyCompany(\"MibeTo\")]\n");
				sb.Append("[assembly: AssemblyProduct(\"MibeTo\")]\n");
				sb.Append("[assembly: AssemblyCopyright(\"Jean Dupont\")]\n");
				sb.Append("[assembly: AssemblyTrademark(\"\")]\n");
				sb.Append("[assembly: AssemblyCulture(\"\")]\t\n");
				sb.Append("[assembly: AssemblyVersion(\"0.6.*\")]\n");
				sb.Append("[assembly: AssemblyDelaySign(false)]\n");
				sb.Append("[assembly: AssemblyKeyFile(\"\")]\n");
				sb.Append("[assembly: AssemblyKeyName(\"\")]\n");

				// Définition du namespace
				sb.Append(NAMESPACE);
				// NAMESPACE carries the namespace keyword and name but no brace, so the opening
				// brace of the namespace block is appended here.
				sb.Append("{\n");
				
				// Définition de la classe
				sb.Append("[Serializable]\npublic sealed class UserScript : IScript");
				sb.Append("{\n");

				// Constructeur
				sb.Append("public UserScript(){}\n");

				// Fonction de démarrage
				sb.Append("public void Run(MibeTo.Application.IApplication App){\n{0}\n}\n");

				// Fin de la classe
				sb.Append("static void Main(){}\n");
				sb.Append("}\n");

				// Fin du namespace
				sb.Append("}\n");

				// The returned text places one sealed, serializable UserScript class implementing
				// IScript in the namespace, with an empty constructor, a Run method whose body is
				// the {0} placeholder, and an empty static Main.
				return sb.ToString();
			}
		}

		internal static Color START_COLOR = Color.White;
		internal static Color END_COLOR = Color.FromArgb(153, 198, 241);
		#endregion
	}
}
