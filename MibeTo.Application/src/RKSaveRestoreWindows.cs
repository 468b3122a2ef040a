/*
 * Saves and restores the window layout of each cellar. When a cellar begins closing, the open
 * wine, rack and map windows are written with a type letter, object uid, position and size to an
 * XML file named after the cellar's identifier in the Options folder, and then closed. A wine list
 * window is written as a bare marker. When the end event fires, the same file is read back and
 * each entry is reopened from the active cellar and placed. Both handlers must build the file path
 * the same way, or restore will not find what save wrote.
 */
namespace MibeTo.Application {
	using System;
	using System.Windows.Forms;
	using System.IO;
	using System.ComponentModel.Design;
	using System.Drawing;
	using MibeTo;
	using MibeTo.Framework;
	using MibeTo.Framework.Core;
	using MibeTo.Controls;
	using MibeTo.Food;
	using System.Xml;

	/// <summary>
	/// Summary description for RKSaveRestoreWindows.
	/// </summary>
	public sealed class RKSaveRestoreWindows : DefaultRootKit {

		#region Constructor
		internal RKSaveRestoreWindows() : base() {
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// The handlers are attached through the Application property after the base call, and each
		/// cast to OCApplication throws InvalidCastException if the application is of another type.
		/// </summary>
		public override void OnInitialize(IApplication application) {

			base.OnInitialize (application);

			((OCApplication)Application).InternalEndMibeTo += new EventHandler(this.RKSaveRestoreWindows_InternalEndMibeTo);
			((OCApplication)Application).InternalBeginCloseCellar += new EventHandler(this.RKSaveRestoreWindows_InternalBeginCloseCellar);
		}

		/// <summary>
		/// A new delegate for the same instance method compares equal to the one added, so these
		/// removals undo the subscriptions made in OnInitialize.
		/// </summary>
		public override void OnUnInitialize() {

			base.OnUnInitialize ();

			((OCApplication)Application).InternalBeginCloseCellar -= new EventHandler(this.RKSaveRestoreWindows_InternalBeginCloseCellar);
			((OCApplication)Application).InternalEndMibeTo -= new EventHandler(this.RKSaveRestoreWindows_InternalEndMibeTo);
		}
		#endregion

		#region Event Handler
		/// <summary>
		/// Deletes the old layout file and writes the current one, then closes the saved window
		/// types; the busy cursor is shown for the whole run.
		/// </summary>
		private void RKSaveRestoreWindows_InternalBeginCloseCellar(object sender, System.EventArgs e) {

			// Cursor
			Application.SetCursor(true);

			string ident = Application.ActiveCellar.UniqueIdentifier;
			// Path is joined by plain concatenation, so Application.Path must end with a
			// separator: a path "C:\App\" and identifier "abc" give "C:\App\Options\abc.windows".
			string filename = Application.Path + @"Options\" + ident + ".windows";
			bool failed = false;

			// Delete
			if (File.Exists(filename)) {
				// If the old file cannot be deleted, failed stays true, nothing is written and no
				// window is closed.
				try {
					File.Delete (filename);
				}
				catch {
					failed = true;
				}
			}

			if (!failed) {
				XmlTextWriter xml = null;
				WindowsCollection windows = Application.Windows;

				try {
					// A null encoding makes the writer use UTF-8 and omit the encoding attribute
					// from the declaration.
					xml = new XmlTextWriter(filename, null);
					xml.Formatting = Formatting.Indented;

					xml.WriteStartDocument();
					xml.WriteStartElement("Windows");

					// With no windows, the file still gets an empty Windows root element, so a
					// later restore opens nothing.
					if ((windows != null) && (windows.Count > 0)) {
						int index;

						for (index = 0; index < windows.Count; index++) {
							if (windows[index].Type == WindowType.Wine) {
								// Wines whose state is New are left out of the file.
								if (((IWineWindow)windows[index]).Wine.State != ObjectState.New) {
									xml.WriteStartElement("Window");
										xml.WriteAttributeString("T", "W");
										xml.WriteAttributeString("Uid", (((IWineWindow)windows[index]).Wine).SystemUID);
										xml.WriteAttributeString("X", windows[index].Location.X.ToString());
										xml.WriteAttributeString("Y", windows[index].Location.Y.ToString());
										xml.WriteAttributeString("W", windows[index].Size.Width.ToString());
										xml.WriteAttributeString("H", windows[index].Size.Height.ToString());
									xml.WriteEndElement();
								}
							}
							else if (windows[index].Type == WindowType.Rack) {
								if (((IRackWindow)windows[index]).Rack != null) {
									xml.WriteStartElement("Window");
										xml.WriteAttributeString("T", "R");
										xml.WriteAttributeString("Uid", ((IRackWindow)windows[index]).Rack.SystemUID);
										xml.WriteAttributeString("X", windows[index].Location.X.ToString());
										xml.WriteAttributeString("Y", windows[index].Location.Y.ToString());
										xml.WriteAttributeString("W", windows[index].Size.Width.ToString());
										xml.WriteAttributeString("H", windows[index].Size.Height.ToString());
									xml.WriteEndElement();
								}
							}
							else if (windows[index].Type == WindowType.Map) {
								if (((IMapWindow)windows[index]).Map != null) {
									xml.WriteStartElement("Window");
										xml.WriteAttributeString("T", "M");
										xml.WriteAttributeString("Uid", ((IMapWindow)windows[index]).Map.SystemUID);
										xml.WriteAttributeString("X", windows[index].Location.X.ToString());
										xml.WriteAttributeString("Y", windows[index].Location.Y.ToString());
										xml.WriteAttributeString("W", windows[index].Size.Width.ToString());
										xml.WriteAttributeString("H", windows[index].Size.Height.ToString());
									xml.WriteEndElement();
								}
							}
							else if (windows[index].Type == WindowType.WineList) {
								// The wine list entry carries only its type, so restore shows it
								// without moving or resizing it.
								xml.WriteStartElement("Window");
									xml.WriteAttributeString("T", "L");
								xml.WriteEndElement();
							}
						}

						// Windows are closed only after every entry has been written, and only
						// when the collection was non-empty; wine list windows are not closed
						// here.
						WindowsCollection cechs = windows.GetWindows(WindowType.Wine);

						for (index = 0; index < cechs.Count; index++) {
							cechs[index].Close ();
						}

						WindowsCollection racks = windows.GetWindows(WindowType.Rack);

						for (index = 0; index < racks.Count; index++) {
							racks[index].Close ();
						}

						racks = windows.GetWindows(WindowType.Map);

						for (index = 0; index < racks.Count; index++) {
							racks[index].Close ();
						}
					}

					// Any exception while writing is swallowed, which can leave a partial file,
					// and the finally block still closes the writer.
					xml.WriteEndElement();
					xml.WriteEndDocument();
				}
				catch {}
				finally {
					if (xml != null) {
						xml.Close ();
					}
				}
			}

			// Cursor
			Application.SetCursor(false);
		}

		/// <summary>
		/// Reopens the windows listed in the active cellar's layout file, in file order, showing
		/// each one before the next is read.
		/// </summary>
		private void RKSaveRestoreWindows_InternalEndMibeTo(object sender, System.EventArgs e) {

			// Do not display
			if (Application.ActiveCellar == null) {
				// This returns before the cursor is changed, so no cursor reset is needed.
				return;
			}

			// Cursor
			Application.SetCursor(true);

			string ident = Application.ActiveCellar.UniqueIdentifier;
			string filename = Application.Path + @"Options\" + ident + ".windows";

			// With no layout file, no window is reopened.
			if (File.Exists(filename)) {
				XmlTextReader xml = null;
				
				try {
					xml = new XmlTextReader(filename);
					xml.WhitespaceHandling = WhitespaceHandling.None;

					while (xml.Read()) {
						if (xml.NodeType == XmlNodeType.Element) {
							// Only Window elements act; the Windows root element is read past.
							if (xml.Name == "Window") {
								// Window Wine List ?
								if (xml.GetAttribute("T") == "L") {
									IWindow window = Application.GetWindow (WindowType.WineList);

									if (window != null) {
										window.Show ();

										// DoEvents lets the shown window be processed before the
										// next entry is read.
										System.Windows.Forms.Application.DoEvents();
									}
								}

								// Window of type Wine, Rack or Map
								else {
									Size size = Size.Empty;
									Point location = Point.Empty;
									BaseObject o = null;

									try {
										// Convert.ToInt32 of a missing attribute gives 0, so the
										// size stays empty and is not applied; a non-numeric value
										// throws FormatException and leaves Size.Empty. The
										// position is handled the same way, so a window saved at
										// (0, 0) is not moved.
										size = new Size(Convert.ToInt32(xml.GetAttribute("W")), Convert.ToInt32(xml.GetAttribute("H")));
									}
									catch {}

									try {
										location = new Point(Convert.ToInt32(xml.GetAttribute("X")), Convert.ToInt32(xml.GetAttribute("Y")));
									}
									catch {}

									// An unknown type letter leaves o null, and the entry is
									// skipped.
									if (xml.GetAttribute("T") == "W") {
										o = Application.ActiveCellar.Get (ObjectType.Wine, xml.GetAttribute("Uid"));
									}
									else if (xml.GetAttribute("T") == "R") {
										o = Application.ActiveCellar.Get (ObjectType.Rack, xml.GetAttribute("Uid"));
									}
									else if (xml.GetAttribute("T") == "M") {
										o = Application.ActiveCellar.Get (ObjectType.Map, xml.GetAttribute("Uid"));
									}

									if (o != null) {
										IWindow window = null;

										// Racks and maps get a window of their type and then
										// receive their object; every other object type is opened
										// as a Cechs window with the object passed in.
										if (o.ObjectType == ObjectType.Rack) {
											window = Application.GetWindow (WindowType.Rack);

											((IRackWindow)window).Rack = (MibeTo.Framework.Core.Rack)o;
										}
										else if (o.ObjectType == ObjectType.Map) {
											window = Application.GetWindow (WindowType.Map);

											((IMapWindow)window).Map = (MibeTo.Framework.Core.Map)o;
										}
										else {
											window = Application.GetWindow (WindowType.Cechs, o);
										}

										if (window != null) {
											window.Show ();

											// Placed and sized once shown: the form's auto-scaling
											// on loading would otherwise scale the saved place and
											// size again.
											if (!location.IsEmpty) {
												window.Location = location;
											}
											if (!size.IsEmpty) {
												window.Size = size;
											}

											System.Windows.Forms.Application.DoEvents();
										}
									}
								}
							}
						}
					}
				}
				catch {}
				finally {
					if(xml != null) {
						xml.Close ();
					}
				}
			}

			if (Application.AppSettings["global"]["disable_rack_window"] == "1") {
				Application.SetCursor(false);
				return;
			}

			// Cursor
			Application.SetCursor(false);
		}
		#endregion

	}
}
