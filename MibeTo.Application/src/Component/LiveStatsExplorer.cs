/*
 * Shows a scrollable column of chart components, one per entry of a ChartList, inside a user
 * control painted with a horizontal gradient. The constructor builds the designer controls, sizes
 * the chart slots from the content panel, adds a component for each chart already in the list, and
 * then subscribes to the list's Changed event. From then on, add, remove and reset notifications
 * are mirrored in the panel, with each component stacked 10 pixels below the previous one.
 * Clicking a chart asks the application for a detail window, and clicking the personalize label
 * opens a modal settings dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MibeTo.Application.Charting;
using MibeTo.Application.Layer;
using MibeTo.Controls.Helper;

namespace MibeTo.Application.Component
{
    public partial class LiveStatsExplorer : UserControl
    {
        /// <summary>
        /// Underlined title label, shown with an image at its left.
        /// </summary>
        private Label lblTitle;
        private IApplication m_application = null;
        private Label shortDescriptionLabel;
        private Panel liveStatsContent;
        private Label lblPersonalize;
        /// <summary>
        /// Size given to every chart component, set in CreateControls from the content panel's
        /// width. The field is static, so all instances share it and each new instance overwrites
        /// it.
        /// </summary>
        private static Size DefaultComponentSize = Size.Empty;
        private Container components = null;
        private ChartList m_charts = null;
        /// <summary>
        /// Single renderer shared by every component that AddChartComponent creates.
        /// </summary>
        private ChartRenderer m_renderer = new ChartRenderer();

        internal LiveStatsExplorer(IApplication application, ChartList charts)
        {
            // Must run first, because CreateControls reads liveStatsContent.Width, which only
            // exists after the designer code has built the panel.
            InitializeComponent();
            m_application = application;
            m_charts = charts;

            lblTitle.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.livestats.gif");

            CreateControls();

            // UserPaint lets OnPaint draw the gradient itself, and ResizeRedraw repaints the whole
            // control on resize so the gradient stretches to the new width instead of only the
            // exposed strip being painted.
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            UpdateStyles();

            SetStringResources();

            // Subscribes only after the existing charts have been added, so they are not added a
            // second time by notifications.
            m_charts.Changed += new ChartListEventHandler(OnChartsChanged);
        }

        internal ChartList Charts
        {
            get { return m_charts; }
        }

        /// <summary>
        /// Sizes the chart slots to the panel and shows the charts the list already holds.
        /// </summary>
        private void CreateControls()
        {
            // Fixed at construction time. With the designer width of 248 this gives 223 by 220
            // pixels, and later resizes of the anchored panel do not change it.
            DefaultComponentSize = new Size(liveStatsContent.Width - 25, 220);
            for (int i = 0; i < m_charts.Count; i++)
            {
                AddChartComponent(m_charts[i]);
            }
        }

        private void SetStringResources()
        {
            // The leading spaces push the text to the right of the image, which is aligned
            // MiddleLeft.
            lblTitle.Text = "         " + this.m_application.GetResourceString("EXP_LIVESTATS");
            shortDescriptionLabel.Text = this.m_application.GetResourceString("EXP_LIVESTATS_DESC");
            lblPersonalize.Text = "      " + this.m_application.GetResourceString("CONF_LIVESTATS");
            lblPersonalize.ImageAlign = ContentAlignment.MiddleLeft;
            lblPersonalize.Image = RessourceHelper.GetImage("MibeTo.Application.Resources.close.gif");
        }

        private void TestChart()
        {
            // Each loop below runs exactly once, with i from 0 to 4. i fixes the chart's slot, at
            // y = i * (220 + 10), so the third chart sits at y = 460.
            for (int i = 0; i < 1; i++)
            {
                // Builds a pie chart from five hard-coded series of one value each, while only
                // four headers are added.
                Chart chart = new Chart("Répartition par couleur", ChartType.Pie);
                chart.Headers.Add("Rouge");
                chart.Headers.Add("Rosé");
                chart.Headers.Add("Blanc");
                chart.Headers.Add("Champagne");

                ChartItemCollection chartItemCollection = new ChartItemCollection("Rouge", Color.Red);
                chartItemCollection.Add(100);
                chart.Data.Add(chartItemCollection);

                chartItemCollection = new ChartItemCollection("Rosé", Color.RosyBrown);
                chartItemCollection.Add(70);
                chart.Data.Add(chartItemCollection);

                chartItemCollection = new ChartItemCollection("Blanc", Color.WhiteSmoke);
                chartItemCollection.Add(50);
                chart.Data.Add(chartItemCollection);

                chartItemCollection = new ChartItemCollection("Champagne", Color.Orange);
                chartItemCollection.Add(20);
                chart.Data.Add(chartItemCollection);

                chartItemCollection = new ChartItemCollection("Liquoreux", Color.Green);
                chartItemCollection.Add(15);
                chart.Data.Add(chartItemCollection);

                // Each component here gets its own renderer and is sized from this control's width
                // rather than the panel's. Unlike AddChartComponent, it gets no click handler.
                ChartComponent component = new ChartComponent(new ChartRenderer(), chart);
                component.Size = new Size(this.Width - 25, 220);
                component.Location = new Point(5, i * (component.Height + 10));
                component.BackColor = Color.Transparent;


                this.liveStatsContent.Controls.Add(component);
            }

            for (int i = 1; i < 2; i++)
            {
                // A single-series bar chart with four monthly values.
                Chart chart = new Chart("Totaux achats 2006", ChartType.Bar);
                chart.Headers.Add("Janv");
                chart.Headers.Add("Fevr");
                chart.Headers.Add("Mars");
                chart.Headers.Add("Juil");

                ChartItemCollection chartItemCollection = new ChartItemCollection("Achats", Color.Khaki);
                chartItemCollection.Add(100);
                chartItemCollection.Add(50);
                chartItemCollection.Add(350);
                chartItemCollection.Add(71);
                chart.Data.Add(chartItemCollection);

                ChartComponent component = new ChartComponent(new ChartRenderer(), chart);
                component.Size = new Size(this.Width - 25, 220);
                component.Location = new Point(5, i * (component.Height + 10));
                component.BackColor = Color.Transparent;


                this.liveStatsContent.Controls.Add(component);
            }

            for (int i = 2; i < 3; i++)
            {
                // A two-series bar chart with twelve monthly values per series.
                Chart chart = new Chart("Evolution achats consos 2006", ChartType.Bar);
                chart.Headers.Add("Jan");
                chart.Headers.Add("Fev");
                chart.Headers.Add("Mar");
                chart.Headers.Add("Avr");
                chart.Headers.Add("Mai");
                chart.Headers.Add("Juin");
                chart.Headers.Add("Juil");
                chart.Headers.Add("Aout");
                chart.Headers.Add("Sept");
                chart.Headers.Add("Oct");
                chart.Headers.Add("Nov");
                chart.Headers.Add("Dec");

                ChartItemCollection chartItemCollection = new ChartItemCollection("Achats", Color.DarkGray);
                chartItemCollection.Add(100);
                chartItemCollection.Add(50);
                chartItemCollection.Add(150);
                chartItemCollection.Add(31);
                chartItemCollection.Add(171);
                chartItemCollection.Add(46);
                chartItemCollection.Add(78);
                chartItemCollection.Add(71);
                chartItemCollection.Add(31);
                chartItemCollection.Add(171);
                chartItemCollection.Add(46);
                chartItemCollection.Add(78);
                chart.Data.Add(chartItemCollection);

                chartItemCollection = new ChartItemCollection("Consos", Color.BlueViolet);
                chartItemCollection.Add(30);
                chartItemCollection.Add(150);
                chartItemCollection.Add(50);
                chartItemCollection.Add(187);
                chartItemCollection.Add(71);
                chartItemCollection.Add(11);
                chartItemCollection.Add(71);
                chartItemCollection.Add(11);
                chartItemCollection.Add(31);
                chartItemCollection.Add(171);
                chartItemCollection.Add(46);
                chartItemCollection.Add(78);
                chart.Data.Add(chartItemCollection);

                ChartComponent component = new ChartComponent(new ChartRenderer(), chart);
                component.Size = new Size(this.Width - 25, 220);
                component.Location = new Point(5, i * (component.Height + 10));
                component.BackColor = Color.Transparent;


                this.liveStatsContent.Controls.Add(component);
            }

            for (int i = 3; i < 4; i++)
            {
                // The same data as the bar chart in slot 1, drawn as a line.
                Chart chart = new Chart("Totaux achats 2006", ChartType.Line);
                chart.Headers.Add("Janv");
                chart.Headers.Add("Fevr");
                chart.Headers.Add("Mars");
                chart.Headers.Add("Juil");

                ChartItemCollection chartItemCollection = new ChartItemCollection("Achats", Color.Orange);
                chartItemCollection.Add(100);
                chartItemCollection.Add(50);
                chartItemCollection.Add(350);
                chartItemCollection.Add(71);
                chart.Data.Add(chartItemCollection);

                ChartComponent component = new ChartComponent(new ChartRenderer(), chart);
                component.Size = new Size(this.Width - 25, 220);
                component.Location = new Point(5, i * (component.Height + 10));
                component.BackColor = Color.Transparent;



                this.liveStatsContent.Controls.Add(component);
            }

            for (int i = 4; i < 5; i++)
            {
                // Three series of twelve values each, drawn as a curve.
                Chart chart = new Chart("Evolution achats consos 2006", ChartType.Curve);
                chart.Headers.Add("Jan");
                chart.Headers.Add("Fev");
                chart.Headers.Add("Mar");
                chart.Headers.Add("Avr");
                chart.Headers.Add("Mai");
                chart.Headers.Add("Juin");
                chart.Headers.Add("Juil");
                chart.Headers.Add("Aout");
                chart.Headers.Add("Sept");
                chart.Headers.Add("Oct");
                chart.Headers.Add("Nov");
                chart.Headers.Add("Dec");

                ChartItemCollection chartItemCollection = new ChartItemCollection("Achats", Color.Green);
                chartItemCollection.Add(100);
                chartItemCollection.Add(50);
                chartItemCollection.Add(150);
                chartItemCollection.Add(31);
                chartItemCollection.Add(171);
                chartItemCollection.Add(46);
                chartItemCollection.Add(78);
                chartItemCollection.Add(71);
                chartItemCollection.Add(31);
                chartItemCollection.Add(171);
                chartItemCollection.Add(46);
                chartItemCollection.Add(78);
                chart.Data.Add(chartItemCollection);

                chartItemCollection = new ChartItemCollection("Consos", Color.BlueViolet);
                chartItemCollection.Add(30);
                chartItemCollection.Add(150);
                chartItemCollection.Add(50);
                chartItemCollection.Add(187);
                chartItemCollection.Add(71);
                chartItemCollection.Add(11);
                chartItemCollection.Add(71);
                chartItemCollection.Add(11);
                chartItemCollection.Add(31);
                chartItemCollection.Add(171);
                chartItemCollection.Add(46);
                chartItemCollection.Add(78);
                chart.Data.Add(chartItemCollection);

                chartItemCollection = new ChartItemCollection("Bouteilles", Color.Orange);
                chartItemCollection.Add(50);
                chartItemCollection.Add(85);
                chartItemCollection.Add(110);
                chartItemCollection.Add(131);
                chartItemCollection.Add(71);
                chartItemCollection.Add(76);
                chartItemCollection.Add(48);
                chartItemCollection.Add(51);
                chartItemCollection.Add(61);
                chartItemCollection.Add(134);
                chartItemCollection.Add(57);
                chartItemCollection.Add(90);
                chart.Data.Add(chartItemCollection);

                ChartComponent component = new ChartComponent(new ChartRenderer(), chart);
                component.Size = new Size(this.Width - 25, 220);
                component.Location = new Point(5, i * (component.Height + 10));
                component.BackColor = Color.Transparent;


                this.liveStatsContent.Controls.Add(component);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The rectangle is one pixel narrower and shorter than the client area.
            Rectangle rect = new Rectangle(base.ClientRectangle.X, base.ClientRectangle.Y, base.ClientRectangle.Width - 1, base.ClientRectangle.Height - 1);
            using (LinearGradientBrush brush = new LinearGradientBrush(rect, AppConstants.START_COLOR, AppConstants.END_COLOR, LinearGradientMode.Horizontal))
            {
                e.Graphics.FillRectangle(brush, rect);
            }
        }

        /// <summary>
        /// Left empty because OnPaint fills the whole client area itself, so erasing the background
        /// first would only cause flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the managed designer container is released here; when disposing is false,
            // nothing of this class is touched.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated cod
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.shortDescriptionLabel = new System.Windows.Forms.Label();
            this.liveStatsContent = new System.Windows.Forms.Panel();
            this.lblPersonalize = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTitle.Location = new System.Drawing.Point(8, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(240, 32);
            this.lblTitle.TabIndex = 2;
            this.lblTitle.Text = "         Page de démarrage";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // shortDescriptionLabel
            // 
            this.shortDescriptionLabel.BackColor = System.Drawing.Color.Transparent;
            this.shortDescriptionLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.shortDescriptionLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.shortDescriptionLabel.Location = new System.Drawing.Point(8, 32);
            this.shortDescriptionLabel.Name = "shortDescriptionLabel";
            this.shortDescriptionLabel.Size = new System.Drawing.Size(240, 32);
            this.shortDescriptionLabel.TabIndex = 3;
            this.shortDescriptionLabel.Text = "Ouvrir";
            // 
            // liveStatsContent
            // 
            this.liveStatsContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.liveStatsContent.AutoScroll = true;
            this.liveStatsContent.BackColor = System.Drawing.Color.Transparent;
            this.liveStatsContent.Location = new System.Drawing.Point(0, 88);
            this.liveStatsContent.Name = "liveStatsContent";
            this.liveStatsContent.Size = new System.Drawing.Size(248, 264);
            this.liveStatsContent.TabIndex = 4;
            // 
            // lblPersonalize
            // 
            this.lblPersonalize.BackColor = System.Drawing.Color.Transparent;
            this.lblPersonalize.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblPersonalize.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblPersonalize.ForeColor = System.Drawing.Color.Gray;
            this.lblPersonalize.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPersonalize.Location = new System.Drawing.Point(8, 64);
            this.lblPersonalize.Name = "lblPersonalize";
            this.lblPersonalize.Size = new System.Drawing.Size(240, 16);
            this.lblPersonalize.TabIndex = 5;
            this.lblPersonalize.Text = "Personnaliser le comportement";
            this.lblPersonalize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPersonalize.Click += new System.EventHandler(this.lblPersonalize_Click);
            // 
            // LiveStatsExplorer
            // 
            this.Controls.Add(this.lblPersonalize);
            this.Controls.Add(this.liveStatsContent);
            this.Controls.Add(this.shortDescriptionLabel);
            this.Controls.Add(this.lblTitle);
            this.Name = "LiveStatsExplorer";
            this.Size = new System.Drawing.Size(256, 360);
            this.ResumeLayout(false);

        }
        #endregion

        private void OnChartsChanged(object sender, ChartListEventArgs args)
        {
            // Dispatches on the notification kind. Any other action value is ignored.
            if (args.Action == ChartListActionType.Reset)
            {
                ClearChartConponents();
                return;
            }

            if (args.Action == ChartListActionType.Add)
            {
                // NewIndex is read from the chart list, not the panel, and the new component
                // always goes to the end of the panel.
                AddChartComponent(m_charts[args.NewIndex]);
                return;
            }

            if (args.Action == ChartListActionType.Remove)
            {
                // Treats the chart's list index as the panel's control index, which holds only
                // while components were added in list order.
                RemoveChartComponent(args.NewIndex);
                return;
            }
        }

        private void RemoveChartComponent(int position)
        {

            liveStatsContent.SuspendLayout();

            // Out-of-range positions, including -1, leave the panel unchanged.
            if (position > -1 && liveStatsContent.Controls.Count > position)
            {
                // Disposing a WinForms control removes it from its parent's collection, so the
                // later controls shift down by one index.
                liveStatsContent.Controls[position].Dispose();

                // Re-stacks every remaining component at index * 230 pixels, so the gap left by
                // the removed one closes. For example, the former index 3 moves from y = 690 to y
                // = 460.
                for (int i = 0; i < liveStatsContent.Controls.Count; i++)
                {

                    liveStatsContent.Controls[i].Location = new Point(5, i * (DefaultComponentSize.Height + 10));
                }
            }
            liveStatsContent.ResumeLayout();
        }

        private void AddChartComponent(Chart chart)
        {
            ChartComponent component = new ChartComponent(this.m_renderer, chart);
            component.Size = DefaultComponentSize;
            // Uses the count before the add as the slot index, so with two components present the
            // new one goes to y = 2 * 230 = 460.
            component.Location = new Point(5, liveStatsContent.Controls.Count * (component.Height + 10));
            component.BackColor = Color.Transparent;

            liveStatsContent.Controls.Add(component);

            // Hand cursor and click handler mark the chart as openable.
            component.Cursor = System.Windows.Forms.Cursors.Hand;
            component.Click += new EventHandler(OnChartComponentClick);
        }

        private void ClearChartConponents()
        {

            liveStatsContent.SuspendLayout();

            // Always disposes the first control, since each Dispose removes it from the
            // collection. Without that removal the loop would never end.
            while (liveStatsContent.Controls.Count > 0)
            {
                liveStatsContent.Controls[0].Dispose();
            }
            liveStatsContent.ResumeLayout();
        }

        private void lblPersonalize_Click(object sender, EventArgs e)
        {
            // Modal dialog, disposed as soon as it closes.
            using (PersonalizeLiveStat d = new PersonalizeLiveStat(this.m_application))
            {
                d.ShowDialog();
            }
        }

        private void OnChartComponentClick(object sender, EventArgs e)
        {
            // The sender is always a ChartComponent, because this handler is only attached in
            // AddChartComponent.
            ChartComponent comp = (ChartComponent)sender;
            // Passes the chart and its name as window arguments. A null result means no window is
            // shown.
            IWindow window = m_application.GetWindow(WindowType.ChartDetail, new object[] { comp.Chart, comp.Chart.Name });
            if (window != null)
            {
                window.Show();
            }
        }
    }
}
