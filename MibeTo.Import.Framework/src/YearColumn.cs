/*
 * Parses the cell as an unsigned 16-bit number into the wine's Year and returns the parse flag, or
 * false when the cell is missing.
 */
namespace MibeTo.Import.Framework
{
	using System;
	using MibeTo.Framework.Core;

	/// <summary>
	/// Millésime.
	/// </summary>
	public sealed class YearColumn : Column
	{
		public YearColumn() : base("Millésime") {}

		public override bool Process(Wine wine, IRow row)
		{
			if(!row.CheckIndice(this.Index))
			{
				return false;
			}
			bool result = false;
			wine.Year = OCUtility.TryParseUShort(row[this.Index], out result);
			return result;
		}

		public override IColumn Clone()
		{
			return new YearColumn();
		}
	}
}
