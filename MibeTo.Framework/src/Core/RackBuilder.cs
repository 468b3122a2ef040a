/*
 * Opens a Rack for editing by raising its controlByBuilder flag, either on a new 10 by 10 rack
 * with default settings or on an existing one, and lowers the flag again in Close. Setters pass
 * changes through to the rack's internal setters, mostly only when the value differs. Resizing
 * checks that no wine sits in the rows or columns to be dropped before deleting their slots. Save
 * refuses a rack with zero rows or columns.
 */
using System;
using MibeTo.Framework.Core;

namespace MibeTo.Framework.Core
{
	public class RackBuilder
	{
		private Rack m_rack = null;

		/// <summary>
		/// Crée un nouvel objet de type Rack.
		/// </summary>
		/// <param name="cellar"></param>
		public RackBuilder(Cellar cellar)
		{
			if(cellar == null)
				throw new ArgumentNullException("Cellar");
			// Init
			m_rack = new Rack();
			m_rack.SetCellar(cellar);
			m_rack.controlByBuilder = true;
			// Définie les valeurs par défaut
			m_rack.SetName("Nouvel emplacement");
			m_rack.SetRows(10);
			m_rack.SetColumns(10);
			m_rack.SetNamingType(RackNamingType.BothLetter);
			m_rack.SetRackType(RackType.Default);
			m_rack.SetRowSpace(10);
			m_rack.SetColumnSpace(10);
			// New is requested after the setters above, each of which calls SetState(Update).
			m_rack.SetState(ObjectState.New);
		}

		/// <summary>
		/// Met à jour une rack existant.
		/// </summary>
		public RackBuilder(Rack rack)
		{
			m_rack = rack;
			m_rack.controlByBuilder = true;
		}

		public void Close()
		{
			// Call this when done, or the rack stays writable outside the builder.
			if(m_rack != null) m_rack.controlByBuilder = false;
		}
		/// <summary>
		/// Retourne le Rack construit.
		/// </summary>
		public Rack Rack
		{
			get{return m_rack;}
		}

		public void SetSpace(byte rowSpace, byte columnSpace)
		{
			// Each value is set only when it differs, so an unchanged space does not mark the rack
			// for update.
			if(m_rack.RowSpace != rowSpace)
				m_rack.SetRowSpace(rowSpace);
			if(m_rack.ColumnSpace != columnSpace)
				m_rack.SetColumnSpace(columnSpace);
		}

		public bool SetRackType(RackType rt)
		{
			if(m_rack.RackType != rt)
			{
				m_rack.SetRackType(rt);
				return true;
			}
			return false;
		}

		public bool SetNamingType(RackNamingType rnt)
		{
			if(m_rack.NamingType != rnt)
			{
				m_rack.SetNamingType(rnt);
				return true;
			}
			return false;
		}

		public bool SetLegendPositionType(StartLegendPositionType slpt)
		{
			if(m_rack.StartLegendPosition != slpt)
			{
				m_rack.SetStartLegendType(slpt);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Définie le nom de l'emplacement
		/// </summary>
		/// <param name="name"></param>
		public void SetRackName(string name)
		{
			m_rack.SetName(name);
		}

		/// <summary>
		/// Définie l'ordre de tri de l'emplacement
		/// </summary>
		public void SetOrder(byte value)
		{
			m_rack.SetOrder(value);
		}

		/// <summary>
		/// Définie le nombre de lignes
		/// </summary>
		/// <param name="rows"></param>
		public bool SetRowsSize(byte rows)
		{
			if(rows < 1) return false;
			int old = m_rack.Rows;
			if(rows == old) return false;
			// A true result means the size differed, not that it was applied: when a wine sits in
			// a row to be dropped, nothing changes. Use AllowResizeRows to tell these cases apart.
			if(rows < old)
			{
				if(m_rack.AllowRemoveRows(rows))
				{
					// Trim runs before SetRows because it loops up to the current Rows; for
					// example, going from 10 to 8 deletes the slots in rows 8 and 9, then stores
					// 8.
					m_rack.TrimToRows(rows);
					m_rack.SetRows(rows);
				}
			}
			else
			{
				m_rack.SetRows(rows);
			}
			return true;
		}

		/// <summary>
		/// Keeping or growing the size is always allowed, and 0 is refused; shrinking depends on
		/// the dropped rows being free of wine.
		/// </summary>
		public bool AllowResizeRows(byte rows)
		{
			if(rows < 1) return false;
			int old = m_rack.Rows;
			if(rows == old) return true;
			if(rows >= old) return true;
			else
			{
				return m_rack.AllowRemoveRows(rows);
			}
		}

		/// <summary>
		/// Définie le nombre de colonnes
		/// </summary>
		/// <param name="columns"></param>
		public bool SetColumnsSize(byte columns)
		{
			if(columns < 1) return false;
			int old = m_rack.Columns;
			if(old == columns) return false;
			if(columns < old)
			{
				if(m_rack.AllowRemoveColumns(columns))
				{
					m_rack.TrimToColumns(columns);
					m_rack.SetColumns(columns);
				}
			}
			else
			{
				m_rack.SetColumns(columns);
			}
			return true;
		}

		public bool AllowResizeColumns(byte columns)
		{
			if(columns < 1) return false;
			int old = m_rack.Columns;
			if(columns == old) return true;
			if(columns >= old) return true;
			else return m_rack.AllowRemoveColumns(columns);
		}

		public RackItem CreateRackItem(byte row, byte column)
		{
			// The builder takes (row, column) while the rack takes (column, row).
			return m_rack.CreateRackItem(column, row);
		}

		public void RemoveRackItem(byte row, byte column)
		{
			m_rack.RemoveRackItem(row, column);
		}

		public bool Save()
		{
			if(m_rack != null)
			{
				// A rack with no rows or no columns is not saved; otherwise the rack and then its
				// slots are saved.
				if(m_rack.Columns == 0 | m_rack.Rows == 0) return false;
				m_rack.Save();
				return true;
			}
			return false;
		}

		public void NotifyChange()
		{
			if(m_rack != null)
			{
				m_rack.FireChange();
			}
		}
	}
}
