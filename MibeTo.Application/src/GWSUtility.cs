/*
 * Static helpers for talking to the wine service. They post form data over HTTP and read the reply
 * as text, and they write the software parameters into that form data. They also parse a
 * response-type code and walk the nodes of an XmlDocument.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Xml;
using MibeTo.Live.Framework;
using MibeTo.Messaging;

namespace MibeTo.Application
{
	/// <summary>
	/// Description résumée de GWSUtility.
	/// </summary>
	public class GWSUtility
	{
		internal static void Encode(XmlDocument document)
		{
			// Starts the recursive walk at each top-level node, so EncodeNode visits every node
			// depth-first in document order.
			for (int i=0; i<document.ChildNodes.Count; i++)
				GWSUtility.EncodeNode(document.ChildNodes[i]);
		}

		internal static void EncodeNode(XmlNode node)
		{
			if (node.NodeType == XmlNodeType.Element)
				node.Value = XmlConvert.EncodeName(node.Value);

			for (int i=0; i<node.ChildNodes.Count; i++)
				GWSUtility.EncodeNode(node.ChildNodes[i]);
		}

		internal static string SendHttpRequest(string url, string postData)
		{
			StringBuilder sb = new StringBuilder();
			// The body is sent as UTF-8 bytes, which is why ContentLength below uses the byte
			// count and not the character count.
			byte[] data = Encoding.UTF8.GetBytes(postData);
			HttpWebRequest request = null;
			Stream requestStream = null;

			try
			{
				request = (HttpWebRequest)WebRequest.Create(url);
				request.Method="POST";

				string proxy = System.Configuration.ConfigurationSettings.AppSettings["Proxy"];
				string userName = System.Configuration.ConfigurationSettings.AppSettings["ProxyUserName"];
				string userPassword = System.Configuration.ConfigurationSettings.AppSettings["ProxyPassword"];

				// Proxy settings come from the application configuration; the proxy is replaced
				// only when the Proxy key is set, and credentials are attached only when a user
				// name is set.
				if (proxy != null && proxy != string.Empty)
					request.Proxy = new WebProxy(proxy);
                
				if (userName != null && userName != string.Empty)
					request.Proxy.Credentials = new NetworkCredential(userName,userPassword);

				request.ContentType="application/x-www-form-urlencoded";
				request.ContentLength = data.Length;
				request.UserAgent = "MibeTo 1.2 support@cellarbook.example";

				// Get the request stream.
				requestStream = request.GetRequestStream();
				// Write the data to the request stream.
				requestStream.Write(data, 0, data.Length);

				// The answer is closed once read, which frees the connection: the proxy's
				// connections are few, and an answer left open holds one until it times out.
				using (WebResponse webr = request.GetResponse())
				{
					StreamReader str = new StreamReader(webr.GetResponseStream());
					string responseText = null;

					// Reading line by line and appending Environment.NewLine rewrites the reply's
					// line endings and leaves a trailing newline.
					while ((responseText = str.ReadLine()) != null)
					{
						sb.Append(responseText);
						sb.Append(Environment.NewLine);
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure is written to the console and not rethrown, so the caller gets
				// whatever was read; that is an empty string if the request failed before any
				// reply arrived.
				Console.WriteLine(ex.ToString());
			}	
			finally
			{
				if (requestStream != null)
					requestStream.Close();
			}
    
			return sb.ToString();
		}

		internal static void FillGWSSoftwareParams(GWSAccount account, GWSSoftware soft, StringBuilder buffer, bool enableDebugMode)
		{
			// The separator lets these parameters either start a query string or extend one that
			// already holds other parameters.
			if (buffer.Length > 0)
				buffer.Append("&");

			buffer.Append("softwarename=");
			buffer.Append(HttpUtility.UrlEncode(soft.Name));
			buffer.Append("&softwareid=");

            // The softwareid value is the account's email when set, and a fixed address otherwise.
            if ( account.Email != null && account.Email != string.Empty )
                buffer.Append(HttpUtility.UrlEncode(account.Email));
            else
                buffer.Append(HttpUtility.UrlEncode("support@cellarbook.example"));

			buffer.Append("&softwareversion=");
			buffer.Append(HttpUtility.UrlEncode(soft.Version));

			if (enableDebugMode)
				buffer.Append("&debug=1");
		}

		internal static GWSResponseType TryParseResponseType(string value)
		{
			if (value == null || value == string.Empty)
				return GWSResponseType.None;

			// Codes have at most two characters. A leading zero is dropped, so 07 parses as 7,
			// while a lone 0 leaves an empty string that fails to parse and throws.
			if (value.Length > 2)
				throw new ArgumentOutOfRangeException("value.Length > 2");

			int val = -1;
			if (value[0] == '0')
				val = TryParseInt(value.Substring(1));
			else
				val = TryParseInt(value);

			if (val == -1)
				throw new ArgumentNullException("Argument non valide");

			return (GWSResponseType)val;
		}

		internal static int TryParseInt(string value)
		{	
			// Returns -1 for any text Convert.ToInt32 rejects, so callers cannot tell a failure
			// from the text -1.
			int val = -1;
			try
			{
				val = Convert.ToInt32(value);
			}
			catch {} // We can ignore errors
			return val;
		}
	}
}
