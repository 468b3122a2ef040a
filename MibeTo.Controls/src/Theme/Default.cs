/*
 * Supplies one fixed set of colours and fonts through ITheme as a single shared instance reached
 * by GetInstance. Every value comes from a field initialiser, and each property only returns its
 * field. Every caller therefore sees the same colours and the same Font objects for the life of
 * the process.
 */
using System.Drawing;
using MibeTo.Controls.Interface;

namespace MibeTo.Controls.Theme
{
    public class Default : ITheme
    {
        /// <summary>
        /// Borders are black when normal or disabled and navy for hover and selected;
        /// three-argument FromArgb yields fully opaque colours.
        /// </summary>
        private Color m_OCButtonBorderColor = Color.Black;
        private Color m_OCButtonDisabledBorderColor = Color.Black;
        private Color m_OCButtonHoverBorderColor = Color.FromArgb(0, 0, 128);
        private Color m_OCButtonSelectedBorderColor = Color.FromArgb(0, 0, 128);
        private Color m_OCButtonForeColor = Color.Black;
        /// <summary>
        /// Disabled text is near-white grey, drawn against the light-grey and grey disabled
        /// background pair below.
        /// </summary>
        private Color m_OCButtonDisabledForeColor = Color.FromArgb(222, 222, 222);
        private Color m_OCButtonHoverForeColor = Color.Black;
        private Color m_OCButtonSelectedForeColor = Color.White;
        /// <summary>
        /// Normal background pair runs from pale blue to a darker blue; how a pair is combined is
        /// left to the controls that read it.
        /// </summary>
        private Color m_OCButtonBackColor1 = Color.FromArgb(221, 236, 254);
        private Color m_OCButtonBackColor2 = Color.FromArgb(59, 97, 156);
        private Color m_OCButtonDisabledBackColor1 = Color.LightGray;
        private Color m_OCButtonDisabledBackColor2 = Color.Gray;
        /// <summary>
        /// Selected pair puts the deeper orange first, while the hover pair holds two paler
        /// yellow-orange tones.
        /// </summary>
        private Color m_OCButtonSelectedBackColor1 = Color.FromArgb(254, 145, 78);
        private Color m_OCButtonSelectedBackColor2 = Color.FromArgb(255, 211, 142);
        private Color m_OCButtonHoverBackColor1 = Color.FromArgb(255, 244, 204);
        private Color m_OCButtonHoverBackColor2 = Color.FromArgb(255, 208, 145);

        /// <summary>
        /// Font(string, float) sizes are in points, so buttons use 10 pt Trebuchet MS. These Font
        /// objects are shared by every caller, so disposing one from outside breaks every control
        /// that later draws with it.
        /// </summary>
        private Font m_OCButtonFont = new Font("Trebuchet MS", 10);
        /// <summary>
        /// Plain normal, selected, hover and disabled button fonts are the same regular face; only
        /// the F variants differ, by underlining.
        /// </summary>
        private Font m_OCButtonFontF = new Font("Trebuchet MS", 10, FontStyle.Underline);
        private Font m_OCButtonSelectedFont = new Font("Trebuchet MS", 10);
        private Font m_OCButtonSelectedFontF = new Font("Trebuchet MS", 10, FontStyle.Underline);
        private Font m_OCButtonHoverFont = new Font("Trebuchet MS", 10);
        private Font m_OCButtonHoverFontF = new Font("Trebuchet MS", 10, FontStyle.Underline);
        private Font m_OCButtonDisabledFont = new Font("Trebuchet MS", 10);
        /// <summary>
        /// Tab buttons and titles are smaller than buttons: 8.25 pt and 9.25 pt.
        /// </summary>
        private Font m_OCTabButtonFont = new Font("Trebuchet MS", 8.25F);
        private Font m_OCTitleFont = new Font("Trebuchet MS", 9.25F);

        private Color m_OCComboBoxBackColor = Color.Gray;
        /// <summary>
        /// Combo-box button colours repeat button values: normal equals OCButtonHoverBackColor2 and
        /// hover equals OCButtonSelectedBackColor1, so editing only the button fields leaves combo
        /// boxes unchanged.
        /// </summary>
        private Color m_OCComboBoxButtonBackColor = Color.FromArgb(255, 208, 145);
        private Color m_OCComboBoxButtonHoverBackColor = Color.FromArgb(254, 145, 78);
        private Color m_OCComboBoxButtonBorderColor = Color.Gray;
        private Color m_OCComboBoxBorderColor = Color.Gray;

        private Color m_OCTextBoxBorderColor = Color.Gray;
        /// <summary>
        /// Reuses the orange of OCButtonSelectedBackColor1 and the combo-box button hover colour.
        /// </summary>
        private Color m_OCTextBoxSelectedBorderColor = Color.FromArgb(254, 145, 78);

        private Color m_OCTabControlBorderColor = Color.LightGray;

        /// <summary>
        /// Built on first use of the class; instance initialisers run inside the private
        /// constructor, so every field is set before GetInstance returns the object.
        /// </summary>
        private static Default m_theme = new Default();

        public static ITheme GetInstance()
        {
            return m_theme;
        }

        /// <summary>
        /// Private, so the static field holds the only instance; another look needs a separate
        /// ITheme implementation.
        /// </summary>
        private Default() { }

        public Font OCButtonSelectedFontF
        {
            get { return m_OCButtonSelectedFontF; }
        }

        public Font OCButtonHoverFontF
        {
            get { return m_OCButtonHoverFontF; }
        }

        public Color OCButtonBorderColor
        {
            get { return m_OCButtonBorderColor; }
        }

        public Color OCButtonDisabledBorderColor
        {
            get { return m_OCButtonDisabledBorderColor; }
        }

        public Color OCButtonHoverBorderColor
        {
            get { return m_OCButtonHoverBorderColor; }
        }

        public Color OCButtonSelectedBorderColor
        {
            get { return m_OCButtonSelectedBorderColor; }
        }

        public Color OCButtonForeColor
        {
            get { return m_OCButtonForeColor; }
        }

        public Color OCButtonDisabledForeColor
        {
            get { return m_OCButtonDisabledForeColor; }
        }

        public Color OCButtonHoverForeColor
        {
            get { return m_OCButtonHoverForeColor; }
        }

        public Color OCButtonSelectedForeColor
        {
            get { return m_OCButtonSelectedForeColor; }
        }

        public Color OCButtonBackColor1
        {
            get { return m_OCButtonBackColor1; }
        }

        public Color OCButtonBackColor2
        {
            get { return m_OCButtonBackColor2; }
        }

        public Color OCButtonDisabledBackColor1
        {
            get { return m_OCButtonDisabledBackColor1; }
        }

        public Color OCButtonDisabledBackColor2
        {
            get { return m_OCButtonDisabledBackColor2; }
        }

        public Color OCButtonSelectedBackColor1
        {
            get { return m_OCButtonSelectedBackColor1; }
        }

        public Color OCButtonSelectedBackColor2
        {
            get { return m_OCButtonSelectedBackColor2; }
        }

        public Color OCButtonHoverBackColor1
        {
            get { return m_OCButtonHoverBackColor1; }
        }

        public Color OCButtonHoverBackColor2
        {
            get { return m_OCButtonHoverBackColor2; }
        }

        public Font OCButtonFont
        {
            get { return m_OCButtonFont; }
        }

        public Font OCButtonFontF
        {
            get { return m_OCButtonFontF; }
        }

        public Font OCTabButtonFont
        {
            get { return m_OCTabButtonFont; }
        }

        public Font OCTitleFont
        {
            get { return m_OCTitleFont; }
        }

        public Font OCButtonSelectedFont
        {
            get { return m_OCButtonSelectedFont; }
        }

        public Font OCButtonHoverFont
        {
            get { return m_OCButtonHoverFont; }
        }

        public Font OCButtonDisabledFont
        {
            get { return m_OCButtonDisabledFont; }
        }

        public Color OCComboBoxBackColor
        {
            get { return m_OCComboBoxBackColor; }
        }

        public Color OCComboBoxButtonBackColor
        {
            get { return m_OCComboBoxButtonBackColor; }
        }

        public Color OCComboBoxButtonHoverBackColor
        {
            get { return m_OCComboBoxButtonHoverBackColor; }
        }

        public Color OCComboBoxButtonBorderColor
        {
            get { return m_OCComboBoxButtonBorderColor; }
        }

        public Color OCComboBoxBorderColor
        {
            get { return m_OCComboBoxBorderColor; }
        }

        public Color OCTextBoxBorderColor
        {
            get { return m_OCTextBoxBorderColor; }
        }

        public Color OCTextBoxSelectedBorderColor
        {
            get { return m_OCTextBoxSelectedBorderColor; }
        }

        public Color OCTabControlBorderColor
        {
            get { return m_OCTabControlBorderColor; }
        }
    }
}
