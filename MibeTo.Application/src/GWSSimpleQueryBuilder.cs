/*
 * Builds the XML request for one wine lookup by appending text to a single StringBuilder, then
 * URL-encodes it into a new GWSSimpleQuery. The writers must run in the order Build calls them.
 * The first writer opens the root query element and the last one closes it, so anything appended
 * after the generator node would fall outside the root.
 */
using System;
using System.Web;
using System.Text;
using MibeTo.Live.Framework;
using MibeTo.Messaging;

namespace MibeTo.Application
{
	/// <summary>
	/// Description résumée de GWSSimpleQueryBuilder.
	/// </summary>
	public sealed class GWSSimpleQueryBuilder
	{
		public static IGWSQuery Build(GWSWrapper wrapper, string name, ushort year, GWSCurrencyType currency, string gwsId)
		{
            // At least one of name and gwsId must be non-empty; the exception names name in either
            // case.
            if ((name == null || name == string.Empty) &&     
                ( gwsId == null || gwsId == string.Empty))
                throw new ArgumentNullException("name");

			if (wrapper == null)
				throw new ArgumentNullException("wrapper");

			StringBuilder sb = new StringBuilder();

			WriteXmlNode(wrapper, sb);
			WriteQueryCreatorNode(wrapper, sb);
			WriteQueryNode(wrapper, sb, name, year, currency, gwsId);
			WriteGeneratorNode(wrapper, sb);
			
			GWSSimpleQuery gws = new GWSSimpleQuery(wrapper);
			// URL-encoding lets the XML travel as a form field; the Query setter would reject an
			// empty string, which cannot come out of this.
			gws.Query = HttpUtility.UrlEncode(sb.ToString());

			return gws;
		}

		private static void WriteQueryNode(GWSWrapper wrapper, StringBuilder buffer, string name, ushort year, GWSCurrencyType currency, string gwsId)
		{
			buffer.Append("<queryitem>");
			// A null name reaches here only when gwsId is set, and it is sent as the literal text
			// empty so the element is always present. Other names go through
			// SecurityElement.Escape, so A & B is sent as A &amp; B.
			if (name == null)
				buffer.Append("<name>empty</name>");
			else
                buffer.Append("<name>" + System.Security.SecurityElement.Escape(name) + "</name>");
			buffer.Append("<vintage>");
			// The year is written even when it is 0; the currency is written as the enum member's
			// name.
			buffer.Append("<year>" + year.ToString() + "</year>");
			buffer.Append("<bottle>");
			buffer.Append("<size>750ml</size>");
			buffer.Append("<price>");
			buffer.Append("<pricetype>marketValue</pricetype>");
			buffer.Append("<currencycode>" + currency + "</currencycode>");
			buffer.Append("</price>");
			// The service reference goes inside the bottle element, and only when one is given.
			if (gwsId != null && gwsId != string.Empty)
				buffer.Append("<refcode source=\"gws\">" + gwsId + "</refcode>");
			buffer.Append("</bottle>");
			buffer.Append("</vintage>");
			buffer.Append("<sequence>1</sequence>");
			buffer.Append("</queryitem>");
		}

		private static void WriteQueryCreatorNode(GWSWrapper wrapper, StringBuilder buffer)
		{
			buffer.Append("<querycreator>");
			buffer.Append(Environment.NewLine);
			buffer.Append("<name>MibeTo</name>");
			buffer.Append(Environment.NewLine);
			buffer.Append("<communication>");
			buffer.Append(Environment.NewLine);
			buffer.Append("<website>http://www.cellarbook.example</website>");
			buffer.Append(Environment.NewLine);
			buffer.Append("</communication>");
			buffer.Append(Environment.NewLine);
            // Local date in yyyy-MM-dd form, with no time part.
            buffer.Append("<querydate>" + System.DateTime.Now.ToString("yyyy-MM-dd") + "</querydate>");
			buffer.Append("<refcode>1</refcode>");
			buffer.Append(Environment.NewLine);
			buffer.Append("</querycreator>");
			buffer.Append(Environment.NewLine);
		}

		private static void WriteXmlNode(GWSWrapper wrapper, StringBuilder buffer)
		{
			buffer.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			buffer.Append(Environment.NewLine);
			buffer.Append("<query xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns=\"http://www.vinoxml.org/XMLschema\">");
			buffer.Append(Environment.NewLine);
		}

		private static void WriteGeneratorNode(GWSWrapper wrapper, StringBuilder buffer)
		{
			buffer.Append("<generator>");
			buffer.Append(Environment.NewLine);
			buffer.Append("<genname>MibeTo Home 1.2</genname>");
			buffer.Append(Environment.NewLine);
			buffer.Append("<email>support@cellarbook.example</email>");
			buffer.Append(Environment.NewLine);
			buffer.Append("<gentype>Cellar Book Software</gentype>");
			buffer.Append(Environment.NewLine);
			// The s format gives a sortable local date and time, with a T between the two parts.
			buffer.Append("<gendatetime>" + DateTime.Now.ToString("s") + "</gendatetime>");
			buffer.Append(Environment.NewLine);
			buffer.Append("<xmlschema>http:/vinoxml.org/xmlschema/vinoxml.xsd</xmlschema>");
			buffer.Append(Environment.NewLine);
			buffer.Append("<xmlschemaversion>1.1</xmlschemaversion>");
			buffer.Append(Environment.NewLine);
			buffer.Append("</generator></query>");
		}
	}
}
