using System;
using System.IO;
using System.Net;
using System.Text;
using System.Reflection;
using System.Configuration;

namespace MibeTo.Application
{
	/// <summary>
	/// Classe de rapport de bug
	/// </summary>
	internal sealed class BugReport
	{
		/// <summary>
		/// Constructeur
		/// </summary>
		public BugReport()
		{
			
		}

		/// <summary>
		/// Envoi le fichier de log en tant que rapport
		/// </summary>
		public bool Send()
		{
			// Récupère le fichier de log
			string content = GetFileContent();

			// Vérifier si l'on a du contenu de debug
			if(content==string.Empty)
				return false;

			bool success	= false;

			// Préparation des données à envoyer
			UTF8Encoding Enc	= new UTF8Encoding();
			// The log is URL encoded, so '&', '=' and '+' in it do not change how the
			// server parses the form.
			string poststring	= "bug="+ WebUtility.UrlEncode(content);
			byte[] data			= Enc.GetBytes (poststring);

			// On vérifie l'apsetting de la configuration
			HttpWebRequest req	= null;
			Stream reqStream	= null;
			try
			{
				req					= (HttpWebRequest)WebRequest.Create("http://www.cellar-live.example/__ocbugreport.aspx");
				req.Method = "POST";	

				// Check Proxy parameter
				string proxy		= ConfigurationSettings.AppSettings["Proxy"];
				string user			= ConfigurationSettings.AppSettings["ProxyUserName"];
				string passwd		= ConfigurationSettings.AppSettings["ProxyPassword"];
				
				// Assignation du proxy si il existe
				if(proxy!=null && proxy!=string.Empty)
				{
					req.Proxy = new WebProxy(proxy);
				}

				// Assignation des informations d'identification
				if(user!=null && user!=string.Empty)
				{
					// When no Proxy is set, this sets credentials on the request's default proxy.
					req.Proxy.Credentials = new NetworkCredential(user, passwd);
				}

				// Set the content type and length
				req.ContentType					= "application/x-www-form-urlencoded";
				req.ContentLength				= data.Length;

				// Send the data to the WebRequest.
				reqStream = req.GetRequestStream();			
				reqStream.Write(data, 0, data.Length);
				reqStream.Close();
				reqStream = null;
			
				// Success means the server took the report: an error answer throws. Closing the
				// answer frees the connection for the program's other requests.
				req.GetResponse().Close();
				success						= true;
			}
			catch
			{
			}
			finally
			{
				if(reqStream!=null)
					reqStream.Close();
			}
			
			return success;
		}

		/// <summary>
		/// Récupère le contenu du fichier texte
		/// </summary>
		/// <returns>Contenu de fichier texte</returns>
		private string GetFileContent()
		{
			// Récupère le nom du fichier log
			string fileName			= Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)+"\\debug.log";
			
			// Pas bien lu si pas de fichier
			if(!File.Exists(fileName))
				return string.Empty;

			StringBuilder sb		= new StringBuilder();
			string line;

			// Lecture du fichier en entier
			using( StreamReader sr = new StreamReader(fileName, Encoding.Default) )
			{
				// ReadLine drops the line endings; each line is ended with Environment.NewLine
				// again.
				while( (line = sr.ReadLine()) != null )
				{					
					sb.Append(line);
					sb.Append(Environment.NewLine);
				}
			}

			return sb.ToString();
		}
	}
}
