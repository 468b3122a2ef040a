/*
 * Fills Windows Forms combo boxes with localized entries, then converts between the selected
 * position and the matching enum value, legend object or item. Each list has three parts that must
 * agree on the order of entries: a Push method adds the entries, a Select method turns a value
 * into its position, and a Get method turns SelectedIndex back into a value. For -1 or a position
 * with no mapping, a Get method returns a fixed fallback. The operator list depends on an operator
 * kind, which GetSupportedOperators derives from a position in the legend list, and GetLegend
 * builds a legend object from that same position plus a raw value. The item lists put a newly
 * created empty entry at position 0, so the "nothing chosen" entry can still be picked. The class
 * keeps no state between calls, and each method changes only the combo box it is given.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MibeTo.Framework.Core;

namespace MibeTo.Application
{
	/// <summary>
	/// Class used to manage combo box
	/// </summary>
	class ComboBoxEnumHelper
	{
		/// <summary>
		/// These are the operator kinds that PushOperator, SelectOperator and GetOperator take, and
		/// that GetSupportedOperators returns. Kind 0 gives equality plus four comparisons, kind 1
		/// gives equality plus six text tests, and kind 2 gives only Equals and NotEqual.
		/// </summary>
		public const int NUMERIC_OPERATOR = 0;
		public const int STRING_OPERATOR = 1;
		public const int COLOR_OPERATOR = 2;

		/// <summary>
		/// Default constructor
		/// </summary>
		public ComboBoxEnumHelper()
		{
		}

		/// <summary>
		/// Pushes the legend.
		/// </summary>
		/// <param name="cb">The cb.</param>
		/// <param name="application">The application.</param>
		public void PushLegend(ComboBox cb, IApplication application)
        {
            // DropDownList limits the box to the listed entries, so SelectedIndex is either one of
            // the positions added below or -1.
            cb.DropDownStyle = ComboBoxStyle.DropDownList;
            // BeginUpdate stops redrawing while the list is cleared and refilled. It is paired
            // with the EndUpdate at the end of the method.
            cb.BeginUpdate();
            cb.Items.Clear();

            // This adds five entries at positions 0 to 4, which is the same range GetNamingType
            // reads and Select(RackNamingType) writes.
            cb.Items.Add(application.GetResourceString("ADM_RACK_LEGEND1"));
            cb.Items.Add(application.GetResourceString("ADM_RACK_LEGEND2"));
            cb.Items.Add(application.GetResourceString("ADM_RACK_LEGEND3"));
            cb.Items.Add(application.GetResourceString("ADM_RACK_LEGEND4"));
            cb.Items.Add(application.GetResourceString("ADM_RACK_LEGEND5"));
            
            // Position 0 is preselected so that a read straight after the fill never sees -1.
            cb.SelectedIndex = 0;
            cb.EndUpdate();
        }

		/// <summary>
		/// Pushes the type of the tracker.
		/// </summary>
		/// <param name="cb">The cb.</param>
		/// <param name="application">The application.</param>
		public void PushTrackerType(ComboBox cb, IApplication application)
		{
			cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.BeginUpdate();
            cb.Items.Clear();
			// This adds four entries at positions 0 to 3, the range that SelectTrackerType writes.
			cb.Items.Add(application.GetResourceString("TRACK_TYP1"));
			cb.Items.Add(application.GetResourceString("TRACK_TYP2"));
			cb.Items.Add(application.GetResourceString("TRACK_TYP3"));
			cb.Items.Add(application.GetResourceString("TRACK_TYP4"));
			// The first entry is preselected, and GetTrackerType reads it as Stock.
			cb.SelectedIndex = 0;
            cb.EndUpdate();
		}

		/// <summary>
		/// Pushes the operator.
		/// </summary>
		/// <param name="cb">The cb.</param>
		/// <param name="application">The application.</param>
		/// <param name="selected">The selected.</param>
		public void PushOperator(ComboBox cb, 
			IApplication application, 
			OperatorType selected, 
			int supportedOperators)
        {
            cb.DropDownStyle = ComboBoxStyle.DropDownList;
            // The whole rebuild, including the selection made by SelectOperator, happens inside
            // one update block.
            cb.BeginUpdate();

			// Clearing also resets SelectedIndex to -1, which matters when SelectOperator finds no
			// position for the selected operator.
			cb.Items.Clear();
			// Equals and NotEqual always take positions 0 and 1 whatever the kind, so
			// SelectOperator and GetOperator handle these two before they look at the kind.
			cb.Items.Add(application.GetResourceString("FILTER_Equals"));
            cb.Items.Add(application.GetResourceString("FILTER_NotEqual"));
            // The tests below add entries per kind, so positions from 2 onward differ by kind. For
            // kind 0: LessThan 2, GreaterThan 3, LessThanOrEqual 4, GreaterThanOrEqual 5, because
            // the string block between them adds nothing. For kind 1: Contains 2 through
            // NotEndWith 7. Kind 2, or any other value, adds nothing more.
            if (supportedOperators == NUMERIC_OPERATOR)
                cb.Items.Add(application.GetResourceString("FILTER_LessThan"));
            if (supportedOperators == NUMERIC_OPERATOR)
                cb.Items.Add(application.GetResourceString("FILTER_GreaterThan"));
            if (supportedOperators == STRING_OPERATOR)
                cb.Items.Add(application.GetResourceString("FILTER_Contains"));
            if (supportedOperators == STRING_OPERATOR) 
				cb.Items.Add(application.GetResourceString("FILTER_NotContains"));
            if (supportedOperators == STRING_OPERATOR)
				cb.Items.Add(application.GetResourceString("FILTER_StartWith"));
            if (supportedOperators == STRING_OPERATOR)
                cb.Items.Add(application.GetResourceString("FILTER_NotStartWith"));
            if (supportedOperators == STRING_OPERATOR)
				cb.Items.Add(application.GetResourceString("FILTER_EndWith"));
            if (supportedOperators == STRING_OPERATOR)
                cb.Items.Add(application.GetResourceString("FILTER_NotEndWith"));   
            // These two numeric tests come after the string block, so for kind 0 they land at
            // positions 4 and 5, right after LessThan and GreaterThan.
            if (supportedOperators == NUMERIC_OPERATOR)
                cb.Items.Add(application.GetResourceString("FILTER_LessThanOrEqual"));
            if (supportedOperators == NUMERIC_OPERATOR)
                cb.Items.Add(application.GetResourceString("FILTER_GreaterThanOrEqual"));

			// If the selected operator has no position in this kind's list, the index stays at -1
			// from the Clear. GetOperator reads -1 as Equals.
			SelectOperator(cb, selected, supportedOperators);

            cb.EndUpdate();
        }

		/// <summary>
		/// Maps an operator to its position in the list PushOperator built for the same kind, so
		/// the kind passed here must match the list. Example: StartWith with kind 1 gives position
		/// 4. With kind 0 it is not matched, and the selection stays as it was.
		/// </summary>
		public void SelectOperator(ComboBox cb, OperatorType selected, int supportedOperator)
		{
			// Equals and NotEqual set 0 or 1 here without returning, and no later branch matches
			// them, so those positions are kept.
			if (selected == OperatorType.Equals)
				cb.SelectedIndex = 0;
			else if (selected == OperatorType.NotEqual)
				cb.SelectedIndex = 1;

			// For kind 2 neither block runs, so only Equals and NotEqual can be selected.
			if (supportedOperator == STRING_OPERATOR)
			{
				// The positions follow PushOperator's string order: Contains, NotContains,
				// StartWith, NotStartWith, EndWith, NotEndWith at positions 2 to 7.
				if (selected == OperatorType.Contains)
					cb.SelectedIndex = 2;
				else if (selected == OperatorType.NotContains)
					cb.SelectedIndex = 3;
				else if (selected == OperatorType.StartWith)
					cb.SelectedIndex = 4;
				else if (selected == OperatorType.NotStartWith)
					cb.SelectedIndex = 5;
				else if (selected == OperatorType.EndWith)
					cb.SelectedIndex = 6;
				else if (selected == OperatorType.NotEndWith)
					cb.SelectedIndex = 7;
			}
			else if (supportedOperator == NUMERIC_OPERATOR)
			{
				// The positions follow PushOperator's numeric order, where the two "or equal"
				// operators come after LessThan and GreaterThan.
				if (selected == OperatorType.LessThan)
					cb.SelectedIndex = 2;
				else if (selected == OperatorType.GreaterThan)
					cb.SelectedIndex = 3;
				else if (selected == OperatorType.LessThanOrEqual)
					cb.SelectedIndex = 4;
				else if (selected == OperatorType.GreaterThanOrEqual)
					cb.SelectedIndex = 5;
			}
		}

		/// <summary>
		/// Gets the operator.
		/// </summary>
		/// <param name="cb">The cb.</param>
		/// <returns></returns>
		public OperatorType GetOperator(ComboBox cb, int opType)
        {
			// No selection (-1) and position 0 both give Equals. The single | evaluates both
			// comparisons, but the result is the same as with ||.
			if (cb.SelectedIndex == -1 | cb.SelectedIndex == 0)
				return OperatorType.Equals;
			else if (cb.SelectedIndex == 1)
				return OperatorType.NotEqual;

			// Positions from 2 upward mean different operators per kind. Example: position 4 gives
			// StartWith for kind 1 but LessThanOrEqual for kind 0.
			int account = cb.SelectedIndex;

			if (opType == STRING_OPERATOR)
			{
				if (account == 2)
					return OperatorType.Contains;
				else if (account == 3)
					return OperatorType.NotContains;
				else if (account == 4)
					return OperatorType.StartWith;
				else if (account == 5)
					return OperatorType.NotStartWith;
				else if (account == 6)
					return OperatorType.EndWith;
				else if (account == 7)
					return OperatorType.NotEndWith;
			}
			else if (opType == NUMERIC_OPERATOR)
			{
				if (account == 2)
					return OperatorType.LessThan;
				else if (account == 3)
					return OperatorType.GreaterThan;
				else if (account == 4)
					return OperatorType.LessThanOrEqual;
				else if (account == 5)
					return OperatorType.GreaterThanOrEqual;
			}
			// Reached for kind 2, for an unknown kind, or for a position past the kind's list,
			// such as 6 with kind 0. All of these give Equals.
			return OperatorType.Equals;
        }

		/// <summary>
		/// Gets the type of the tracker.
		/// </summary>
		/// <param name="cb">The cb.</param>
		/// <returns></returns>
		public TrackerType GetTrackerType(ComboBox cb)
        {
			// Index 0, -1 and any out-of-range index all give Stock. The order is the one of
			// PushTrackerType (TRACK_TYP1..4: stock, apogee, drink from, last note).
			if (cb.SelectedIndex == 1)
				return TrackerType.BestYear;
			else if (cb.SelectedIndex == 2)
				return TrackerType.ConsumeYear;
			else if (cb.SelectedIndex == 3)
				return TrackerType.Date;

			return TrackerType.Stock;
        }

		/// <summary>
		/// Selects the type of the tracker.
		/// </summary>
		/// <param name="cb">The cb.</param>
		/// <param name="tt">The tt.</param>
		public void SelectTrackerType(ComboBox cb, TrackerType tt)
        {
			// Reverses GetTrackerType. Date and LastNote both set position 3, which GetTrackerType
			// reads back as Date. Stock and any other value set position 0.
			if (tt == TrackerType.BestYear)
				cb.SelectedIndex = 1;
			else if (tt == TrackerType.ConsumeYear)
				cb.SelectedIndex = 2;
			else if (tt == TrackerType.Date || tt == TrackerType.LastNote)
				cb.SelectedIndex = 3;
			else
				cb.SelectedIndex = 0;
        }

		/// <summary>
		/// Gets the type of the naming.
		/// </summary>
		/// <param name="cb">The cb.</param>
		/// <returns></returns>
		public RackNamingType GetNamingType(ComboBox cb)
        {
			// LetterNumber is the starting value, so it covers position 0, -1 and any position
			// above 4.
			RackNamingType t = RackNamingType.LetterNumber;
			if (cb.SelectedIndex == 1)
			{
				t = RackNamingType.NumberLetter;
			}
			else if (cb.SelectedIndex == 2)
			{
				t = RackNamingType.Number;
			}
			else if (cb.SelectedIndex == 3)
			{
				t = RackNamingType.Name;
			}
			else if (cb.SelectedIndex == 4)
			{
				t = RackNamingType.LetterPlusNumber;
			}
            // Only one branch can match, so the result depends only on SelectedIndex.
            return t;
        }

		/// <summary>
		/// Selects the specified cb.
		/// </summary>
		/// <param name="cb">The cb.</param>
		/// <param name="select">The select.</param>
		public void Select(ComboBox cb, RackType select)
        {
			// Positions 0 to 4 follow the order GetRackType reads. A value not listed here leaves
			// the current selection as it was.
			if (select == RackType.Basket)
			{
				cb.SelectedIndex = 0;
			}
			else if (select == RackType.Drawer)
			{
				cb.SelectedIndex = 1;
			}
			else if (select == RackType.Grid)
			{
				cb.SelectedIndex = 2;
			}
			else if (select == RackType.Magnet)
			{
				cb.SelectedIndex = 3;
			}
			else if (select == RackType.Pocket)
			{
				cb.SelectedIndex = 4;
			}
        }

		/// <summary>
		/// Selects the specified cb.
		/// </summary>
		/// <param name="cb">The cb.</param>
		/// <param name="select">The select.</param>
		public void Select(ComboBox cb, RackNamingType select)
        {
			// Uses the same positions as GetNamingType. Unlike PushLegend's preselection, an
			// unlisted value here does not change the selection.
			if (select == RackNamingType.LetterNumber)
				cb.SelectedIndex = 0;
			else if (select == RackNamingType.NumberLetter)
				cb.SelectedIndex = 1;
			else if (select == RackNamingType.Number)
				cb.SelectedIndex = 2;
			else if (select == RackNamingType.Name)
				cb.SelectedIndex = 3;
			else if (select == RackNamingType.LetterPlusNumber)
				cb.SelectedIndex = 4;
        }

		/// <summary>
		/// Pushes the type of the rack.
		/// </summary>
		/// <param name="cb">The cb.</param>
		/// <param name="application">The application.</param>
		public void PushRackType(ComboBox cb, IApplication application)
        {
			cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.BeginUpdate();
            cb.Items.Clear();
			// This adds five entries at positions 0 to 4, the range GetRackType and
			// Select(RackType) use.
			cb.Items.Add(application.GetResourceString("ADM_RACK_NAME1"));
			cb.Items.Add(application.GetResourceString("ADM_RACK_NAME2"));
			cb.Items.Add(application.GetResourceString("ADM_RACK_NAME3"));
			cb.Items.Add(application.GetResourceString("ADM_RACK_NAME4"));
			cb.Items.Add(application.GetResourceString("ADM_RACK_NAME5"));
            // Position 0 is preselected, and GetRackType reads it as Basket.
            cb.SelectedIndex = 0;
            cb.EndUpdate();
        }

		/// <summary>
		/// Gets the type of the rack.
		/// </summary>
		/// <param name="cb">The cb.</param>
		/// <returns></returns>
		public RackType GetRackType(ComboBox cb)
        {
            // Basket is the starting value, so it covers position 0, -1 and anything past 4.
            RackType t = RackType.Basket;

			if (cb.SelectedIndex == 1)
				t = RackType.Drawer;
			else if (cb.SelectedIndex == 2)
				t = RackType.Grid;
			else if (cb.SelectedIndex == 3)
				t = RackType.Magnet;
			else if (cb.SelectedIndex == 4)
				t = RackType.Pocket;

			return t;
        }

		/// <summary>
		/// Pushes the type of the start legend position.
		/// </summary>
		/// <param name="cb">The cb.</param>
		/// <param name="application">The application.</param>
		public void PushStartLegendPositionType(ComboBox cb, IApplication application)
        {
			cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.BeginUpdate();
            cb.Items.Clear();
			// This adds four entries at positions 0 to 3, matching GetStartLegendPositionType and
			// Select(StartLegendPositionType).
			cb.Items.Add(application.GetResourceString("ADM_RACK_START_LEGEND_NAME1"));
			cb.Items.Add(application.GetResourceString("ADM_RACK_START_LEGEND_NAME2"));
			cb.Items.Add(application.GetResourceString("ADM_RACK_START_LEGEND_NAME3"));
			cb.Items.Add(application.GetResourceString("ADM_RACK_START_LEGEND_NAME4"));
            cb.SelectedIndex = 0;
            cb.EndUpdate();
        }

		/// <summary>
		/// Gets the type of the start legend position.
		/// </summary>
		/// <param name="cb">The cb.</param>
		/// <returns></returns>
		public StartLegendPositionType GetStartLegendPositionType(ComboBox cb)
        {
            // TopLeft is the starting value, so it covers position 0, -1 and anything past 3.
            StartLegendPositionType t = StartLegendPositionType.TopLeft;

			if (cb.SelectedIndex == 1)
				t = StartLegendPositionType.TopRight;
			else if (cb.SelectedIndex == 2)
				t = StartLegendPositionType.BottomLeft;
			else if (cb.SelectedIndex == 3)
				t = StartLegendPositionType.BottomRight;
            
			return t;
        }

		/// <summary>
		/// Selects the specified cb.
		/// </summary>
		/// <param name="cb">The cb.</param>
		/// <param name="select">The select.</param>
		public void Select(ComboBox cb, StartLegendPositionType select)
        {
			// Reverses GetStartLegendPositionType. An unlisted value leaves the selection
			// unchanged.
			if (select == StartLegendPositionType.TopLeft)
				cb.SelectedIndex = 0;
			else if (select == StartLegendPositionType.TopRight)
				cb.SelectedIndex = 1;
			else if (select == StartLegendPositionType.BottomLeft)
				cb.SelectedIndex = 2;
			else if (select == StartLegendPositionType.BottomRight)
				cb.SelectedIndex = 3;
        }

		/// <summary>
		/// Selects the specified cb.
		/// </summary>
		/// <param name="cb">The cb.</param>
		/// <param name="item">The item.</param>
		public void Select(ComboBox cb, Contact item)
        {
			// A linear search. Items[i] is typed object, so == compares references: only the
			// instance that was added matches, not an equal copy. If nothing matches, the
			// selection is unchanged.
			for (int i = 0; i < cb.Items.Count; i++)
            {
				if (cb.Items[i] == item)
                {
					// The first match wins, and the loop stops there.
					cb.SelectedIndex = i;
					break;
                }
            }
        }

		/// <summary>
		/// Selects the specified cb.
		/// </summary>
		/// <param name="cb">The cb.</param>
		/// <param name="item">The item.</param>
		public void Select(ComboBox cb, BaseItem item)
		{
			// The same reference match as the Contact overload. A different BaseItem instance with
			// the same SystemUID is not found.
			for (int i = 0; i < cb.Items.Count; i++)
			{
				if (cb.Items[i] == item)
				{
					cb.SelectedIndex = i;
					break;
				}
			}
		}

		/// <summary>
		/// Selects the empty base item.
		/// </summary>
		/// <param name="cb">The cb.</param>
		public void SelectEmptyBaseItem(ComboBox cb)
        {
			// Matches by type, not by reference. It finds the EmptyBaseItem inserted by
			// PushBaseItems or PushBaseItems2 even though the caller never holds that instance,
			// and the first match wins.
			for (int i = 0; i < cb.Items.Count; i++)
			{
				if (cb.Items[i] is EmptyBaseItem)
				{
					cb.SelectedIndex = i;
					break;
				}
			}
		}


		/// <summary>
		/// Pushes the base items2.
		/// </summary>
		/// <param name="cb">The cb.</param>
		/// <param name="items">The items.</param>
		/// <param name="selectedItem">The selected item.</param>
		public void PushBaseItems2(ComboBox cb, ObjectCollection items, BaseItem selectedItem)
        {
			// A new empty entry is made on every call, so an empty entry from an earlier fill is
			// never in the rebuilt list.
			EmptyBaseItem add = new EmptyBaseItem();
			cb.BeginUpdate();
            cb.Items.Clear();

			// With a null collection, the list ends up holding only the empty entry.
			if(items != null)
				cb.Items.AddRange(items.ToArray());

			// The empty entry is inserted after AddRange so that it lands at position 0, ahead of
			// every item.
			cb.Items.Insert(0, add);
			
			// selectedItem must not be null, because its SystemUID is read. When SystemUID equals
			// "0000", the local empty entry is chosen. Otherwise selectedItem itself is handed to
			// SelectedItem.
			if (selectedItem.SystemUID == "0000")
				cb.SelectedItem = add;
			else
				cb.SelectedItem = selectedItem;

            cb.EndUpdate();
            cb.ResumeLayout(true);
        }

		/// <summary>
		/// Pushes the base items.
		/// </summary>
		/// <param name="cb">The cb.</param>
		/// <param name="items">The items.</param>
		/// <param name="selectedItem">The selected item.</param>
		public void PushBaseItems(ComboBox cb, ObjectCollection items, BaseItem selectedItem)
		{
			EmptyBaseItem add = new EmptyBaseItem();
			// Layout is suspended here and resumed at the end with ResumeLayout(true), which also
			// carries out any layout that is pending.
			cb.SuspendLayout();
            cb.BeginUpdate();
            cb.Items.Clear();
			if (items != null)
			{
				// The items keep the order of the collection and start at position 0, then move to
				// position 1 once the empty entry is inserted.
				cb.Items.AddRange(items.ToArray());
				// Display and value members are set only when items were added and ValueMember is
				// not already SystemUID, so a later fill leaves them alone.
				if (cb.ValueMember != "SystemUID")
				{
					cb.ValueMember = "SystemUID";
					cb.DisplayMember = "Name";
				}
			}
            // The empty entry goes to position 0. No selection is made here; Select(ComboBox,
            // BaseItem) or SelectEmptyBaseItem can set one afterwards.
            cb.Items.Insert(0, add);
            cb.EndUpdate();
            cb.ResumeLayout(true);
		}

		/// <summary>
		/// Pushes the contacts.
		/// </summary>
		/// <param name="cb">The cb.</param>
		/// <param name="items">The items.</param>
		/// <param name="selectedItem">The selected item.</param>
		public void PushContacts(ComboBox cb, ObjectCollection items, Contact selectedItem)
		{
			// Here the empty contact is added first and the items after it, which also puts it at
			// position 0.
			EmptyContact empty = new EmptyContact();
            cb.BeginUpdate();
			cb.Items.Clear();
			// Both members are set on every call, before any item is added, so each entry is shown
			// by its Name.
			cb.ValueMember = "SystemUID";
			cb.DisplayMember = "Name";
			cb.Items.Add(empty);
			if (items != null) cb.Items.AddRange(items.ToArray());
			// If selectedItem is null or not in the list, the index stays at the -1 left by Clear,
			// and the check below falls back to the empty contact.
			cb.SelectedItem = selectedItem;
			if (cb.SelectedIndex == -1)
			{
				cb.SelectedItem = empty;
			}
			cb.EndUpdate();
		}

        /// <summary>
        /// Does what PushBaseItems2 does, but for contacts: items first, an EmptyContact inserted
        /// at position 0, and the empty entry chosen when the SystemUID is "0000". Unlike
        /// PushContacts, it sets no display or value member and has no fallback when selectedItem
        /// is missing from the list.
        /// </summary>
        public void PushContacts2(ComboBox cb, ObjectCollection items, Contact selectedItem)
        {
            EmptyContact add = new EmptyContact();
            cb.BeginUpdate();
            cb.Items.Clear();

            if(items != null)
                cb.Items.AddRange(items.ToArray());

            cb.Items.Insert(0, add);

            // selectedItem must not be null here, because its SystemUID is read.
            if (selectedItem.SystemUID == "0000")
                cb.SelectedItem = add;
            else
                cb.SelectedItem = selectedItem;

            cb.EndUpdate();
            cb.ResumeLayout(true);
        }

		/// <summary>
		/// Pushes the type of the color.
		/// </summary>
		/// <param name="cb">The cb.</param>
		/// <param name="color">The color.</param>
		/// <param name="application">The application.</param>
		public void PushColorType(ComboBox cb, ColorType color, IApplication application)
		{
			cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.BeginUpdate();
            cb.Items.Clear();
			// This adds six entries in the order Select(ColorType) and GetColorType use, from Red
			// at 0 to Miscellaneous at 5.
			cb.Items.Add(application.GetResourceString("WINE_COLOR_RED"));
			cb.Items.Add(application.GetResourceString("WINE_COLOR_WHITE"));
			cb.Items.Add(application.GetResourceString("WINE_COLOR_ROSY"));
			cb.Items.Add(application.GetResourceString("WINE_COLOR_CHAMP"));
			cb.Items.Add(application.GetResourceString("WINE_COLOR_LIQUEUR"));
			cb.Items.Add(application.GetResourceString("WINE_COLOR_MISC"));

			//By default selected red = 0
			cb.SelectedIndex = 0;

			// These are separate ifs, and at most one of them matches. Red, or any value not
			// tested, keeps the first position set just above.
			if (color == ColorType.White)
				cb.SelectedIndex = 1;
			if (color == ColorType.Rosy)
				cb.SelectedIndex = 2;
			if (color == ColorType.Champagne)
				cb.SelectedIndex = 3;
			if (color == ColorType.Liqueur)
				cb.SelectedIndex = 4;
			if (color == ColorType.Miscellaneous)
				cb.SelectedIndex = 5;

            cb.EndUpdate();
        }

		/// <summary>
		/// Unlike PushColorType, this sets no default: a value outside the six listed leaves the
		/// selection unchanged.
		/// </summary>
		public void Select(ComboBox cb, ColorType color)
		{
			// Positions follow the add order in PushColorType, with Red at 0.
			if (color == ColorType.Red)
				cb.SelectedIndex = 0;
			else if (color == ColorType.White)
				cb.SelectedIndex = 1;
			else if (color == ColorType.Rosy)
				cb.SelectedIndex = 2;
			else if (color == ColorType.Champagne)
				cb.SelectedIndex = 3;
			else if (color == ColorType.Liqueur)
				cb.SelectedIndex = 4;
			else if (color == ColorType.Miscellaneous)
				cb.SelectedIndex = 5;
		}
		/// <summary>
		/// Gets the color of the type.
		/// </summary>
		/// <param name="cb">The cb.</param>
		/// <returns></returns>
		public ColorType GetColorType(ComboBox cb)
        {
			// Miscellaneous is the starting value, so it covers position 5, -1 and any position
			// past 5. That is why only positions 0 to 4 are tested.
			ColorType color = ColorType.Miscellaneous;

            if (cb.SelectedIndex == 0)
                color = ColorType.Red;
            else if (cb.SelectedIndex == 1)
                color = ColorType.White;
            else if (cb.SelectedIndex == 2)
                color = ColorType.Rosy;
            else if (cb.SelectedIndex == 3)
                color = ColorType.Champagne;
            else if (cb.SelectedIndex == 4)
                color = ColorType.Liqueur;

			return color;
        }

		/// <summary>
		/// Maps a position in the legend list to an operator kind for PushOperator. Positions 0, 1,
		/// 2, 10, 15 and 16 hold Year, Apogee, Consume, Note, BuyPrice and EvaluatePrice in
		/// SelectILegend, and give 0. Position 11, ColorLegend's, gives 2. All others, -1 included,
		/// give 1. Example: position 12 gives 1, so PushOperator adds the six text tests.
		/// </summary>
		internal int GetSupportedOperators(ComboBox cb)
		{
			if (cb.SelectedIndex == 0 | 
				cb.SelectedIndex == 1 |
				cb.SelectedIndex == 10 |
				cb.SelectedIndex == 15 |
                cb.SelectedIndex == 16 |
				cb.SelectedIndex == 2)
				return 0; //Numeric

			if (cb.SelectedIndex == 11)
				return 2; //Color

			return 1; //String
		}

		#region ILegends
		/// <summary>
		/// Pushes the I legends.
		/// </summary>
		/// <param name="cb">The cb.</param>
		/// <param name="application">The application.</param>
		public void PushILegendToCombo(ComboBox cb, IApplication application)
		{
			// This adds seventeen entries, LGD_TYP1 at 0 to LGD_TYP17 at 16, and SelectILegend,
			// GetLegend and GetSupportedOperators all depend on these positions. Unlike most Push
			// methods, it neither sets DropDownList nor selects an entry.
			cb.BeginUpdate();
			cb.Items.Clear();
			cb.Items.Add(application.GetResourceString("LGD_TYP1"));
			cb.Items.Add(application.GetResourceString("LGD_TYP2"));
			cb.Items.Add(application.GetResourceString("LGD_TYP3"));
			cb.Items.Add(application.GetResourceString("LGD_TYP4"));
			cb.Items.Add(application.GetResourceString("LGD_TYP5"));
			cb.Items.Add(application.GetResourceString("LGD_TYP6"));
			cb.Items.Add(application.GetResourceString("LGD_TYP7"));
			cb.Items.Add(application.GetResourceString("LGD_TYP8"));
			cb.Items.Add(application.GetResourceString("LGD_TYP9"));
			cb.Items.Add(application.GetResourceString("LGD_TYP10"));
			cb.Items.Add(application.GetResourceString("LGD_TYP11"));
			cb.Items.Add(application.GetResourceString("LGD_TYP12"));
			cb.Items.Add(application.GetResourceString("LGD_TYP13"));
			cb.Items.Add(application.GetResourceString("LGD_TYP14"));
			cb.Items.Add(application.GetResourceString("LGD_TYP15"));
			cb.Items.Add(application.GetResourceString("LGD_TYP16"));
			cb.Items.Add(application.GetResourceString("LGD_TYP17"));
			cb.EndUpdate();
		}

		/// <summary>
		/// Selects the I legend.
		/// </summary>
		/// <param name="cb">The cb.</param>
		/// <param name="legend">The legend.</param>
		public void SelectILegend(ComboBox cb, ILegend legend)
		{
			// The "is" tests run top to bottom and the first match wins. A null legend fails every
			// test and leaves the selection unchanged.
			if (legend is YearLegend)
				cb.SelectedIndex = 0;
			else if (legend is ApogeeLegend)
				cb.SelectedIndex = 1;
			else if (legend is ConsumeLegend)
				cb.SelectedIndex = 2;
			else if (legend is CountryLegend)
				cb.SelectedIndex = 3;
			else if (legend is AreaLegend)
				cb.SelectedIndex = 4;
			else if (legend is TypeOfWineLegend)
				cb.SelectedIndex = 5;
			else if (legend is AppellationLegend)
				cb.SelectedIndex = 6;
			else if (legend is CategoryLegend)
				cb.SelectedIndex = 7;
			else if (legend is ClassificationLegend)
				cb.SelectedIndex = 8;
			else if (legend is BottleTypeLegend)
				cb.SelectedIndex = 9;
			else if (legend is NoteLegend)
				cb.SelectedIndex = 10;
			else if (legend is ColorLegend)
				cb.SelectedIndex = 11;
			else if (legend is NameLegend)
				cb.SelectedIndex = 12;
			else if (legend is ReferenceLegend)
				cb.SelectedIndex = 13;
			else if (legend is OwnerLegend)
				cb.SelectedIndex = 14;
			else if (legend is BuyPriceLegend)
				cb.SelectedIndex = 15;
			else if (legend is EvaluatePriceLegend)
				cb.SelectedIndex = 16;
		}

		/// <summary>
		/// Gets the I legend.
		/// </summary>
		/// <param name="cb">The cb.</param>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public ILegend GetLegend(ComboBox cb, object value)
		{
			// The legend stays null when the position is outside 0 to 16, including -1, so null
			// comes back when nothing is selected.
			ILegend legend = null;
			// value must not be null, because ToString is called on it before any branch. The
			// direction is read from its text, and when it is Opposite each branch drops the first
			// character before converting and then calls SetDirection.
			DirectionType direction = Utility.GetDirection(value.ToString());

			if (cb.SelectedIndex == 0)
			{
				if (direction == DirectionType.Opposite)
				{
					// Example: with Opposite direction and value text whose characters after the
					// first are 2015, this gives YearLegend(2015). Convert.ToUInt16 throws
					// FormatException for text that is not a number and OverflowException above
					// 65535. The cast on the next line requires the legend to be a DefaultLegend.
					legend = new YearLegend(Convert.ToUInt16(value.ToString().Substring(1)));
					((DefaultLegend)legend).SetDirection(direction);
				}
				else
				{
					// Without Opposite, the raw value is converted as it is, so it may be a number
					// or a numeric string. SetDirection is not called in this branch.
					legend = new YearLegend(Convert.ToUInt16(value));
				}
			}
			else if (cb.SelectedIndex == 1)
			{
				if (direction == DirectionType.Opposite)
				{
					legend = new ApogeeLegend(Convert.ToUInt16(value.ToString().Substring(1)));
					((DefaultLegend)legend).SetDirection(direction);
				}
				else
				{
					legend = new ApogeeLegend(Convert.ToUInt16(value));
				}
			}
			else if (cb.SelectedIndex == 2)
			{
				if (direction == DirectionType.Opposite)
				{
					legend = new ConsumeLegend(Convert.ToUInt16(value.ToString().Substring(1)));
					((DefaultLegend)legend).SetDirection(direction);
				}
				else
				{
					legend = new ConsumeLegend(Convert.ToUInt16(value));
				}
			}
			else if (cb.SelectedIndex == 3)
			{
				if (direction == DirectionType.Opposite)
				{
					// Text legends, at positions 3 to 9 and 11 to 14, take the remaining string
					// unchanged, with no parsing or range check.
					legend = new CountryLegend(value.ToString().Substring(1));
					((DefaultLegend)legend).SetDirection(direction);
				}
				else
				{
					legend = new CountryLegend(value.ToString());
				}
			}
			else if (cb.SelectedIndex == 4)
			{
				if (direction == DirectionType.Opposite)
				{
					legend = new AreaLegend(value.ToString().Substring(1));
					((DefaultLegend)legend).SetDirection(direction);
				}
				else
				{
					legend = new AreaLegend(value.ToString());
				}
			}
			else if (cb.SelectedIndex == 5)
			{
				if (direction == DirectionType.Opposite)
				{
					legend = new TypeOfWineLegend(value.ToString().Substring(1));
					((DefaultLegend)legend).SetDirection(direction);
				}
				else
				{
					legend = new TypeOfWineLegend(value.ToString());
				}
			}
			else if (cb.SelectedIndex == 6)
			{
				if (direction == DirectionType.Opposite)
				{
					legend = new AppellationLegend(value.ToString().Substring(1));
					((DefaultLegend)legend).SetDirection(direction);
				}
				else
				{
					legend = new AppellationLegend(value.ToString());
				}
			}
			else if (cb.SelectedIndex == 7)
			{
				if (direction == DirectionType.Opposite)
				{
					legend = new CategoryLegend(value.ToString().Substring(1));
					((DefaultLegend)legend).SetDirection(direction);
				}
				else
				{
					legend = new CategoryLegend(value.ToString());
				}
			}
			else if (cb.SelectedIndex == 8)
			{
				if (direction == DirectionType.Opposite)
				{
					legend = new ClassificationLegend(value.ToString().Substring(1));
					((DefaultLegend)legend).SetDirection(direction);
				}
				else
				{
					legend = new ClassificationLegend(value.ToString());
				}
			}
			else if (cb.SelectedIndex == 9)
			{
				if (direction == DirectionType.Opposite)
				{
					legend = new BottleTypeLegend(value.ToString().Substring(1));
					((DefaultLegend)legend).SetDirection(direction);
				}
				else
				{
					legend = new BottleTypeLegend(value.ToString());
				}
			}
			else if (cb.SelectedIndex == 10)
			{
				if (direction == DirectionType.Opposite)
				{
					// Note values are parsed as a byte, so they must be 0 to 255. Larger numbers
					// throw OverflowException. Both paths convert from the text, not from the raw
					// value.
					legend = new NoteLegend(Convert.ToByte(value.ToString().Substring(1)));
					((DefaultLegend)legend).SetDirection(direction);
				}
				else
				{
					legend = new NoteLegend(Convert.ToByte(value.ToString()));
				}
			}
			else if (cb.SelectedIndex == 11)
			{
				if (direction == DirectionType.Opposite)
				{
					legend = new ColorLegend(value.ToString().Substring(1));
					((DefaultLegend)legend).SetDirection(direction);
				}
				else
				{
					legend = new ColorLegend(value.ToString());
				}
			}
			else if (cb.SelectedIndex == 12)
			{
				if (direction == DirectionType.Opposite)
				{
					legend = new NameLegend(value.ToString().Substring(1));
					((DefaultLegend)legend).SetDirection(direction);
				}
				else
				{
					legend = new NameLegend(value.ToString());
				}
			}
			else if (cb.SelectedIndex == 13)
			{
				if (direction == DirectionType.Opposite)
				{
					legend = new ReferenceLegend(value.ToString().Substring(1));
					((DefaultLegend)legend).SetDirection(direction);
				}
				else
				{
					legend = new ReferenceLegend(value.ToString());
				}
			}
			else if (cb.SelectedIndex == 14)
			{
				if (direction == DirectionType.Opposite)
				{
					legend = new OwnerLegend(value.ToString().Substring(1));
					((DefaultLegend)legend).SetDirection(direction);
				}
				else
				{
					legend = new OwnerLegend(value.ToString());
				}
			}
			else if (cb.SelectedIndex == 15)
			{
				if (direction == DirectionType.Opposite)
				{
					// Prices go through Convert.ToSingle. For text it uses the current culture's
					// number format, so the decimal separator follows the user's regional
					// settings.
					legend = new BuyPriceLegend(Convert.ToSingle(value.ToString().Substring(1)));
					((DefaultLegend)legend).SetDirection(direction);
				}
				else
				{
					legend = new BuyPriceLegend(Convert.ToSingle(value));
				}
			}
			else if (cb.SelectedIndex == 16)
			{
				if (direction == DirectionType.Opposite)
				{
					legend = new EvaluatePriceLegend(Convert.ToSingle(value.ToString().Substring(1)));
					((DefaultLegend)legend).SetDirection(direction);
				}
				else
				{
					legend = new EvaluatePriceLegend(Convert.ToSingle(value));
				}
			}
			return legend;
		}
		#endregion

		#region Tasting
		// Note visuelle intensité
		public void PushVisualIntensityType(ComboBox cb, IApplication application)
        {
			// Every tasting list below has the same shape: DropDownList, a loop that adds resource
			// keys with suffixes 1 to n, and no preselection. The index therefore stays -1 until
			// Select is called.
			cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.BeginUpdate();
            cb.Items.Clear();
			// i runs from 1 to 8, giving eight entries at positions 0 to 7, the range Select and
			// GetVisualIntensityType map.
			for (int i = 1; i < 9; i++)
			{
				cb.Items.Add(application.GetResourceString("NOTE_CVII" + i.ToString()));
			}
            cb.EndUpdate();
        }

		public void Select(ComboBox cb, VisualIntensityType select)
        {
			// None takes position 0. An unlisted value leaves the selection as it was, which is -1
			// right after a fill.
			if (select == VisualIntensityType.None)
				cb.SelectedIndex = 0;
			else if (select == VisualIntensityType.Low)
				cb.SelectedIndex = 1;
			else if (select == VisualIntensityType.MediumLow)
				cb.SelectedIndex = 2;
			else if (select == VisualIntensityType.MediumPlus)
				cb.SelectedIndex = 3;
			else if (select == VisualIntensityType.Strong)
				cb.SelectedIndex = 4;
			else if (select == VisualIntensityType.Powerfull)
				cb.SelectedIndex = 5;
			else if (select == VisualIntensityType.VeryPowerfull)
				cb.SelectedIndex = 6;
			else if (select == VisualIntensityType.Opaque)
				cb.SelectedIndex = 7;
        }

		public VisualIntensityType GetVisualIntensityType(ComboBox cb)
        {
			// None also covers -1 and any position past 7, so a list that was never selected reads
			// as None.
			VisualIntensityType t = VisualIntensityType.None;

			if (cb.SelectedIndex == 1)
				t = VisualIntensityType.Low;
			else if (cb.SelectedIndex == 2)
				t = VisualIntensityType.MediumLow;
			else if (cb.SelectedIndex == 3)
				t = VisualIntensityType.MediumPlus;
			else if (cb.SelectedIndex == 4)
				t = VisualIntensityType.Strong;
			else if (cb.SelectedIndex == 5)
				t = VisualIntensityType.Powerfull;
			else if (cb.SelectedIndex == 6)
				t = VisualIntensityType.VeryPowerfull;
			else if (cb.SelectedIndex == 7)
				t = VisualIntensityType.Opaque;

			return t;
        }

		// Note visuelle couleur
		public void PushVisualColorType(ComboBox cb, IApplication application)
        {
            cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.BeginUpdate();
            cb.Items.Clear();
			// i runs from 1 to 20, giving twenty entries at positions 0 to 19.
			for (int i = 1; i < 21; i++)
			{
				cb.Items.Add(application.GetResourceString("NOTE_CVIC" + i.ToString()));
			}
            cb.EndUpdate();
        }

		public void Select(ComboBox cb, VisualColorType select)
        {
			// The twenty values follow the entry order, from Colorless at 0 to Blood at 19. An
			// unlisted value keeps the current selection.
			if (select == VisualColorType.Colorless)
				cb.SelectedIndex = 0;
			else if (select == VisualColorType.Straw)
				cb.SelectedIndex = 1;
			else if (select == VisualColorType.Gold)
				cb.SelectedIndex = 2;
			else if (select == VisualColorType.Yellow)
				cb.SelectedIndex = 3;
			else if (select == VisualColorType.Amber)
				cb.SelectedIndex = 4;
			else if (select == VisualColorType.YellowGreen)
				cb.SelectedIndex = 5;
			else if (select == VisualColorType.GoldenYellow)
				cb.SelectedIndex = 6;
			else if (select == VisualColorType.Orange)
				cb.SelectedIndex = 7;
			else if (select == VisualColorType.Tea)
				cb.SelectedIndex = 8;
			else if (select == VisualColorType.Brick)
				cb.SelectedIndex = 9;
			else if (select == VisualColorType.Garnet)
				cb.SelectedIndex = 10;
			else if (select == VisualColorType.Orangey)
				cb.SelectedIndex = 11;
			else if (select == VisualColorType.Pelure)
				cb.SelectedIndex = 12;
			else if (select == VisualColorType.Mahogany)
				cb.SelectedIndex = 13;
			else if (select == VisualColorType.Pink)
				cb.SelectedIndex = 14;
			else if (select == VisualColorType.Strawberry)
				cb.SelectedIndex = 15;
			else if (select == VisualColorType.Raspberry)
				cb.SelectedIndex = 16;
			else if (select == VisualColorType.Salmon)
				cb.SelectedIndex = 17;
			else if (select == VisualColorType.Garnets)
				cb.SelectedIndex = 18;
			else if (select == VisualColorType.Blood)
				cb.SelectedIndex = 19;
        }

		public VisualColorType GetVisualColorType(ComboBox cb)
        {
			// Colorless covers position 0, -1 and anything past 19.
			VisualColorType t = VisualColorType.Colorless;

			if (cb.SelectedIndex == 1)
				t = VisualColorType.Straw;
			else if (cb.SelectedIndex == 2)
				t = VisualColorType.Gold;
			else if (cb.SelectedIndex == 3)
				t = VisualColorType.Yellow;
			else if (cb.SelectedIndex == 4)
				t = VisualColorType.Amber;
			else if (cb.SelectedIndex == 5)
				t = VisualColorType.YellowGreen;
			else if (cb.SelectedIndex == 6)
				t = VisualColorType.GoldenYellow;
			else if (cb.SelectedIndex == 7)
				t = VisualColorType.Orange;
			else if (cb.SelectedIndex == 8)
				t = VisualColorType.Tea;
			else if (cb.SelectedIndex == 9)
				t = VisualColorType.Brick;
			else if (cb.SelectedIndex == 10)
				t = VisualColorType.Garnet;
			else if (cb.SelectedIndex == 11)
				t = VisualColorType.Orangey;
			else if (cb.SelectedIndex == 12)
				t = VisualColorType.Pelure;
			else if (cb.SelectedIndex == 13)
				t = VisualColorType.Mahogany;
			else if (cb.SelectedIndex == 14)
				t = VisualColorType.Pink;
			else if (cb.SelectedIndex == 15)
				t = VisualColorType.Strawberry;
			else if (cb.SelectedIndex == 16)
				t = VisualColorType.Raspberry;
			else if (cb.SelectedIndex == 17)
				t = VisualColorType.Salmon;
			else if (cb.SelectedIndex == 18)
				t = VisualColorType.Garnets;
			else if (cb.SelectedIndex == 19)
				t = VisualColorType.Blood;

			return t;
        }

		// Note Olfactive Intensité
		public void PushOlfactiveIntensityType(ComboBox cb, IApplication application)
        {
			cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.BeginUpdate();
            cb.Items.Clear();
			// i runs from 1 to 9, giving nine entries at positions 0 to 8.
			for (int i = 1; i < 10; i++)
			{
				cb.Items.Add(application.GetResourceString("NOTE_COFI" + i.ToString()));
			}
            cb.EndUpdate();
        }

		public void Select(ComboBox cb, OlfactiveIntensityType select)
        {
			// None is at 0 and VeryPowerfull at 8. Any other value changes nothing.
			if (select == OlfactiveIntensityType.None)
				cb.SelectedIndex = 0;
			else if (select == OlfactiveIntensityType.VeryLow)
				cb.SelectedIndex = 1;
			else if (select == OlfactiveIntensityType.Low)
				cb.SelectedIndex = 2;
			else if (select == OlfactiveIntensityType.MediumLow)
				cb.SelectedIndex = 3;
			else if (select == OlfactiveIntensityType.Medium)
				cb.SelectedIndex = 4;
			else if (select == OlfactiveIntensityType.MediumPlus)
				cb.SelectedIndex = 5;
			else if (select == OlfactiveIntensityType.Strong)
				cb.SelectedIndex = 6;
			else if (select == OlfactiveIntensityType.Powerfull)
				cb.SelectedIndex = 7;
			else if (select == OlfactiveIntensityType.VeryPowerfull)
				cb.SelectedIndex = 8;
        }

		public OlfactiveIntensityType GetOlfactiveIntensityType(ComboBox cb)
        {
			// None covers position 0, -1 and anything past 8.
			OlfactiveIntensityType t = OlfactiveIntensityType.None;

			if (cb.SelectedIndex == 1)
				t = OlfactiveIntensityType.VeryLow;
			else if (cb.SelectedIndex == 2)
				t = OlfactiveIntensityType.Low;
			else if (cb.SelectedIndex == 3)
				t = OlfactiveIntensityType.MediumLow;
			else if (cb.SelectedIndex == 4)
				t = OlfactiveIntensityType.Medium;
			else if (cb.SelectedIndex == 5)
				t = OlfactiveIntensityType.MediumPlus;
			else if (cb.SelectedIndex == 6)
				t = OlfactiveIntensityType.Strong;
			else if (cb.SelectedIndex == 7)
				t = OlfactiveIntensityType.Powerfull;
			else if (cb.SelectedIndex == 8)
				t = OlfactiveIntensityType.VeryPowerfull;

			return t;
        }

		// Note Olfactive Complexité
		public void PushComplexityType(ComboBox cb, IApplication application)
		{
			cb.DropDownStyle = ComboBoxStyle.DropDownList;
			cb.BeginUpdate();
			cb.Items.Clear();
			// i runs from 1 to 8, giving eight entries at positions 0 to 7.
			for (int i = 1; i < 9; i++)
			{
				cb.Items.Add(application.GetResourceString("NOTE_CCON" + i.ToString()));
			}
			cb.EndUpdate();
		}

		public void Select(ComboBox cb, ComplexityType select)
		{
			// The positions follow the enum names as listed here, not their numeric values, and
			// Expressive is last at 7.
			if (select == ComplexityType.None)
				cb.SelectedIndex = 0;
			else if (select == ComplexityType.Powerfull)
				cb.SelectedIndex = 1;
			else if (select == ComplexityType.OneDimensional)
				cb.SelectedIndex = 2;
			else if (select == ComplexityType.MultiDimensional)
				cb.SelectedIndex = 3;
			else if (select == ComplexityType.Unique)
				cb.SelectedIndex = 4;
			else if (select == ComplexityType.Simple)
				cb.SelectedIndex = 5;
			else if (select == ComplexityType.Complex)
				cb.SelectedIndex = 6;
            else if (select == ComplexityType.Expressive)
                cb.SelectedIndex = 7;
		}

		public ComplexityType GetComplexityType(ComboBox cb)
		{
			// None covers position 0, -1 and anything past 7.
			ComplexityType t = ComplexityType.None;

			if (cb.SelectedIndex == 1)
				t = ComplexityType.Powerfull;
			else if (cb.SelectedIndex == 2)
				t = ComplexityType.OneDimensional;
			else if (cb.SelectedIndex == 3)
				t = ComplexityType.MultiDimensional;
			else if (cb.SelectedIndex == 4)
				t = ComplexityType.Unique;
			else if (cb.SelectedIndex == 5)
				t = ComplexityType.Simple;
            else if (cb.SelectedIndex == 6)
                t = ComplexityType.Complex;
            else if (cb.SelectedIndex == 7)
                t = ComplexityType.Expressive;

			return t;
		}

		// Note Olfactive dominante
		public void PushOlfDominantType(ComboBox cb, IApplication application)
        {
			cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.BeginUpdate();
            cb.Items.Clear();
			// i runs from 1 to 12, giving twelve entries at positions 0 to 11.
			for (int i = 1; i < 13; i++)
			{
				cb.Items.Add(application.GetResourceString("NOTE_COFD" + i.ToString()));
			}
            cb.EndUpdate();
        }

		public void Select(ComboBox cb, OlfDominantType select)
        {
			// None is at 0 and Hedonic at 11. An unlisted value leaves the selection unchanged.
			if (select == OlfDominantType.None)
				cb.SelectedIndex = 0;
			else if (select == OlfDominantType.Floral)
				cb.SelectedIndex = 1;
			else if (select == OlfDominantType.Fruity)
				cb.SelectedIndex = 2;
			else if (select == OlfDominantType.Spicy)
				cb.SelectedIndex = 3;
			else if (select == OlfDominantType.Vegetal)
				cb.SelectedIndex = 4;
			else if (select == OlfDominantType.Lactic)
				cb.SelectedIndex = 5;
			else if (select == OlfDominantType.Evolved)
				cb.SelectedIndex = 6;
			else if (select == OlfDominantType.Animal)
				cb.SelectedIndex = 7;
			else if (select == OlfDominantType.Mineral)
				cb.SelectedIndex = 8;
			else if (select == OlfDominantType.Thermal)
				cb.SelectedIndex = 9;
			else if (select == OlfDominantType.Empyreumatic)
				cb.SelectedIndex = 10;
			else if (select == OlfDominantType.Hedonic)
				cb.SelectedIndex = 11;
        }

		public OlfDominantType GetOlfDominantType(ComboBox cb)
        {
			// None covers position 0, -1 and anything past 11.
			OlfDominantType t = OlfDominantType.None;

			if (cb.SelectedIndex == 1)
				t = OlfDominantType.Floral;
			else if (cb.SelectedIndex == 2)
				t = OlfDominantType.Fruity;
			else if (cb.SelectedIndex == 3)
				t = OlfDominantType.Spicy;
			else if (cb.SelectedIndex == 4)
				t = OlfDominantType.Vegetal;
			else if (cb.SelectedIndex == 5)
				t = OlfDominantType.Lactic;
			else if (cb.SelectedIndex == 6)
				t = OlfDominantType.Evolved;
			else if (cb.SelectedIndex == 7)
				t = OlfDominantType.Animal;
			else if (cb.SelectedIndex == 8)
				t = OlfDominantType.Mineral;
			else if (cb.SelectedIndex == 9)
				t = OlfDominantType.Thermal;
			else if (cb.SelectedIndex == 10)
				t = OlfDominantType.Empyreumatic;
			else if (cb.SelectedIndex == 11)
				t = OlfDominantType.Hedonic;

			return t;
        }

		// Note Harmonie
		public void PushHarmonizeType(ComboBox cb, IApplication application)
        {
			cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.BeginUpdate();
            cb.Items.Clear();
			// i runs from 1 to 6, giving six entries at positions 0 to 5.
			for (int i = 1; i < 7; i++)
			{
				cb.Items.Add(application.GetResourceString("NOTE_CHAR" + i.ToString()));
			}
            cb.EndUpdate();
        }

		public void Select(ComboBox cb, HarmonizeType select)
        {
			// Six values map to positions 0 to 5 in entry order.
			if (select == HarmonizeType.None)
				cb.SelectedIndex = 0;
			else if (select == HarmonizeType.VeryPoor)
				cb.SelectedIndex = 1;
			else if (select == HarmonizeType.BillOn)
				cb.SelectedIndex = 2;
			else if (select == HarmonizeType.Correct)
				cb.SelectedIndex = 3;
			else if (select == HarmonizeType.Pleasant)
				cb.SelectedIndex = 4;
			else if (select == HarmonizeType.Outstanding)
				cb.SelectedIndex = 5;
        }

		public HarmonizeType GetHarmonizeType(ComboBox cb)
        {
            // None covers position 0, -1 and anything past 5.
            HarmonizeType t = HarmonizeType.None;

			if (cb.SelectedIndex == 1)
				t = HarmonizeType.VeryPoor;
			else if (cb.SelectedIndex == 2)
				t = HarmonizeType.BillOn;
			else if (cb.SelectedIndex == 3)
				t = HarmonizeType.Correct;
			else if (cb.SelectedIndex == 4)
				t = HarmonizeType.Pleasant;
			else if (cb.SelectedIndex == 5)
				t = HarmonizeType.Outstanding;

			return t;
        }

		// Note Squelette
		public void PushSkeletonType(ComboBox cb, IApplication application)
        {
			cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.BeginUpdate();
            cb.Items.Clear();
			// i runs from 1 to 11, giving eleven entries at positions 0 to 10.
			for (int i = 1; i < 12; i++)
			{
				cb.Items.Add(application.GetResourceString("NOTE_CSKE" + i.ToString()));
			}
            cb.EndUpdate();
        }

		public void Select(ComboBox cb, SkeletonType select)
        {
			// None is at 0 and Thickness at 10. Any other value leaves the selection as it was.
			if (select == SkeletonType.None)
				cb.SelectedIndex = 0;
			else if (select == SkeletonType.Tannic)
				cb.SelectedIndex = 1;
			else if (select == SkeletonType.Ambered)
				cb.SelectedIndex = 2;
			else if (select == SkeletonType.Fat)
				cb.SelectedIndex = 3;
			else if (select == SkeletonType.Pronounced)
				cb.SelectedIndex = 4;
			else if (select == SkeletonType.Sweetness)
				cb.SelectedIndex = 5;
			else if (select == SkeletonType.Acidity)
				cb.SelectedIndex = 6;
			else if (select == SkeletonType.Bitterness)
				cb.SelectedIndex = 7;
			else if (select == SkeletonType.Salty)
				cb.SelectedIndex = 8;
			else if (select == SkeletonType.Burn)
				cb.SelectedIndex = 9;
			else if (select == SkeletonType.Thickness)
				cb.SelectedIndex = 10;
        }

		public SkeletonType GetSkeletonType(ComboBox cb)
        {
            // None covers position 0, -1 and anything past 10.
            SkeletonType t = SkeletonType.None;

			if (cb.SelectedIndex == 1)
				t = SkeletonType.Tannic;
			else if (cb.SelectedIndex == 2)
				t = SkeletonType.Ambered;
			else if (cb.SelectedIndex == 3)
				t = SkeletonType.Fat;
			else if (cb.SelectedIndex == 4)
				t = SkeletonType.Pronounced;
			else if (cb.SelectedIndex == 5)
				t = SkeletonType.Sweetness;
			else if (cb.SelectedIndex == 6)
				t = SkeletonType.Acidity;
			else if (cb.SelectedIndex == 7)
				t = SkeletonType.Bitterness;
			else if (cb.SelectedIndex == 8)
				t = SkeletonType.Salty;
			else if (cb.SelectedIndex == 9)
				t = SkeletonType.Burn;
			else if (cb.SelectedIndex == 10)
				t = SkeletonType.Thickness;
            
			return t;
        }

		// Note Matière
		public void PushMatterType(ComboBox cb, IApplication application)
        {
			cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.BeginUpdate();
            cb.Items.Clear();
			// i runs from 1 to 7, giving seven entries at positions 0 to 6.
			for (int i = 1; i < 8; i++)
			{
				cb.Items.Add(application.GetResourceString("NOTE_CMAT" + i.ToString()));
			}
            cb.EndUpdate();
        }

		public void Select(ComboBox cb, MatterType select)
        {
			// Seven values map to positions 0 to 6 in entry order.
			if (select == MatterType.None)
				cb.SelectedIndex = 0;
			else if (select == MatterType.Thin)
				cb.SelectedIndex = 1;
			else if (select == MatterType.Linear)
				cb.SelectedIndex = 2;
			else if (select == MatterType.Volume)
				cb.SelectedIndex = 3;
			else if (select == MatterType.Silky)
				cb.SelectedIndex = 4;
			else if (select == MatterType.Velvety)
				cb.SelectedIndex = 5;
			else if (select == MatterType.Firm)
				cb.SelectedIndex = 6;
        }

		public MatterType GetMatterType(ComboBox cb)
        {
			// None covers position 0, -1 and anything past 6.
			MatterType t = MatterType.None;

			if (cb.SelectedIndex == 1)
				t = MatterType.Thin;
			else if (cb.SelectedIndex == 2)
				t = MatterType.Linear;
			else if (cb.SelectedIndex == 3)
				t = MatterType.Volume;
			else if (cb.SelectedIndex == 4)
				t = MatterType.Silky;
			else if (cb.SelectedIndex == 5)
				t = MatterType.Velvety;
			else if (cb.SelectedIndex == 6)
				t = MatterType.Firm;

			return t;
        }

		// Note Tannin dominante
		public void PushDominantType(ComboBox cb, IApplication application)
        {
			cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.BeginUpdate();
            cb.Items.Clear();
			// i runs from 1 to 6, giving six entries at positions 0 to 5.
			for (int i = 1; i < 7; i++)
			{
				cb.Items.Add(application.GetResourceString("NOTE_CDOM" + i.ToString()));
			}
            cb.EndUpdate();
        }

		public void Select(ComboBox cb, DominantType select)
        {
			// Six values map to positions 0 to 5. An unlisted value keeps the current selection.
			if (select == DominantType.None)
				cb.SelectedIndex = 0;
			else if (select == DominantType.Friendly)
				cb.SelectedIndex = 1;
			else if (select == DominantType.Astringent)
				cb.SelectedIndex = 2;
			else if (select == DominantType.Rigid)
				cb.SelectedIndex = 3;
			else if (select == DominantType.Aggressive)
				cb.SelectedIndex = 4;
			else if (select == DominantType.Eroded)
				cb.SelectedIndex = 5;
        }

		public DominantType GetDominantType(ComboBox cb)
        {
			// None covers position 0, -1 and anything past 5.
			DominantType t = DominantType.None;

			if (cb.SelectedIndex == 1)
				t = DominantType.Friendly;
			else if (cb.SelectedIndex == 2)
				t = DominantType.Astringent;
			else if (cb.SelectedIndex == 3)
				t = DominantType.Rigid;
			else if (cb.SelectedIndex == 4)
				t = DominantType.Aggressive;
			else if (cb.SelectedIndex == 5)
				t = DominantType.Eroded;

			return t;
        }

		// Note caractère aromatique
		public void PushAromaticType(ComboBox cb, IApplication application)
        {
			cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.BeginUpdate();
            cb.Items.Clear();
			// i runs from 1 to 6, giving six entries at positions 0 to 5.
			for (int i = 1; i < 7; i++)
			{
				cb.Items.Add(application.GetResourceString("NOTE_CARO" + i.ToString()));
			}
            cb.EndUpdate();
        }

		public void Select(ComboBox cb, AromaticType select)
        {
			// Six values map to positions 0 to 5 in entry order.
			if (select == AromaticType.None)
				cb.SelectedIndex = 0;
			else if (select == AromaticType.Fluid)
				cb.SelectedIndex = 1;
			else if (select == AromaticType.Closed)
				cb.SelectedIndex = 2;
			else if (select == AromaticType.Barricades)
				cb.SelectedIndex = 3;
			else if (select == AromaticType.Cooked)
				cb.SelectedIndex = 4;
			else if (select == AromaticType.Sulphurous)
				cb.SelectedIndex = 5;
        }

		public AromaticType GetAromaticType(ComboBox cb)
        {
			// None covers position 0, -1 and anything past 5.
			AromaticType t = AromaticType.None;

			if (cb.SelectedIndex == 1)
				t = AromaticType.Fluid;
			else if (cb.SelectedIndex == 2)
				t = AromaticType.Closed;
			else if (cb.SelectedIndex == 3)
				t = AromaticType.Barricades;
			else if (cb.SelectedIndex == 4)
				t = AromaticType.Cooked;
			else if (cb.SelectedIndex == 5)
				t = AromaticType.Sulphurous;

			return t;
        }

		// Note carafage
		public void PushCarafageType(ComboBox cb, IApplication application)
        {
			cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.BeginUpdate();
            cb.Items.Clear();
			// i runs from 1 to 9, giving nine entries at positions 0 to 8.
			for (int i = 1; i < 10; i++)
			{
				cb.Items.Add(application.GetResourceString("NOTE_CCAR" + i.ToString()));
			}
            cb.EndUpdate();
        }

		public void Select(ComboBox cb, CarafageType select)
        {
			// None is at 0 and CourtsEnBouche at 8. Any other value changes nothing.
			if (select == CarafageType.None)
				cb.SelectedIndex = 0;
			else if (select == CarafageType.Vif)
				cb.SelectedIndex = 1;
			else if (select == CarafageType.Velouté)
				cb.SelectedIndex = 2;
			else if (select == CarafageType.Frais)
				cb.SelectedIndex = 3;
			else if (select == CarafageType.Domine)
				cb.SelectedIndex = 4;
			else if (select == CarafageType.Astringeant)
				cb.SelectedIndex = 5;
			else if (select == CarafageType.EnMinceur)
				cb.SelectedIndex = 6;
			else if (select == CarafageType.Fondu)
				cb.SelectedIndex = 7;
			else if (select == CarafageType.CourtsEnBouche)
				cb.SelectedIndex = 8;
        }

		public CarafageType GetCarafageType(ComboBox cb)
        {
			// None covers position 0, -1 and anything past 8.
			CarafageType t = CarafageType.None;

			if (cb.SelectedIndex == 1)
				t = CarafageType.Vif;
			else if (cb.SelectedIndex == 2)
				t = CarafageType.Velouté;
			else if (cb.SelectedIndex == 3)
				t = CarafageType.Frais;
			else if (cb.SelectedIndex == 4)
				t = CarafageType.Domine;
			else if (cb.SelectedIndex == 5)
				t = CarafageType.Astringeant;
			else if (cb.SelectedIndex == 6)
				t = CarafageType.EnMinceur;
			else if (cb.SelectedIndex == 7)
				t = CarafageType.Fondu;
			else if (cb.SelectedIndex == 8)
				t = CarafageType.CourtsEnBouche;

			return t;
        }
		#endregion
	}
}
