/*
 * Copies the cell text, already trimmed by Row.Add, into the wine's Reference; a missing cell
 * returns false and leaves Reference unchanged.
 */
namespace MibeTo.Import.Framework
{
	using System;
	using MibeTo.Framework.Core;

	/// <summary>
	/// Référence.
	/// </summary>
	public sealed class ReferenceColumn : Column
	{
		public ReferenceColumn() : base("Référence") {}

		public override bool Process(Wine wine, IRow row)
		{
			if(!row.CheckIndice(this.Index))
			{
				return false;
			}
			wine.Reference = row[this.Index];
			return true;
		}

		public override IColumn Clone()
		{
			return new ReferenceColumn();
		}
	}
}
