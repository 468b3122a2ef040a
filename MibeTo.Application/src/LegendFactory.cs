using System;
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace MibeTo.Application
{
	/// <summary>
	/// Lit et écrit une légende dans le fichier des légendes (LegendReader / LegendWriter).
	/// One legend is one element:
	/// &lt;Legend Type="Year" Value="1998" Direction="Default" Operator="Equals" Index="10"
	/// Name="..." Color="-65536"/&gt;.
	/// A two-condition legend (MultipleLegend) has Type="Multiple" and holds its conditions as
	/// &lt;Part/&gt; children with the same attributes, in order; they are not named "Legend" so
	/// that LegendReader, which takes every "Legend" element at any depth, does not read them as
	/// legends of their own.
	/// </summary>
	internal static class LegendFactory
	{
		#region Constants

		private const string LEGEND = "Legend";
		private const string PART = "Part";
		private const string MULTIPLE = "Multiple";

		#endregion

		#region Create

		/// <summary>
		/// Builds the legend of the element the reader stands on and leaves the reader on the last
		/// node of that element. Returns null for an unknown type or a value that does not convert
		/// (the reader then drops the entry).
		/// </summary>
		internal static ILegend Create(XmlTextReader reader)
		{
			string type = reader.GetAttribute("Type");

			if (type != MULTIPLE)
			{
				return CreateSingle(reader);
			}

			// The attributes are read before the reader moves into the children.
			MultipleLegend multiple = new MultipleLegend();
			bool isValid = SetCommon(multiple, reader);

			if (reader.IsEmptyElement == false)
			{
				int depth = reader.Depth;
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.EndElement && reader.Depth == depth)
					{
						break;
					}
					if (reader.NodeType == XmlNodeType.Element && reader.Name == PART)
					{
						ILegend part = CreateSingle(reader);
						if (part == null)
						{
							isValid = false;
						}
						else
						{
							multiple.Add(part);
						}
					}
				}
			}

			// The legend editor reads the two parts by position, so a multiple legend that lost a
			// part is dropped as a whole.
			if (isValid == false || multiple.Legends.Count == 0)
			{
				return null;
			}
			return multiple;
		}

		/// <summary>
		/// One condition from the attributes of the current element.
		/// </summary>
		private static ILegend CreateSingle(XmlTextReader reader)
		{
			string type = reader.GetAttribute("Type");
			string value = reader.GetAttribute("Value");
			if (type == null || value == null)
			{
				return null;
			}

			DefaultLegend legend = null;
			try
			{
				switch (type)
				{
					case "Year":
						legend = new YearLegend(Convert.ToUInt16(value, CultureInfo.InvariantCulture));
						break;
					case "Apogee":
						legend = new ApogeeLegend(Convert.ToUInt16(value, CultureInfo.InvariantCulture));
						break;
					case "Consume":
						legend = new ConsumeLegend(Convert.ToUInt16(value, CultureInfo.InvariantCulture));
						break;
					case "Country":
						legend = new CountryLegend(value);
						break;
					case "Area":
						legend = new AreaLegend(value);
						break;
					case "TypeOfWine":
						legend = new TypeOfWineLegend(value);
						break;
					case "Appellation":
						legend = new AppellationLegend(value);
						break;
					case "Category":
						legend = new CategoryLegend(value);
						break;
					case "Classification":
						legend = new ClassificationLegend(value);
						break;
					case "BottleType":
						legend = new BottleTypeLegend(value);
						break;
					case "Note":
						legend = new NoteLegend(Convert.ToByte(value, CultureInfo.InvariantCulture));
						break;
					case "Color":
						legend = new ColorLegend(value);
						break;
					case "Name":
						legend = new NameLegend(value);
						break;
					case "Reference":
						legend = new ReferenceLegend(value);
						break;
					case "Owner":
						legend = new OwnerLegend(value);
						break;
					case "BuyPrice":
						// Prices are stored with the invariant culture (see Write) and handed to
						// the legend as a float, which formats them again in the user's culture.
						legend = new BuyPriceLegend(Convert.ToSingle(value, CultureInfo.InvariantCulture));
						break;
					case "EvaluatePrice":
						legend = new EvaluatePriceLegend(Convert.ToSingle(value, CultureInfo.InvariantCulture));
						break;
					default:
						return null;
				}

				if (SetCommon(legend, reader) == false)
				{
					return null;
				}
			}
			catch (FormatException)
			{
				return null;
			}
			catch (OverflowException)
			{
				return null;
			}
			return legend;
		}

		/// <summary>
		/// Direction, operator, index, user name and colour; false when one of them does not
		/// convert.
		/// </summary>
		private static bool SetCommon(DefaultLegend legend, XmlTextReader reader)
		{
			try
			{
				string direction = reader.GetAttribute("Direction");
				if (direction != null)
				{
					legend.SetDirection((DirectionType)Enum.Parse(typeof(DirectionType), direction));
				}

				string op = reader.GetAttribute("Operator");
				if (op != null)
				{
					legend.Operator = (OperatorType)Enum.Parse(typeof(OperatorType), op);
				}

				string index = reader.GetAttribute("Index");
				if (index != null)
				{
					legend.Index = Convert.ToInt32(index, CultureInfo.InvariantCulture);
				}

				string name = reader.GetAttribute("Name");
				if (name != null)
				{
					legend.UserName = name;
				}

				// An empty Color attribute stands for Color.Empty, which has no ARGB value of its
				// own.
				string color = reader.GetAttribute("Color");
				if (color != null && color.Length > 0)
				{
					legend.SetColor(Color.FromArgb(Convert.ToInt32(color, CultureInfo.InvariantCulture)));
				}
			}
			catch (ArgumentException)
			{
				return false;
			}
			catch (FormatException)
			{
				return false;
			}
			catch (OverflowException)
			{
				return false;
			}
			return true;
		}

		#endregion

		#region Write

		/// <summary>
		/// Writes one legend as a "Legend" element. A legend that is not one of the known kinds
		/// (for example an ILegend from an add-in) is not written.
		/// </summary>
		internal static void Write(ILegend legend, XmlTextWriter writer)
		{
			if (legend is MultipleLegend)
			{
				MultipleLegend multiple = (MultipleLegend)legend;

				writer.WriteStartElement(LEGEND);
				writer.WriteAttributeString("Type", MULTIPLE);
				writer.WriteAttributeString("Value", string.Empty);
				WriteCommon(multiple, writer);
				for (int i = 0; i < multiple.Legends.Count; i++)
				{
					WriteSingle((ILegend)multiple.Legends[i], PART, writer);
				}
				writer.WriteEndElement();
			}
			else
			{
				WriteSingle(legend, LEGEND, writer);
			}
		}

		private static void WriteSingle(ILegend legend, string elementName, XmlTextWriter writer)
		{
			string type = GetTypeName(legend);
			if (type == null)
			{
				return;
			}

			DefaultLegend defaultLegend = (DefaultLegend)legend;

			// Value carries a leading "-" for the opposite direction; the plain value is written
			// and the direction goes to its own attribute, so a value that itself starts with "-"
			// reads back unchanged.
			string value = defaultLegend.Value;
			if (defaultLegend.Direction == DirectionType.Opposite)
			{
				value = value.Substring(1);
			}

			// Prices were formatted in the user's culture by the legend; they are written with the
			// invariant culture so the file reads the same whatever the regional settings.
			if (legend is BuyPriceLegend || legend is EvaluatePriceLegend)
			{
				value = Convert.ToSingle(value).ToString("R", CultureInfo.InvariantCulture);
			}

			writer.WriteStartElement(elementName);
			writer.WriteAttributeString("Type", type);
			writer.WriteAttributeString("Value", value);
			WriteCommon(defaultLegend, writer);
			writer.WriteEndElement();
		}

		private static void WriteCommon(DefaultLegend legend, XmlTextWriter writer)
		{
			writer.WriteAttributeString("Direction", legend.Direction.ToString());
			writer.WriteAttributeString("Operator", legend.Operator.ToString());
			writer.WriteAttributeString("Index", legend.Index.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("Name", legend.UserName == null ? string.Empty : legend.UserName);

			Color color = legend.GetColor();
			writer.WriteAttributeString("Color", color.IsEmpty ? string.Empty : color.ToArgb().ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Nom de type écrit dans le fichier, null pour une légende inconnue
		/// </summary>
		private static string GetTypeName(ILegend legend)
		{
			if (legend is YearLegend) return "Year";
			if (legend is ApogeeLegend) return "Apogee";
			if (legend is ConsumeLegend) return "Consume";
			if (legend is CountryLegend) return "Country";
			if (legend is AreaLegend) return "Area";
			if (legend is TypeOfWineLegend) return "TypeOfWine";
			if (legend is AppellationLegend) return "Appellation";
			if (legend is CategoryLegend) return "Category";
			if (legend is ClassificationLegend) return "Classification";
			if (legend is BottleTypeLegend) return "BottleType";
			if (legend is NoteLegend) return "Note";
			if (legend is ColorLegend) return "Color";
			if (legend is NameLegend) return "Name";
			if (legend is ReferenceLegend) return "Reference";
			if (legend is OwnerLegend) return "Owner";
			if (legend is BuyPriceLegend) return "BuyPrice";
			if (legend is EvaluatePriceLegend) return "EvaluatePrice";
			return null;
		}

		#endregion
	}
}
