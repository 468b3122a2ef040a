/*
 * Declares the read-only colours and fonts a theme hands to the OC button, combo-box, text-box and
 * tab controls, plus an interface through which an object holds a replaceable theme. Button
 * members come in plain, Disabled, Hover and Selected variants, so a control picks the member that
 * matches its current state.
 */
using System.Drawing;

namespace MibeTo.Controls.Interface
{
    public interface ITheme
    {
        Color OCButtonBorderColor { get;  }
        Color OCButtonDisabledBorderColor { get; } 
        Color OCButtonHoverBorderColor { get; }
        Color OCButtonSelectedBorderColor { get; }
        Color OCButtonForeColor { get; }
        Color OCButtonDisabledForeColor { get; }
        Color OCButtonHoverForeColor { get; }
        Color OCButtonSelectedForeColor { get; }
        /// <summary>
        /// Background colours come in numbered pairs per button state; Default fills both members
        /// of every pair.
        /// </summary>
        Color OCButtonBackColor1 { get; }
        Color OCButtonBackColor2 { get; }
        Color OCButtonDisabledBackColor1 { get; }
        Color OCButtonDisabledBackColor2 { get; }
        Color OCButtonSelectedBackColor1 { get; }
        Color OCButtonSelectedBackColor2 { get; }
        Color OCButtonHoverBackColor1 { get; }
        Color OCButtonHoverBackColor2 { get; }
        Font OCButtonFont { get; }
        /// <summary>
        /// In Default, each font whose name ends in F is the underlined counterpart of the
        /// same-named plain font.
        /// </summary>
        Font OCButtonFontF { get; }
        Font OCTabButtonFont { get; }
        Font OCTitleFont { get; }
        Font OCButtonSelectedFont { get; }
        Font OCButtonSelectedFontF { get; }
        Font OCButtonHoverFont { get; }
        Font OCButtonHoverFontF { get; }
        Font OCButtonDisabledFont { get; }
        Color OCComboBoxBackColor { get; }
        Color OCComboBoxButtonBackColor { get; }
        Color OCComboBoxButtonHoverBackColor { get; }
        Color OCComboBoxButtonBorderColor { get; }
        Color OCComboBoxBorderColor { get; }
        Color OCTextBoxBorderColor { get; }
        Color OCTextBoxSelectedBorderColor { get; }
        Color OCTabControlBorderColor { get; }
    }

    /// <summary>
    /// The setter lets the held theme be swapped for any other ITheme implementation.
    /// </summary>
    public interface IThemeContainer
    {
        MibeTo.Controls.Interface.ITheme ITheme { get; set; }
    }
}
