using System;
using System.Collections.Specialized;

namespace MibeTo.Application
{
	/// <summary>
	/// Represents an allkeys/value parser for GWS types response.
	/// </summary>
	internal class GWSParser
	{
		private string responseText;
		private StringDictionary values = new StringDictionary();

		/// <summary>
		/// Construct a new GWSParser instance with a specified GWS types response text.
		/// </summary>
		/// <param name="responseText"></param>
		internal GWSParser(string responseText)
		{
			// An empty response is rejected the same way as null.
			if(responseText == null || responseText == string.Empty)
				throw new ArgumentNullException("responseText");

			this.responseText = responseText;

			this.ParseResponse();
		}

		/// <summary>
		/// Converts the current instance to a string.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return responseText;
		}

		/// <summary>
		/// Parses the current response by assigning keys to values.
		/// </summary>
		private void ParseResponse()
		{	
			// Splits on CR and LF separately, so a CRLF produces empty lines. Those contain no '='
			// and are skipped.
			foreach(string line in responseText.Split(Environment.NewLine.ToCharArray()))
			{
				// Splits at the first '=' only, so values may contain '='. For example,
				// "status=a=b" gives the key "status" and the value "a=b".
				int index = line.IndexOf("=");
				// StringDictionary stores keys case-insensitively and throws ArgumentException
				// when a key repeats.
				if(index != -1)
				{
					// Ajout de la nouvelle cle
					values.Add(
						// Le nom de la cle
						line.Substring(0, index),
						// Avancer d'un caractere reste le = qui va mal interpreter
						line.Substring(index += 1)
					);
				}
			}
		}
		
		/// <summary>
		/// Returns the error message.
		/// </summary>
		public string ErrorMessage
		{
			// Returns null when the reply has no such key. The same holds for the properties
			// below.
			get { return values["error"]; }
		}

		/// <summary>
		/// Returns the GWS key.
		/// </summary>
		public string GWSKey
		{
			get { return values["gwskey"]; }
		}

		/// <summary>
		/// Returns the GWS request status.
		/// </summary>
		public string Status
		{
			get { return values["status"]; }
		}
		
		/// <summary>
		/// Returns the exact GWSResponseType by evaluating the status value.
		/// </summary>
		/// <returns></returns>
		public GWSResponseType GetResponseType()
		{
			// Uses the raw "status" value, which is null when absent.
			return GWSUtility.TryParseResponseType(values["status"]);
		}

		/// <summary>
		/// Returns the vinoXml data if found.
		/// </summary>
		public string vinoXml
		{
			get { return values["vinoxml"]; }
		}
	}
}
