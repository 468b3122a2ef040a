using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Microsoft.CSharp;

namespace MibeTo.Application
{
	/// <summary>
	/// Compile le texte d'un script dans le modèle AppConstants.TemplateClass, avec le compilateur
	/// C# du framework, contre les assemblages du programme, puis exécute son IScript.Run.
	/// L'assemblage compilé est gardé dans le dossier du cache sous un nom tiré du texte, si bien
	/// qu'un même script n'est compilé qu'une fois.
	/// </summary>
	public class ScriptHost : IDisposable
	{
		#region Private Members
		private const string SLOT = "{0}";
		private const string FILE_PREFIX = "Script_";

		/// <summary>
		/// Assemblages déjà chargés, par fichier du cache : un script relancé n'est pas rechargé.
		/// </summary>
		private static Hashtable m_loaded = new Hashtable();

		private IApplication m_application = null;
		private string m_scriptText = null;
		private string m_cacheDir = null;
		private string m_assemblyFile = null;
		private string m_errors = string.Empty;
		private CSharpCodeProvider m_provider = null;
		#endregion

		#region Constructor
		/// <summary>
		/// Constructeur d'une instance de la classe.
		/// </summary>
		/// <param name="application">Application passée au script</param>
		/// <param name="scriptText">Corps de la méthode Run du script</param>
		/// <param name="cacheDir">Dossier des assemblages compilés</param>
		public ScriptHost(IApplication application, string scriptText, string cacheDir)
		{
			m_application = application;
			m_scriptText = (scriptText == null ? string.Empty : scriptText);
			m_cacheDir = cacheDir;
			m_provider = new CSharpCodeProvider();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Erreurs de la dernière compilation ou exécution, une par ligne ; les lignes citées sont
		/// celles du texte du script.
		/// </summary>
		public string Errors
		{
			get { return m_errors; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Compile le script, ou reprend l'assemblage du cache compilé pour le même texte.
		/// </summary>
		public bool Compil()
		{
			m_errors = string.Empty;
			string source = AppConstants.TemplateClass.Replace(SLOT, m_scriptText);
			string file = Path.GetFullPath(Path.Combine(m_cacheDir, FILE_PREFIX + Hash(source) + ".dll"));
			if (File.Exists(file))
			{
				m_assemblyFile = file;
				return true;
			}

			if (!Directory.Exists(m_cacheDir))
				Directory.CreateDirectory(m_cacheDir);

			CompilerParameters parameters = new CompilerParameters(GetReferences());
			parameters.GenerateExecutable = false;
			parameters.GenerateInMemory = false;
			parameters.IncludeDebugInformation = false;
			parameters.OutputAssembly = file;

			CompilerResults results = m_provider.CompileAssemblyFromSource(parameters, source);
			// The user's text starts on the line of the slot, so compiler lines are shifted back
			// by the template lines above it: line 1 is the first line of the script. An error
			// found at the template's closing brace (a missing ';' at the end) is on the script's
			// last line.
			int offset = CountLines(AppConstants.TemplateClass.Substring(0, AppConstants.TemplateClass.IndexOf(SLOT)));
			int lastLine = CountLines(m_scriptText.TrimEnd()) + 1;
			StringBuilder errors = new StringBuilder();
			foreach (CompilerError error in results.Errors)
			{
				if (error.IsWarning) continue;
				errors.AppendFormat("Ligne {0} : {1} {2}", Math.Min(error.Line - offset, lastLine), error.ErrorNumber, error.ErrorText);
				errors.Append(Environment.NewLine);
			}
			m_errors = errors.ToString();

			if (m_errors.Length > 0 || !File.Exists(file))
			{
				m_assemblyFile = null;
				return false;
			}
			m_assemblyFile = file;
			return true;
		}

		/// <summary>
		/// Exécute le script compilé ; une exception du script est rendue dans Errors.
		/// </summary>
		public bool Run()
		{
			if (m_assemblyFile == null && !Compil())
				return false;

			m_errors = string.Empty;
			try
			{
				Assembly assembly = (Assembly)m_loaded[m_assemblyFile];
				if (assembly == null)
				{
					// Loaded from its bytes so that its references bind to the program's own
					// assemblies, and the cache file stays free to be cleared.
					assembly = Assembly.Load(File.ReadAllBytes(m_assemblyFile));
					m_loaded[m_assemblyFile] = assembly;
				}
				string typeName = AppConstants.NAMESPACE.Substring(AppConstants.NAMESPACE.LastIndexOf(' ') + 1)
					+ "." + AppConstants.CLASS_NAME;
				IScript script = (IScript)assembly.CreateInstance(typeName);
				script.Run(m_application);
				return true;
			}
			catch (Exception e)
			{
				m_errors = e.GetType().FullName + " : " + e.Message;
				m_application.WriteDebug("ScriptHost : Erreur " + e.ToString());
				return false;
			}
		}

		public void Dispose()
		{
			if (m_provider != null)
			{
				m_provider.Dispose();
				m_provider = null;
			}
		}
		#endregion

		#region Private Helpers
		/// <summary>
		/// Les assemblages du programme et ceux qu'il utilise, plus les bibliothèques des using du
		/// modèle, une fois chacun.
		/// </summary>
		private static string[] GetReferences()
		{
			Hashtable names = new Hashtable();
			ArrayList files = new ArrayList();
			Assembly[] roots = new Assembly[] {typeof(IScript).Assembly, typeof(MibeTo.Framework.Core.Cellar).Assembly};
			for (int i = 0; i < roots.Length; i++)
			{
				AddReference(roots[i], names, files);
				AssemblyName[] referenced = roots[i].GetReferencedAssemblies();
				for (int j = 0; j < referenced.Length; j++)
				{
					try
					{
						AddReference(Assembly.Load(referenced[j]), names, files);
					}
					catch
					{
						// A reference the program never loads is not needed by a script either.
					}
				}
			}
			string[] system = new string[] {"System", "System.Data", "System.Drawing", "System.Windows.Forms", "System.Xml"};
			for (int i = 0; i < system.Length; i++)
			{
				if (!names.Contains(system[i]))
				{
					names[system[i]] = system[i];
					files.Add(system[i] + ".dll");
				}
			}
			return (string[])files.ToArray(typeof(string));
		}

		private static void AddReference(Assembly assembly, Hashtable names, ArrayList files)
		{
			// mscorlib is always given to the compiler.
			string name = assembly.GetName().Name;
			if (assembly == typeof(object).Assembly || names.Contains(name) || assembly.Location.Length == 0)
				return;
			names[name] = name;
			files.Add(assembly.Location);
		}

		private static int CountLines(string text)
		{
			int count = 0;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '\n') count++;
			}
			return count;
		}

		private static string Hash(string text)
		{
			using (MD5 md5 = MD5.Create())
			{
				byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < hash.Length; i++)
					sb.Append(hash[i].ToString("x2"));
				return sb.ToString();
			}
		}
		#endregion
	}
}
