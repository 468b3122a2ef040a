/*
 * Parses the cell as a byte into the wine's Temperature; returns the parse flag, or false when the
 * row lacks the column's index.
 */
namespace MibeTo.Import.Framework
{
	using System;
	using MibeTo.Framework.Core;

	/// <summary>
	/// Température.
	/// </summary>
	public sealed class TemperatureColumn : Column
	{
		public TemperatureColumn() : base("Température") {}

		public override bool Process(Wine wine, IRow row)
		{
			if(!row.CheckIndice(this.Index))
			{
				return false;
			}
			bool result = false;
			wine.Temperature = OCUtility.TryParseByte(row[this.Index], out result);
			return result;
		}


		public override IColumn Clone()
		{
			return new TemperatureColumn();
		}
	}
}
