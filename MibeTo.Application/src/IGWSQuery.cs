/*
 * GWS query contract: query text, its XmlDocument, response text, continent, resulting wines and
 * the owning GWSWrapper.
 */
using System.Collections;
using System.Xml;

namespace MibeTo.Application
{
	public interface IGWSQuery
	{
		#region properties..

		string Query{get;set;}
		XmlDocument Document{get;}

		string ResponseText {get;set;}

		GWSContinent Continent{get;set;}

		ArrayList Wines {get;}

		GWSWrapper Parent{get;}

		#endregion
	}
}
