/*
 * Builds and refills the DataTables behind two read-only grids driven by a TableManager: one with
 * a row per wine in the active cellar, and one with a row per tasting note of each of those wines.
 * Each Create method validates its inputs, calls BeginUpdate, defines the columns with localized
 * captions, fills the rows, assigns the table to manager.DataSource and calls EndUpdate. The Load
 * methods take that same DataSource, clear its rows and refill them by the same column names, so
 * they only work after the matching Create method has built the columns. GetColumnStyle turns a
 * column into a read-only text-box style whose display format depends on the column's data type.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MibeTo.Framework.Core;

namespace MibeTo.Application {

	public class GridHelper {
		/// <summary>
		/// Column name shared by both tables: it holds the wine's or note's SystemUID, and
		/// GetColumnStyle builds no style for it.
		/// </summary>
		private const string SYSTEM_COLUMN_NAME = "SysId";
		/// <summary>
		/// Identifier passed to ActiveCellar.GetCollection; every item of the returned collection
		/// is cast to Wine, so a non-Wine item there throws InvalidCastException.
		/// </summary>
		private const ushort WINE_COLLECTION = 10;

		/// <summary>
		/// Returns null for the SysId column and otherwise a new DataGridTextBoxColumn mapped to
		/// the column's name, headed by its Caption, read-only, 100 wide and blank for nulls; only
		/// the Format differs by type. For example, a "Year" column of ushort reaches the integer
		/// branch and gets no Format, while a float "Price" column gets "n".
		/// </summary>
		public static DataGridColumnStyle GetColumnStyle(DataColumn column) {
			if (column == null) {
				throw new ArgumentNullException("column");
			}

			// Plain string equality, so the match is case-sensitive: a column named "sysid" would
			// still get a style.
			if (column.ColumnName == SYSTEM_COLUMN_NAME) {
				return null;
			}

			DataGridColumnStyle result = null;

			// The switch matches on the full type name that Type.ToString returns, such as
			// "System.Int32"; any type not listed, string included, falls to the default branch.
			switch (column.DataType.ToString()) {
				case "System.Byte":
				case "System.Int16":
				case "System.Int32":
				case "System.Int64":
				case "System.UInt16":
				case "System.UInt32":
				case "System.UInt64":
					// Integer types are shown as raw numbers with no format string.
					result = new DataGridTextBoxColumn(); 
					result.MappingName = column.ColumnName;
					result.HeaderText = column.Caption;
					result.ReadOnly = true;
					result.Width = 100;
					// An empty NullText makes DBNull cells appear blank instead of showing a
					// placeholder.
					result.NullText = String.Empty;

					break;
				case "System.Single":
				case "System.Double":
				case "System.Decimal":
					// Single, Double and Decimal get the standard "n" format, which adds group
					// separators and the current culture's default decimal digits.
					result = new DataGridTextBoxColumn(); 
					result.MappingName = column.ColumnName;
					result.HeaderText = column.Caption;
					result.ReadOnly = true;
					result.Width = 100;
					result.NullText = String.Empty;
					((DataGridTextBoxColumn)result).Format = "n";
					break;
				case "System.DateTime":
					// Dates are shown as day/month/year whatever the current culture is, so
					// 2024-03-07 appears as "07/03/2024".
					result = new DataGridTextBoxColumn();
					result.MappingName = column.ColumnName;
					result.HeaderText = column.Caption;
					result.ReadOnly = true;
					result.Width = 100;
					((DataGridTextBoxColumn)result).Format = "dd/MM/yyyy";
					result.NullText = String.Empty;

					break;
				// Strings and every other unlisted type get the same style as integers.
				default: 
					result = new DataGridTextBoxColumn();
					result.MappingName = column.ColumnName;
					result.HeaderText = column.Caption;
					result.ReadOnly = true;
					result.Width = 100;
					result.NullText = String.Empty;
					break;
			}

			return result;
		}

		/// <summary>
		/// Builds the wine table from scratch and makes it the manager's data source. All argument
		/// checks run before BeginUpdate, so a rejected call leaves the manager's update state
		/// untouched.
		/// </summary>
		public static void CreateDefaultTable(TableManager manager, string name) {
			if (manager == null) {
				throw new ArgumentNullException("manager");
			}

			// The rows come from the active cellar's collection, so a missing cellar is rejected
			// up front; the text passed is used as the exception's parameter name.
			if (manager.Application.ActiveCellar == null) { 
				throw new ArgumentNullException("activeCellar == null");
			}

			if (name == null) {
				throw new ArgumentNullException("name");
			}

			// A name of only whitespace is rejected too: "  " trims to the empty string and throws
			// the same ArgumentNullException as null.
			if (name.Trim() == string.Empty) {
				throw new ArgumentNullException("name");
			}

			// Begin Update
			manager.BeginUpdate();

			// The DefaultView flags block deleting, editing and adding rows through the view, and
			// CaseSensitive false makes the table's string comparisons ignore case.
			DataTable table = new DataTable(name);
			table.DefaultView.AllowDelete = false;
			table.CaseSensitive = false;
			table.DefaultView.AllowEdit = false;
			table.DefaultView.AllowNew = false;

			// Add System Column
			DataColumn column = new DataColumn(GridHelper.SYSTEM_COLUMN_NAME, typeof(string));
			// Unlike every other column, this caption is the raw column name and is not looked up
			// as a resource.
			column.Caption = GridHelper.SYSTEM_COLUMN_NAME;
			table.Columns.Add(column);


			// Add column
			column = new DataColumn("Name", typeof(string));
			// Each caption comes from a resource key, but the column name is the fixed key that
			// both fill loops write to; renaming a column means changing it here and in both
			// loops.
			column.Caption = manager.Application.GetResourceString("GRID_Name");
			table.Columns.Add(column);
	
			// Add column
			column = new DataColumn("Ref", typeof(string));
			column.Caption = manager.Application.GetResourceString("GRID_Reference");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Year", typeof(ushort));
			// Year is ushort, so GetColumnStyle gives it the integer branch with no format.
			column.Caption = manager.Application.GetResourceString("GRID_Year");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Price", typeof(float));
			// Price, EstimatePrice, Degree and the two totals are float, so their styles use the
			// "n" format.
			column.Caption = manager.Application.GetResourceString("GRID_BuyPrice");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("EstimatePrice", typeof(float));
			column.Caption = manager.Application.GetResourceString("GRID_EvaluatePrice");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Note", typeof(byte));
			// Note, Temp and TempMax are byte columns.
			column.Caption = manager.Application.GetResourceString("GRID_GeneralNote");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Country", typeof(string));
			column.Caption = manager.Application.GetResourceString("GRID_Country");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Area", typeof(string));
			column.Caption = manager.Application.GetResourceString("GRID_Area");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Appellation", typeof(string));
			column.Caption = manager.Application.GetResourceString("GRID_Appellation");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Cepage", typeof(string));
			column.Caption = manager.Application.GetResourceString("GRID_Grid_Cepage");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Classification", typeof(string));
			column.Caption = manager.Application.GetResourceString("GRID_Classification");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Format", typeof(string));
			column.Caption = manager.Application.GetResourceString("GRID_BottleType");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("ConsumeMin", typeof(ushort));
			// ConsumeMin, ConsumeMax, BestMin and BestMax are ushort columns, shown like Year.
			column.Caption = manager.Application.GetResourceString("GRID_ConsumeMin");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("ConsumeMax", typeof(ushort));
			column.Caption = manager.Application.GetResourceString("GRID_ConsumeMax");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("BestMin", typeof(ushort));
			column.Caption = manager.Application.GetResourceString("GRID_BestMin");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("BestMax", typeof(ushort));
			column.Caption = manager.Application.GetResourceString("GRID_BestMax");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Comment", typeof(string));
			column.Caption = manager.Application.GetResourceString("GRID_Comment");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Degree", typeof(float));
			column.Caption = manager.Application.GetResourceString("GRID_Degree");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Temp", typeof(byte));
			column.Caption = manager.Application.GetResourceString("GRID_Temperature");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("TempMax", typeof(byte));
			column.Caption = manager.Application.GetResourceString("GRID_TemperatureMax");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Color", typeof(string));
			column.Caption = manager.Application.GetResourceString("GRID_WineColorString");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Bottles", typeof(int));
			column.Caption = manager.Application.GetResourceString("GRID_Grid_Bottles");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("TotalEvalutate", typeof(float));
			// Row assignments must use this exact column name, spelling included, or the indexer
			// throws ArgumentException.
			column.Caption = manager.Application.GetResourceString("GRID_Grid_TotalEvaluatePrice");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("TotalBuyPrice", typeof(float));
			column.Caption = manager.Application.GetResourceString("GRID_Grid_TotalBuyPrice");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Cuvee", typeof(string));
			column.Caption = manager.Application.GetResourceString("GRID_Cuvee");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("RackItems", typeof(string));
			column.Caption = manager.Application.GetResourceString("GRID_Grid_RackItems");
			table.Columns.Add(column);


			// Add column
			column = new DataColumn("Category", typeof(string));
			column.Caption = manager.Application.GetResourceString("GRID_Category");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Owner", typeof(string));
			column.Caption = manager.Application.GetResourceString("GRID_Owner");
			table.Columns.Add(column);



			// Begin Load Data
			table.BeginLoadData();

			// The collection is fetched once, after the schema is built, so the captions are
			// already in place when the rows are filled.
			ObjectCollection wines = manager.Application.ActiveCellar.GetCollection(WINE_COLLECTION);

			// An empty collection yields a table with all its columns and no rows.
			for (int i = 0; i < wines.Count; i++) {
				Wine wine = (Wine) wines[i];

				DataRow row = table.NewRow();
				// Name values of the nested objects are trimmed before storing; each of these
				// objects is dereferenced directly.
				row["Owner"] = wine.Owner.Name.Trim();
				row["Category"] = wine.Category.Name.Trim();
				row["Cuvee"] = wine.Cuvee.Trim();
				row["RackItems"] = wine.Grid_RackItems;
				row["TotalEvalutate"] = wine.Grid_TotalEvaluatePrice;
				row["TotalBuyPrice"] = wine.Grid_TotalBuyPrice;
				row["Bottles"] = wine.Grid_Bottles;
				// The stored color is the localized text from Utility.GetColorString, not the raw
				// WineColor value, so the Color column is a string column.
				row["Color"] = Utility.GetColorString(manager.Application, wine.WineColor);
				row["Temp"] = wine.Temperature;
				row["TempMax"] = wine.TemperatureMax;
				row["Degree"] = wine.Degree;
				// Only line feeds are replaced, so each comment shows on one line; for example
				// "a\nb" becomes "a b".
				row["Comment"] = wine.Comment.Replace("\n", " ");
				row["ConsumeMin"] = wine.ConsumeMin;
				row["ConsumeMax"] = wine.ConsumeMax;
				row["BestMin"] = wine.BestMin;
				row["BestMax"] = wine.BestMax;
				row["Classification"] = wine.Classification.Name.Trim();
				row["Format"] = wine.BottleType.Name.Trim();
				row["Cepage"] = wine.Grid_Cepage;
				row["Appellation"] = wine.Appellation.Name.Trim();
				row["Country"] = wine.Country.Name.Trim();
				row["Area"] = wine.Area.Name.Trim();
				// SysId holds the wine's SystemUID, which ties each grid row to its wine.
				row[GridHelper.SYSTEM_COLUMN_NAME] = wine.SystemUID;
				row["Year"] = wine.Year;
				row["Price"] = wine.BuyPrice;
				row["EstimatePrice"] = wine.EvaluatePrice;
				row["Note"] = wine.GeneralNote;
				row["Name"] = wine.Name.Trim();
				row["Ref"] = wine.Reference.Trim();
				// Rows are added while BeginLoadData is in effect, which suspends notifications,
				// index maintenance and constraints until EndLoadData runs after the loop.
				table.Rows.Add(row);
			}


			// End Load Data
			table.EndLoadData();

			// Assign Source to Views
			manager.DataSource = table;

			// End Update
			manager.EndUpdate();
		}

		/// <summary>
		/// Refills the table that CreateDefaultTable assigned to manager.DataSource, keeping its
		/// columns and the table object. It performs no ActiveCellar check, so a null cellar ends
		/// in a NullReferenceException at GetCollection.
		/// </summary>
		public static void LoadWinesGrid(TableManager manager) {
			if (manager == null) {
				throw new ArgumentNullException("manager");
			}

			// The existing table must already have every column named in the loop below, or the
			// row indexer throws.
			DataTable table = manager.DataSource;

			// Begin Update
			manager.BeginUpdate();

			// The view's BeginInit and the table's BeginLoadData bracket the refill and are closed
			// in reverse order after the loop. Clearing first keeps a reload from duplicating
			// rows.
			table.DefaultView.BeginInit();
			table.BeginLoadData();
			table.Rows.Clear();

			// The collection is fetched again on each call, so wines added or removed since the
			// last load are picked up.
			ObjectCollection wines = manager.Application.ActiveCellar.GetCollection(WINE_COLLECTION);
			
			for (int i = 0; i < wines.Count; i++) {
				Wine wine = (Wine) wines[i];

				// This mapping repeats CreateDefaultTable's row by row; changing one without the
				// other makes the two loads produce different rows.
				DataRow row = table.NewRow();
				row["Owner"] = wine.Owner.Name.Trim();
				row["Category"] = wine.Category.Name.Trim();
				row["Cuvee"] = wine.Cuvee.Trim();
				row["RackItems"] = wine.Grid_RackItems;
				row["TotalEvalutate"] = wine.Grid_TotalEvaluatePrice;
				row["TotalBuyPrice"] = wine.Grid_TotalBuyPrice;
				row["Bottles"] = wine.Grid_Bottles;
				row["Color"] = Utility.GetColorString(manager.Application, wine.WineColor);
				row["Temp"] = wine.Temperature;
				row["TempMax"] = wine.TemperatureMax;
				row["Degree"] = wine.Degree;
				row["Comment"] = wine.Comment.Replace("\n", " ");
				row["ConsumeMin"] = wine.ConsumeMin;
				row["ConsumeMax"] = wine.ConsumeMax;
				row["BestMin"] = wine.BestMin;
				row["BestMax"] = wine.BestMax;
				row["Classification"] = wine.Classification.Name.Trim();
				row["Format"] = wine.BottleType.Name.Trim();
				row["Cepage"] = wine.Grid_Cepage;
				row["Appellation"] = wine.Appellation.Name.Trim();
				row["Country"] = wine.Country.Name.Trim();
				row["Area"] = wine.Area.Name.Trim();
				row[GridHelper.SYSTEM_COLUMN_NAME] = wine.SystemUID;
				row["Year"] = wine.Year;
				row["Price"] = wine.BuyPrice;
				row["EstimatePrice"] = wine.EvaluatePrice;
				row["Note"] = wine.GeneralNote;
				row["Name"] = wine.Name.Trim();
				row["Ref"] = wine.Reference.Trim();
				table.Rows.Add(row);
			}

			// EndLoadData runs before the view's EndInit, the reverse of the order they were
			// opened in.
			table.EndLoadData();
			table.DefaultView.EndInit();
			

			// End Update
			manager.EndUpdate();

			// Unlike CreateDefaultTable, this method calls Update on the manager after EndUpdate.
			manager.Update();
		}

		/// <summary>
		/// Builds the notes table, with one row per note of every wine, and makes it the data
		/// source. The wine's Name, Year and Color repeat on each of its notes, while SysId holds
		/// the note's own SystemUID. Most enumerated note fields are stored as localized text
		/// looked up by a built key. After EndUpdate, the method adds a descending sort on Date.
		/// </summary>
		public static void CreateDefaultNotesTable(TableManager manager, string name) {
			if (manager == null) {
				throw new ArgumentNullException("manager");
			}

			if (manager.Application.ActiveCellar == null) { 
				throw new ArgumentNullException("activeCellar == null");
			}

			if (name == null) {
				throw new ArgumentNullException("name");
			}

			// Whitespace-only names are rejected with ArgumentNullException, as in
			// CreateDefaultTable.
			if (name.Trim() == string.Empty) {
				throw new ArgumentNullException("name");
			}

			// Begin Update
			manager.BeginUpdate();

			// The table is set up the same way as the wine table: case-insensitive, and no delete,
			// edit or add through the view.
			DataTable table = new DataTable(name);
			table.DefaultView.AllowDelete = false;
			table.CaseSensitive = false;
			table.DefaultView.AllowEdit = false;
			table.DefaultView.AllowNew = false;

			// Add System Column
			DataColumn column = new DataColumn(GridHelper.SYSTEM_COLUMN_NAME, typeof(string));
			column.Caption = GridHelper.SYSTEM_COLUMN_NAME;
			table.Columns.Add(column);


			// Add column
			column = new DataColumn("Name", typeof(string));
			column.Caption = manager.Application.GetResourceString("GRID_Name");
			table.Columns.Add(column);


			// Add column
			column = new DataColumn("Year", typeof(ushort));
			column.Caption = manager.Application.GetResourceString("GRID_Year");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Color", typeof(string));
			column.Caption = manager.Application.GetResourceString("GRID_WineColorString");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("NoteName", typeof(string));
			column.Caption = manager.Application.GetResourceString("NOTE_TITLE");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Date", typeof(DateTime));
			// Date is a DateTime column, so GetColumnStyle gives it the "dd/MM/yyyy" format.
			column.Caption = manager.Application.GetResourceString("NOTE_DATE");
			table.Columns.Add(column);

			column = new DataColumn("Carafage", typeof(string));
			column.Caption = manager.Application.GetResourceString("NOTE_CARA");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Participants", typeof(string));
			column.Caption = manager.Application.GetResourceString("NOTE_PARTI");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("NoteVisuelle", typeof(byte));
			// Several captions are composed as a base label followed by a section label in
			// parentheses: if GRID_GeneralNote resolves to A and NOTE_VISUAL_TITLE to B, the
			// caption is "A (B)".
			column.Caption = manager.Application.GetResourceString("GRID_GeneralNote") + " (" + manager.Application.GetResourceString("NOTE_VISUAL_TITLE") + ")";
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Intensite", typeof(string));
			column.Caption = manager.Application.GetResourceString("NOTE_INTENSITY");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Teinte", typeof(string));
			column.Caption = manager.Application.GetResourceString("NOTE_TEINTE");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("VisuComment", typeof(string));
			column.Caption = manager.Application.GetResourceString("NOTE_COMMENT") + " (" + manager.Application.GetResourceString("NOTE_VISUAL_TITLE") + ")";
			table.Columns.Add(column);


			// Add column
			column = new DataColumn("NoteOlfa", typeof(byte));
			column.Caption = manager.Application.GetResourceString("GRID_GeneralNote") + " (" + manager.Application.GetResourceString("NOTE_OLF_VISUAL") + ")";
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("OlfaIntensite", typeof(string));
			// This column reuses the NOTE_INTENSITY caption, so the visual and olfactive intensity
			// columns carry the same header text.
			column.Caption = manager.Application.GetResourceString("NOTE_INTENSITY");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("OlfaDominante", typeof(string));
			column.Caption = manager.Application.GetResourceString("NOTE_DOM");
			table.Columns.Add(column);

			column = new DataColumn("OlfaFinesse", typeof(string));
			column.Caption = manager.Application.GetResourceString("NOTE_COMPLEXITY");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("OlfaComposante", typeof(string));
			column.Caption = manager.Application.GetResourceString("NOTE_COM");
			table.Columns.Add(column);


			// Add column
			column = new DataColumn("OlfaComment", typeof(string));
			column.Caption = manager.Application.GetResourceString("NOTE_COMMENT") + " (" + manager.Application.GetResourceString("NOTE_OLF_VISUAL") + ")";
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("NoteGust", typeof(byte));
			column.Caption = manager.Application.GetResourceString("GRID_GeneralNote") + " (" + manager.Application.GetResourceString("NOTE_GUS_TITLE") + ")";
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Ske", typeof(string));
			column.Caption = manager.Application.GetResourceString("NOTE_SQE");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Matiere", typeof(string));
			column.Caption = manager.Application.GetResourceString("NOTE_MAT");
			table.Columns.Add(column);

			column = new DataColumn("PuissanceAromatique", typeof(string));
			column.Caption = manager.Application.GetResourceString("NOTE_PUI");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("DevComment", typeof(string));
			column.Caption = manager.Application.GetResourceString("NOTE_COMMENT") + " (" + manager.Application.GetResourceString("NOTE_DEV") + ")";
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("PAI", typeof(byte));
			column.Caption = manager.Application.GetResourceString("NOTE_PAI");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("FinalePuissanceAromatique", typeof(string));
			column.Caption = manager.Application.GetResourceString("NOTE_PUI") + " (" + manager.Application.GetResourceString("NOTE_FIN") + ")";
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Dominant", typeof(string));
			column.Caption = manager.Application.GetResourceString("NOTE_DOM") + " (" + manager.Application.GetResourceString("NOTE_FIN") + ")";
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("FinalComment", typeof(string));
			column.Caption = manager.Application.GetResourceString("NOTE_COMMENT") + " (" + manager.Application.GetResourceString("NOTE_FIN") + ")";
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Harmonie", typeof(string));
			column.Caption = manager.Application.GetResourceString("NOTE_HAR");
			table.Columns.Add(column);

			// Add column
			column = new DataColumn("Comment3", typeof(string));
			column.Caption = manager.Application.GetResourceString("NOTE_COMMENT") + " (" + manager.Application.GetResourceString("NOTE_QUA") + ")";
			table.Columns.Add(column);


			// Add column
			column = new DataColumn("Lendemain", typeof(string));
			column.Caption = manager.Application.GetResourceString("NOTE_TOM");
			table.Columns.Add(column);


			// Begin Load Data
			table.BeginLoadData();

			// A wine with no notes adds no rows, so the table can be empty even when the cellar
			// holds wines.
			ObjectCollection wines = manager.Application.ActiveCellar.GetCollection(WINE_COLLECTION);

			for (int i = 0; i < wines.Count; i++) {
				Wine wine = (Wine) wines[i];

				// Notes are listed wine by wine in collection order; the sort added at the end
				// reorders them by date.
				for (int j = 0; j < wine.Notes.Count; j++) {
					Note note = (Note) wine.Notes[j];

					DataRow row = table.NewRow();
					row["Name"] = wine.Name.Trim();
					row["Year"] = wine.Year;
					row["Color"] = Utility.GetColorString(manager.Application, wine.WineColor);
					// SysId holds the note's SystemUID here, not the wine's, so in this table it
					// ties each row to a note.
					row[GridHelper.SYSTEM_COLUMN_NAME] = note.SystemUID;
					row["NoteName"] = note.Name.Trim();
					// The date is passed as a short-date string, so the time of day is not kept,
					// and the DateTime column converts the string back to a date.
					row["Date"] = note.CreationTime.ToShortDateString();
					// Carafage is the only enumerated field whose key uses the raw integer value;
					// the others add 1. For example, Carafage 0 gives "NOTE_CCAR0", while
					// VisualIntensity 0 gives "NOTE_CVII1".
					row["Carafage"] = manager.Application.GetResourceString("NOTE_CCAR" + ((int) note.Carafage).ToString());
					// Free-text fields are trimmed, then every Environment.NewLine is replaced by
					// a space so the cell stays on one line.
					row["Participants"] = note.TastingWith.Trim().Replace(Environment.NewLine, " ");
					row["NoteVisuelle"] = note.VisualNote;
					// The key is built from the prefix plus the value plus 1: VisualIntensity 2
					// looks up "NOTE_CVII3".
					row["Intensite"] = manager.Application.GetResourceString("NOTE_CVII" +  ((int) note.VisualIntensity + 1).ToString());
					row["Teinte"] = manager.Application.GetResourceString("NOTE_CVIC" + ((int) note.VisualColor + 1).ToString());
					row["VisuComment"] = note.VisualComment.Trim().Replace(Environment.NewLine, " ");
					row["NoteOlfa"] = note.OlfactiveNote;
					row["OlfaIntensite"] = manager.Application.GetResourceString("NOTE_COFI" + ((int) note.OlfactiveIntensity + 1).ToString());
					row["OlfaDominante"] = manager.Application.GetResourceString("NOTE_COFD" + ((int) note.OlfDominant + 1).ToString());
					row["OlfaFinesse"] = manager.Application.GetResourceString("NOTE_CCON" + ((int) note.Complexity + 1).ToString());
					row["OlfaComposante"] = note.Components.Trim().Replace(Environment.NewLine, " ");
					row["OlfaComment"] = note.OlfactiveComment.Trim().Replace(Environment.NewLine, " ");
					row["NoteGust"] = note.GustatoryNote;
					row["Ske"] = manager.Application.GetResourceString("NOTE_CSKE" + ((int) note.Skeleton + 1).ToString());
					row["Matiere"] = manager.Application.GetResourceString("NOTE_CMAT" + ((int) note.Matter + 1).ToString());
					// Aromatic and FinalAromatic share the NOTE_CARO prefix, so equal values give
					// the same text.
					row["PuissanceAromatique"] = manager.Application.GetResourceString("NOTE_CARO" + ((int) note.Aromatic + 1).ToString());
					row["DevComment"] = note.GustatoryComment.Trim().Replace(Environment.NewLine, " ");
					// Pai, like the three note scores, is stored as a raw byte value rather than
					// looked up text.
					row["PAI"] = note.Pai;
					row["FinalePuissanceAromatique"] = manager.Application.GetResourceString("NOTE_CARO" + ((int) note.FinalAromatic + 1).ToString());
					row["Dominant"] = manager.Application.GetResourceString("NOTE_CDOM" + ((int) note.Dominant + 1).ToString());
					row["FinalComment"] = note.GustatoryComment2.Trim().Replace(Environment.NewLine, " ");
					row["Harmonie"] = manager.Application.GetResourceString("NOTE_CHAR" + ((int) note.Harmonize + 1).ToString());
					row["Comment3"] = note.Comment.Trim().Replace(Environment.NewLine, " ");
					row["Lendemain"] = note.FollowingDay.Trim().Replace(Environment.NewLine, " ");
					table.Rows.Add(row);
				}
			}

			
			// End Load Data
			table.EndLoadData();

			// Assign Source to Views
			manager.DataSource = table;

			// End Update
			manager.EndUpdate();

			// The sort is built from the table's own Date column after EndUpdate, once the table
			// has become the data source.
			Sorting newSorting = new Sorting(manager, table.Columns["Date"]);
			// A new Sorting starts as Asc, so setting Desc changes the value, and the setter then
			// calls Update on the manager.
			newSorting.SortingType = SortingType.Desc;
			// Adding the sort to the manager's list orders the grid by Date, newest first.
			manager.Sorts.Add(newSorting);
		}

		/// <summary>
		/// Refills the notes table that CreateDefaultNotesTable assigned, with the same begin,
		/// clear, fill and end order as LoadWinesGrid. It does not add another sort to
		/// manager.Sorts, and like LoadWinesGrid it performs no ActiveCellar check.
		/// </summary>
		public static void LoadNotesGrid(TableManager manager) {
			if (manager == null) {
				throw new ArgumentNullException("manager");
			}

			// Get Source
			DataTable table = manager.DataSource;
			
			// Begin Update
			manager.BeginUpdate();

			table.DefaultView.BeginInit();
			table.BeginLoadData();
			// Clearing before the loop keeps a reload from appending duplicate note rows.
			table.Rows.Clear();

			ObjectCollection wines = manager.Application.ActiveCellar.GetCollection(WINE_COLLECTION);

			for (int i = 0; i < wines.Count; i++) {
				Wine wine = (Wine) wines[i];

				for (int j = 0; j < wine.Notes.Count; j++) {
					Note note = (Note) wine.Notes[j];

					// This mapping must stay identical to the one in CreateDefaultNotesTable,
					// including the Carafage key that has no +1.
					DataRow row = table.NewRow();
					row["Name"] = wine.Name.Trim();
					row["Year"] = wine.Year;
					row["Color"] = Utility.GetColorString(manager.Application, wine.WineColor);
					row[GridHelper.SYSTEM_COLUMN_NAME] = note.SystemUID;
					row["NoteName"] = note.Name.Trim();
					row["Date"] = note.CreationTime.ToShortDateString();
					row["Carafage"] = manager.Application.GetResourceString("NOTE_CCAR" + ((int) note.Carafage).ToString());
					row["Participants"] = note.TastingWith.Trim().Replace(Environment.NewLine, " ");
					row["NoteVisuelle"] = note.VisualNote;
					row["Intensite"] = manager.Application.GetResourceString("NOTE_CVII" +  ((int) note.VisualIntensity + 1).ToString());
					row["Teinte"] = manager.Application.GetResourceString("NOTE_CVIC" + ((int) note.VisualColor + 1).ToString());
					row["VisuComment"] = note.VisualComment.Trim().Replace(Environment.NewLine, " ");
					row["NoteOlfa"] = note.OlfactiveNote;
					row["OlfaIntensite"] = manager.Application.GetResourceString("NOTE_COFI" + ((int) note.OlfactiveIntensity + 1).ToString());
					row["OlfaDominante"] = manager.Application.GetResourceString("NOTE_COFD" + ((int) note.OlfDominant + 1).ToString());
					row["OlfaFinesse"] = manager.Application.GetResourceString("NOTE_CCON" + ((int) note.Complexity + 1).ToString());
					row["OlfaComposante"] = note.Components.Trim().Replace(Environment.NewLine, " ");
					row["OlfaComment"] = note.OlfactiveComment.Trim().Replace(Environment.NewLine, " ");
					row["NoteGust"] = note.GustatoryNote;
					row["Ske"] = manager.Application.GetResourceString("NOTE_CSKE" + ((int) note.Skeleton + 1).ToString());
					row["Matiere"] = manager.Application.GetResourceString("NOTE_CMAT" + ((int) note.Matter + 1).ToString());
					row["PuissanceAromatique"] = manager.Application.GetResourceString("NOTE_CARO" + ((int) note.Aromatic + 1).ToString());
					row["DevComment"] = note.GustatoryComment.Trim().Replace(Environment.NewLine, " ");
					row["PAI"] = note.Pai;
					row["FinalePuissanceAromatique"] = manager.Application.GetResourceString("NOTE_CARO" + ((int) note.FinalAromatic + 1).ToString());
					row["Dominant"] = manager.Application.GetResourceString("NOTE_CDOM" + ((int) note.Dominant + 1).ToString());
					row["FinalComment"] = note.GustatoryComment2.Trim().Replace(Environment.NewLine, " ");
					row["Harmonie"] = manager.Application.GetResourceString("NOTE_CHAR" + ((int) note.Harmonize + 1).ToString());
					row["Comment3"] = note.Comment.Trim().Replace(Environment.NewLine, " ");
					row["Lendemain"] = note.FollowingDay.Trim().Replace(Environment.NewLine, " ");
					table.Rows.Add(row);
				}
			}

			// The load and the view initialization are closed in reverse order of opening, as in
			// LoadWinesGrid.
			table.EndLoadData();
			table.DefaultView.EndInit();
			

			// End Update
			manager.EndUpdate();

			// Update runs after EndUpdate, as in LoadWinesGrid; CreateDefaultNotesTable only
			// reaches Update through the SortingType setter.
			manager.Update();
		}
	}
}
