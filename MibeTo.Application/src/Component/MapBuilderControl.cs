/*
 * Lays out a Map as scrollable child viewers, one SimpleRackViewer per rack entry, each positioned
 * and sized from the entry's coordinates. Assigning Map, or calling Refresh, discards every child
 * and rebuilds from map.GetMaps(). App has to be set, and castable to IApplication2, before Map is
 * assigned, otherwise no children are built. Likewise, the context menu only reaches viewers built
 * after SetContextMenu.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using MibeTo.Framework.Core;


namespace MibeTo.Application.Component
{
    public class MapBuilderControl : Panel
    {
        #region Private Members
        private ContextMenu menu;
        private IApplication app = null;
        private Map map = null;
        #endregion
        #region Default Constructor
        public MapBuilderControl()
        {
            this.AutoScroll = true;
        }
        #endregion
        #region Public Methods
        public void Clear()
        {
            // Casts every child, so the panel is assumed to hold only SimpleRackViewer controls.
            for (int i = 0; i < base.Controls.Count; i++)
            {
                ((SimpleRackViewer)base.Controls[i]).ClearBitmap(true);
            }
            // Copies the children before clearing, so they can be disposed after the collection is
            // emptied rather than while it is being changed.
            Control[] old = new Control[base.Controls.Count];
            base.Controls.CopyTo(old, 0);
            base.Controls.Clear();
            foreach (Control c in old)
            {
                c.Dispose();
            }
        }

        public void SetContextMenu(ContextMenu menu)
        {
            this.menu = menu;
        }
        #endregion
        #region Public Properties
        public IApplication App
        {
            get { return app; }
            set { app = value; }
        }

        public Map Map
        {
            get { return map; }
            set
            {
                map = value;
                // Rebuilds immediately, so a null map leaves the panel empty.
                CreateChildsControls();
            }
        }
        #endregion
        #region Public Methods
        public override void Refresh()
        {
            base.Refresh();
            // AutoScrollPosition reads as negative offsets but must be set with positive ones. A
            // scroll of 120 pixels down reads as -120 and is restored as 120 after the rebuild.
            Point p = new Point(Math.Abs(base.AutoScrollPosition.X), Math.Abs(base.AutoScrollPosition.Y));
            CreateChildsControls();
            base.AutoScrollPosition = p;
        }
        public void Remove(MapRackInfo mpi)
        {
            for (int i = 0; i < base.Controls.Count; i++)
            {
                SimpleRackViewer srv = (SimpleRackViewer)base.Controls[i];
                // Compares with == and removes only the first matching viewer. The removed control
                // is not disposed here.
                if (srv.MapRackInfo == mpi)
                {
                    base.Controls.RemoveAt(i);
                    return;
                }
            }
        }

        #endregion
        #region Private Methods
        private void CreateChildsControls()
        {
            Clear();
            if (app == null)
                return;
            if (map == null)
                return;
            ArrayList childs = map.GetMaps();
            for (int i = 0; i < childs.Count; i++)
            {
                MapRackInfo mi = (MapRackInfo)childs[i];
                // The cast assumes App also implements IApplication2. Each viewer gets a renderer
                // created for it alone.
                SimpleRackViewer srv = new SimpleRackViewer(((IApplication2)app).CreateCellarRenderer());
                srv.SetLegends(app.Legends.Legends);
                srv.SetDataSource(mi);
                srv.Location = new Point((int)mi.X, (int)mi.Y);
                srv.Size = new Size((int)mi.Width, (int)mi.Height);
                srv.TabStop = false;
                

                base.Controls.Add(srv);

                if (menu != null)
                {
                    srv.ContextMenu = menu;
                }
                // Constructed once per viewer without keeping a reference.
                new RuntimeControlEditor(srv);
            }
        }
        #endregion


        public void ActivateLast()
        {
            // Brings the last child in the collection to the front of the z-order. With no
            // children, nothing happens.
            if (base.Controls.Count > 0)
                base.Controls[base.Controls.Count - 1].BringToFront();
        }
    }
}
