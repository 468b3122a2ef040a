/*
 * Loads animation GIFs from embedded resources and passes them to the main window's explorer pane,
 * either as a from/to pair that plays once or as one image that loops. Each resource name is
 * RESOURCE_PATH plus the integer value of the AnimationType. Every loaded image is kept in a
 * Hashtable keyed by that full name, so a later request reuses it. The application is cast to
 * OCApplication to reach the main window, so it must be of that type.
 */
using System;
using System.Collections;
using System.Drawing;
using Image = System.Drawing.Image;

using MibeTo.Framework;
using MibeTo.Framework.Core;

using MibeTo.Controls.Helper;

using MibeTo.Application.Layer;


namespace MibeTo.Application
{
    internal class AnimationFactory
    {
        /// <summary>
        /// Prefix of the resource names. For an AnimationType whose integer value is 3, Animate
        /// asks for the prefix plus "3.gif" and, in the finite case, also "3_.gif".
        /// </summary>
        public const string RESOURCE_PATH = "MibeTo.Application.Resources.Animation.";

        private IApplication m_application = null;

        private Hashtable m_imagesList = new Hashtable();

        public AnimationFactory(IApplication application)
        {
            m_application = application;
        }

        public IApplication Application
        {
            get
            {
                return m_application;
            }
        }


        

        public void Animate(AnimationType animation, bool infinite)
        {
            if (!infinite)
            {
                Image from = GetImage(RESOURCE_PATH + Convert.ToInt32(animation).ToString() + ".gif");
                Image To = GetImage(RESOURCE_PATH + Convert.ToInt32(animation).ToString() + "_.gif");

                // Both images must load. If either is null, nothing plays.
                if (from != null && To != null)
                {
                    MibeTo.Application.Layer.OCMainWindow mainWindow = ((OCApplication)m_application).Parent;
                    mainWindow.ExplorerPane.Animate(from, To);
                }
            }
            else
            {
                Image i = GetImage(RESOURCE_PATH + Convert.ToInt32(animation).ToString() + ".gif");
                if (i!=null)
                {
                    MibeTo.Application.Layer.OCMainWindow mainWindow = ((OCApplication)m_application).Parent;
                    mainWindow.ExplorerPane.AnimateInfinite(i);
                }
            }                     
        }
        /// <summary>
        /// A name already in the table returns the stored image. Otherwise the image is loaded once
        /// and stored, even when it is null, so ContainsKey is true on the next call and Add never
        /// meets a duplicate key.
        /// </summary>
        internal Image GetImage(string name)
        {
            if (m_imagesList.ContainsKey(name)) return (Image)m_imagesList[name];
            else
            {
                Image image = RessourceHelper.GetImage(name);
                m_imagesList.Add(name, image);                   
                return image;
            }
        }

        public void StopAnimate()
        {
            MibeTo.Application.Layer.OCMainWindow mainWindow = ((OCApplication)m_application).Parent;
            mainWindow.ExplorerPane.StopInfinite();
        }
    


    }
}
