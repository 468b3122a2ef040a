using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace MibeTo.Application.Component
{
	/// <summary>
	/// Grid column of an enumeration: the cell shows the value's text and is edited with a drop
	/// down list of the enumeration's values. A value's text is the resource key
	/// &lt;prefix&gt;&lt;NAME&gt; (FOOD_COLOR_ for WineColor, FOOD_DISH_ for FoodType), or its name
	/// when the key has no text.
	/// </summary>
	public class DataGridComboBoxColumn : DataGridTextBoxColumn
	{
		#region Nested type

		/// <summary>
		/// One entry of the list: the value and the text shown for it.
		/// </summary>
		private sealed class EnumItem
		{
			internal readonly object Value;
			private readonly string m_text;

			internal EnumItem(object value, string text)
			{
				Value = value;
				m_text = text;
			}

			public override string ToString()
			{
				return m_text;
			}
		}

		#endregion

		#region Private Members

		private IApplication m_application = null;
		private Type m_enumType = null;
		private ComboBox m_combo = new ComboBox();
		private ArrayList m_values = new ArrayList();

		/// <summary>
		/// The row being edited, or -1 when the list is not shown.
		/// </summary>
		private int m_rowNum = -1;

		#endregion

		#region Constructor

		internal DataGridComboBoxColumn(IApplication application, Type enumType)
		{
			if (enumType == null || !enumType.IsEnum)
				throw new ArgumentException("enumType");

			m_application = application;
			m_enumType = enumType;

			m_combo.DropDownStyle = ComboBoxStyle.DropDownList;
			m_combo.Visible = false;

			// Several names of one value (FoodType.Pasta and DishAndVegetable) give one entry.
			foreach (object value in Enum.GetValues(enumType))
			{
				if (!m_values.Contains(value))
				{
					m_values.Add(value);
					m_combo.Items.Add(new EnumItem(value, GetText(value)));
				}
			}

			m_combo.SelectionChangeCommitted += new EventHandler(m_combo_SelectionChangeCommitted);
		}

		#endregion

		#region Text of a value

		private string GetText(object value)
		{
			return GetText(m_application, m_enumType, value);
		}

		/// <summary>
		/// Text of an enumeration value, also used by the food pane's lists.
		/// </summary>
		internal static string GetText(IApplication application, Type enumType, object value)
		{
			string name = Enum.GetName(enumType, value);
			// A combination of flags has no name of its own.
			if (name == null)
				return value.ToString();

			string prefix = enumType.Name == "WineColor" ? "FOOD_COLOR_" : (enumType.Name == "FoodType" ? "FOOD_DISH_" : enumType.Name.ToUpper() + "_");
			string key = prefix + name.ToUpper();
			string text = application.GetResourceString(key);
			// An unknown key comes back as itself.
			return (text == null || text == key) ? name : text;
		}

		#endregion

		#region DataGridColumnStyle

		/// <summary>
		/// Draws the text of the row's value. The value itself stays what the cell holds, since
		/// the grid formats it with the property's own converter.
		/// </summary>
		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			object value = GetColumnValueAtRow(source, rowNum);
			string text = (value == null || value is DBNull) ? NullText : GetText(value);

			g.FillRectangle(backBrush, bounds);
			using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
			{
				format.LineAlignment = StringAlignment.Center;
				if (alignToRight)
					format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
				RectangleF area = new RectangleF(bounds.X + 2, bounds.Y, Math.Max(0, bounds.Width - 4), bounds.Height);
				g.DrawString(text, this.DataGridTableStyle.DataGrid.Font, foreBrush, area, format);
			}
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string displayText, bool cellIsVisible)
		{
			if (readOnly || this.ReadOnly)
				return;

			object value = GetColumnValueAtRow(source, rowNum);
			m_combo.SelectedIndex = m_values.IndexOf(value);
			m_rowNum = rowNum;

			DataGrid grid = this.DataGridTableStyle.DataGrid;
			if (m_combo.Parent != grid)
				grid.Controls.Add(m_combo);

			m_combo.Bounds = bounds;
			m_combo.Visible = cellIsVisible;
			if (cellIsVisible)
				m_combo.Focus();
		}

		/// <summary>
		/// Writes the chosen value into the row being edited; a commit of another row, or with no
		/// choice, leaves the data as it is.
		/// </summary>
		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			if (m_rowNum == rowNum && m_combo.SelectedIndex > -1)
			{
				SetColumnValueAtRow(dataSource, rowNum, ((EnumItem)m_combo.SelectedItem).Value);
			}
			HideList();
			return true;
		}

		protected override void Abort(int rowNum)
		{
			HideList();
		}

		protected override void ConcedeFocus()
		{
			HideList();
			base.ConcedeFocus();
		}

		private void HideList()
		{
			m_rowNum = -1;
			m_combo.Visible = false;
		}

		private void m_combo_SelectionChangeCommitted(object sender, EventArgs e)
		{
			// Tells the grid the cell changed, so it commits when the user moves on.
			ColumnStartedEditing(m_combo);
		}

		#endregion
	}
}
