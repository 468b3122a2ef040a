namespace MibeTo.Application.Layer {
    using System.Drawing;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// Description résumée de WineLegend.
    /// </summary>
    public class WineLegend : System.Windows.Forms.Form {

        #region Layer level variables

        IApplication application;
        LegendCollection m_legends = null;
        private System.ComponentModel.Container components = null;

        #region Constants

        const int LEGEND_HEIGHT = 30;

        #endregion

        #endregion

        internal WineLegend(IApplication app, LegendCollection legends) {

            //
            // Requis pour la prise en charge du Concepteur Windows Form
            //
            InitializeComponent();

            application = app;

            this.BackColor = Color.WhiteSmoke;

            SetLegends(legends);
        }

        public void SetLegends(LegendCollection legends) {
            m_legends = legends;

            if (m_legends != null && m_legends.Count > 0) {
                this.Height = m_legends.Count * LEGEND_HEIGHT;
            } else {
                this.Height = LEGEND_HEIGHT;
            }
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e) {

            Bitmap bmp = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(bmp);
            SolidBrush b = new SolidBrush(Color.Black);

            Rectangle rectangle = new Rectangle(0, 0, this.Width - 1, this.Height - 1);

            using (LinearGradientBrush brush = new LinearGradientBrush(rectangle, AppConstants.START_COLOR, AppConstants.END_COLOR, LinearGradientMode.Vertical)) {
                g.FillRectangle(brush, rectangle);
            }
            using (Pen p = new Pen(Color.Black)) {
                g.DrawRectangle(p, rectangle);
            }

            if (m_legends != null && m_legends.Count > 0) {
                Rectangle r1;

                for (int i = 0; i < m_legends.Count; i++) {
                    r1 = new Rectangle(0, i * LEGEND_HEIGHT, this.Width, LEGEND_HEIGHT);
                    DrawLegend(g, r1, m_legends[i]);
                }
            } else {
                g.DrawString(application.GetResourceString("LGD_NONE"), this.Font, b, 5, 5);
            }

            b.Dispose();

            e.Graphics.DrawImageUnscaled(bmp, 0, 0);
            g.Dispose();
            bmp.Dispose();
        }

        private void DrawLegend(Graphics g, Rectangle bounds, ILegend legend) {

            g.SmoothingMode = SmoothingMode.AntiAlias;
            Color backcolor = legend.GetColor();
            if (legend is MultipleLegend) {
                backcolor = ((DefaultLegend)((MultipleLegend)legend).Legends[0]).GetColor();
            }
            using (SolidBrush c = new SolidBrush(backcolor)) {
                Rectangle rectangle = new Rectangle(5, bounds.Y + 5, 20, 20);
                DrawCircleItem(g, rectangle, backcolor);
            }

            using (SolidBrush b = new SolidBrush(Color.Black)) {
                g.DrawString(legend.UserName, this.Font, b, 30, bounds.Y + 8);
            }
        }

        private void DrawCircleItem(Graphics g, Rectangle r, Color backcolor) {
            using (SolidBrush b = new SolidBrush(backcolor)) {
                g.FillEllipse(b, r);
            }
            using (Pen p = new Pen(Color.Black)) {
                g.DrawEllipse(p, r);
            }
        }

        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent) {
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Composants

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent() {
            //
            // WineLegend
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(208, LEGEND_HEIGHT);
            this.ControlBox = false;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "WineLegend";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        }

        #endregion
        #endregion
    }
}
