/*
 * A Windows Forms control that holds one image, shrinks it in proportion when it is larger than
 * the control, and paints it centred. SetImage stores the image or a scaled copy in m_image and
 * asks for a repaint. OnPaint, HasImage, CopyToClipboard and SaveAsDialog all read that same
 * field. SaveAsDialog gets the JPEG codec from GetEncoderInfo and writes the picture at full
 * quality. Background painting is skipped, and OnPaint clears with BackColor instead.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace MibeTo.Controls
{
    public class OCPicture : Control
    {
        /// <summary>
        /// Holds either the caller's image, when it fits, or a scaled Bitmap made from it. Null
        /// means no image, and each member checks for null before using it.
        /// </summary>
        private Image m_image = null;

        public OCPicture()
        {
            // These styles should reduce flickering when repainting.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.Opaque, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.StandardDoubleClick, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            // UpdateStyles applies the styles set above to the control.
            this.UpdateStyles();
        }

        public void SetImage(Image image)
        {
            m_image = image;

            // Scaling happens only when a side is larger than the control. Smaller images are
            // stored as given and are never enlarged.
            if (m_image != null && ((m_image.Width > this.Width) | (m_image.Height > this.Height)))
            {
                // The longer side of the image decides which control dimension it is fitted to,
                // and the other side keeps the aspect ratio.
                if (m_image.Width > m_image.Height)
                {
                    // The result is a new Bitmap, so the caller's image is left unchanged. The
                    // (int) cast truncates; for example, control 200x100 and image 400x200 give
                    // 200 x (200*200/400) = 100.
                    Bitmap image1 = new Bitmap(m_image, this.Width, (int)((float)(this.Width) * (float)(m_image.Height) / m_image.Width));
                    m_image = image1;
                }
                else if (m_image.Width < m_image.Height)
                {
                    // When the image is taller than wide, its height becomes the control's height.
                    // For example, control 100x100 and image 150x300 give (100*150/300) = 50 x
                    // 100.
                    Bitmap image1 = new Bitmap(m_image, (int)((float)(this.Height) * (float)(m_image.Width) / m_image.Height), this.Height);
                    m_image = image1;
                }
                else
                {
                    // A square image gets a side equal to the smaller control dimension. For
                    // example, control 200x100 and image 300x300 give 100x100.
                    Bitmap image1 = new Bitmap(m_image, Math.Min(this.Width, this.Height), Math.Min(this.Width, this.Height));
                    m_image = image1;
                }
            }

            // The repaint also runs when image is null, and OnPaint then only clears the control.
            this.Invalidate();
        }

        public void CopyToClipboard()
        {
            if (m_image != null)
            {
                try
                {
                    // A clipboard failure is swallowed, so the caller gets no sign that the copy
                    // did not happen.
                    Clipboard.SetDataObject(m_image);
                }
                catch
                {
                    // Nothing
                }
            }
        }

        /// <summary>
        /// True once SetImage has received a non-null image.
        /// </summary>
        public bool HasImage { get { return (!(m_image == null)); } }

        public void SaveAsDialog()
        {
            if (m_image == null)
            {
                return;
            }
            try
            {
                using (SaveFileDialog d = new SaveFileDialog())
                {
                    d.Filter = "JPEG (*.jpg)|*.jpg";

                    if (d.ShowDialog() == DialogResult.OK)
                    {
                        string fName = d.FileName;
                        try
                        {
                            System.Drawing.Imaging.ImageCodecInfo jgpEncoder = GetEncoderInfo("image/jpeg");

                            // Create an Encoder object based on the GUID
                            // for the Quality parameter category.
                            System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;

                            // Create an EncoderParameters object.
                            // An EncoderParameters object has an array of EncoderParameter
                            // objects. In this case, there is only one
                            // EncoderParameter object in the array.
                            System.Drawing.Imaging.EncoderParameters myEncoderParameters =
                                new System.Drawing.Imaging.EncoderParameters(1);
                            System.Drawing.Imaging.EncoderParameter myEncoderParameter =
                                new System.Drawing.Imaging.EncoderParameter(myEncoder, 100L);
                            myEncoderParameters.Param[0] = myEncoderParameter;
                            
                            // The image is drawn onto a same-size bitmap cleared to white, so
                            // transparent areas come out white in the JPEG.
                            Bitmap bmp = new Bitmap(m_image.Width, m_image.Height);
                            Graphics g = Graphics.FromImage(bmp);
                            g.Clear(Color.White);
                            g.DrawImageUnscaled(m_image, 0, 0);

                            // The picture is encoded before the old file is deleted, so a failed
                            // encoding leaves the old file in place.
                            System.IO.MemoryStream jpeg = new System.IO.MemoryStream();
                            bmp.Save(jpeg, jgpEncoder, myEncoderParameters);
                            if (System.IO.File.Exists(fName))
                            {
                                System.IO.File.Delete(fName);
                            }
                            // Any exception from encoding or file access in this block is caught
                            // and ignored, and the user sees no message.
                            System.IO.File.WriteAllBytes(fName, jpeg.ToArray());
                            bmp.Dispose();
                            g.Dispose();
                        }
                        catch
                        {
                            // Nothing
                        }
                    }
                }
            }
            catch
            {
                // Nothing
            }
        }

        /// <summary>
        /// Searches the installed GDI+ encoders one by one for an exact MIME type match. Returns
        /// the first match, or null when none matches.
        /// </summary>
        private System.Drawing.Imaging.ImageCodecInfo GetEncoderInfo(String mimeType)
        {
            int j;
            System.Drawing.Imaging.ImageCodecInfo[] encoders;
            encoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
            for (j = 0; j < encoders.Length; ++j)
            {
                if (encoders[j].MimeType == mimeType)
                {
                    return encoders[j];
                }
            }
            return null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // With the Opaque style set, OnPaint must cover every pixel, so this clear stands in
            // for the skipped background paint.
            e.Graphics.Clear(this.BackColor);

            if (m_image != null)
            {
                Rectangle rec = new Rectangle(0, 0, this.Width, this.Height);
                e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                // Offsets use integer division. For example, a control 200 tall and an image 100
                // tall give y = 100 - 50 = 50.
                if (m_image.Width == this.Width && m_image.Height < this.Height)
                {
                    e.Graphics.DrawImage(m_image, rec.X, this.Height / 2 - m_image.Height / 2);
                    return;
                }
                else if (m_image.Width == this.Width && m_image.Height == this.Height)
                {
                    e.Graphics.DrawImage(m_image, rec.X, rec.Y);
                    return;
                }
                else if (m_image.Width < this.Width && m_image.Height == this.Height)
                {
                    e.Graphics.DrawImage(m_image, this.Width / 2 - m_image.Width / 2, rec.Y);
                    return;
                }
                else
                {
                    // Passing the width and height makes the image draw at its pixel size on both
                    // centred axes.
                    e.Graphics.DrawImage(m_image, rec.Width / 2 - m_image.Width / 2, rec.Height / 2 - m_image.Height / 2, m_image.Width, m_image.Height);
                }
            }
        }

        /// <summary>
        /// The empty override stops the default background paint from running before OnPaint.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            //intentionally left blank to avoid flickering, this.BackColor is used
        }
    }
}
