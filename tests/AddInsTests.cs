/*
 * Loads the add-ins, renderers and previews that the solution builds into the program's output
 * folders into the shared started program, then checks what they add: menu captions, renderer
 * names, how rack slots are drawn, a note made through the rack's context menu, and reopening a
 * cellar at the next start. Drawing checks render a rack onto a bitmap and count the pixels of the
 * wine's colour that the renderer maps back to a given slot, so slot sizes are compared without
 * fixed coordinates. Each test closes any cellar it opens, and the constructor closes whatever an
 * earlier test left open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MibeTo.Application;
using MibeTo.Application.Component;
using MibeTo.Application.Layer;
using MibeTo.Framework.Core;
using Xunit;

namespace MibeTo.Tests
{
	/// <summary>
	/// The add-ins as the solution builds them into the program's folders (AddIns, Renderers),
	/// loaded by the program's own managers into the started program.
	/// </summary>
	[Collection("app")]
	public class AddInsTests
	{
		/// <summary>
		/// The nine names the add-in renderers must report; they are checked without regard to
		/// order.
		/// </summary>
		private static readonly string[] RendererNames = {
			"Rendu Raldenor", "Rendu Raldenor par rangé", "Rendu Raldenor (OoOoOo)", "Rendu Raldenor (oOoOoO)",
			"Rendu Raldenor alternance (oOoOoO)", "Rendu Raldenor alternance (OoOoOo)",
			"Rendu Raldenor, magnums et caisses", "Rendu Raldenor, magnums, caisses, alerte et suivi", "Rendu Magnum" };

		private readonly OCApplication m_app;

		public AddInsTests(AppFixture fixture)
		{
			m_app = fixture.App;
			// The fixture's program is shared by the whole collection, so each test starts here
			// with no cellar open.
			m_app.Close();
		}

		/// <summary>
		/// A folder of the program's output (MibeTo.Application/bin/Debug/) for the tests' own
		/// configuration (tests/bin/Debug/).
		/// </summary>
		internal static string Built(string folder)
		{
			// Trimming the trailing separator makes the configuration folder the last segment, so
			// Name is, for example, "Debug" rather than empty. Three Parent steps then climb from
			// tests/bin/Debug to the folder above tests, where MibeTo.Application sits.
			DirectoryInfo output = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
			return Path.Combine(output.Parent.Parent.Parent.FullName, "MibeTo.Application", "bin", output.Name, folder);
		}

		private CellarRendererManager LoadRenderers()
		{
			// A new manager on each call, loaded only from the built Renderers folder and separate
			// from the program's own CellarRendererManager.
			CellarRendererManager renderers = new CellarRendererManager(m_app);
			renderers.Load(Built("Renderers"));
			return renderers;
		}

		[Fact]
		public void TheAddInManagerLoadsTheBuiltAddInsAndRegistersEachOnesMenu()
		{
			AddInManager addIns = new AddInManager(m_app);
			MenuItem menu = new MenuItem("Compléments");
			addIns.Load(Built("AddIns"), menu);
			try
			{
				// One menu item is expected for each loaded add-in.
				Assert.Equal(addIns.Count, menu.MenuItems.Count);
				List<string> captions = new List<string>();
				foreach (MenuItem item in menu.MenuItems)
				{
					captions.Add(item.Text);
					// A caption without commands is shown disabled.
					if (item.Text == "Ouverture automatique chargée" || item.Text == "Complément Petitcaviste chargé.")
					{
						Assert.False(item.Enabled);
					}
				}
				Assert.Contains("Ouverture automatique chargée", captions);
				Assert.Contains("Complément Petitcaviste chargé.", captions);
			}
			finally
			{
				// In finally, so the add-ins get their close message even when an assertion fails.
				addIns.SendCloseMessage();
			}
		}

		[Fact]
		public void TheRendererManagerListsTheAddInRenderersAfterTheBuiltInOnes()
		{
			CellarRendererManager renderers = LoadRenderers();
			List<string> names = new List<string>();
			// Entries before index 3 are skipped as the built-in renderers. With the count equal
			// to nine and each of the nine distinct names found, the list holds exactly those
			// names.
			for (int i = 3; i < renderers.Count; i++)
			{
				names.Add(renderers[i].GetName());
			}
			Assert.Equal(RendererNames.Length, names.Count);
			foreach (string name in RendererNames)
			{
				Assert.Contains(name, names);
			}
		}

		/// <summary>
		/// A rack of one row of two slots, made as the rack editor makes it.
		/// </summary>
		private static Rack TwoSlots(Cellar cellar, string name)
		{
			RackBuilder builder = new RackBuilder(cellar);
			builder.SetRackName(name);
			builder.SetRowsSize(1);
			builder.SetColumnsSize(2);
			// Both cells of the single row get a slot; a cell left without CreateRackItem has no
			// slot to hold a bottle.
			builder.CreateRackItem(0, 0);
			builder.CreateRackItem(0, 1);
			builder.Save();
			builder.Close();
			return builder.Rack;
		}

		private static void Bottle(Cellar cellar, RackItem slot, BottleType type)
		{
			// A red wine with a fixed name, so every bottle from this helper is drawn in the same
			// colour and captioned "Margaux".
			Wine wine = (Wine)cellar.CreateItem(ObjectType.Wine);
			wine.Name = "Margaux";
			wine.WineColor = ColorType.Red;
			wine.BottleType = type;
			wine.Save();
			// Set puts an Add of the slot in the wine's workqueue, and Apply carries it out.
			wine.RackItemWorkqueue.Set(WorkqueueItemType.Add, slot);
			wine.RackItemWorkqueue.Apply();
		}

		/// <summary>
		/// The pixels of the colour drawn inside the slot, as the renderer finds the slot.
		/// </summary>
		private static int Pixels(ICellarRenderer renderer, Bitmap bitmap, RackItem slot, Color colour)
		{
			// A pixel counts only if its colour matches and GetItemAt maps it back to this slot.
			// Matching pixels of a neighbouring slot or of the frame are therefore left out.
			int count = 0;
			for (int x = 0; x < bitmap.Width; x++)
			{
				for (int y = 0; y < bitmap.Height; y++)
				{
					// Compared through ToArgb because Color equality also compares whether a
					// colour is named, and GetPixel never returns a named colour.
					if (bitmap.GetPixel(x, y).ToArgb() == colour.ToArgb() && renderer.GetItemAt(new Point(x, y)) == slot)
					{
						count++;
					}
				}
			}
			return count;
		}

		[Fact]
		public void TheMagnumRendererDrawsAMagnumSlotLargerThanAStandardOne()
		{
			CellarRendererManager renderers = LoadRenderers();
			ICellarRenderer renderer = null;
			for (int i = 0; i < renderers.Count; i++)
			{
				// If several renderers share the name, the last one wins.
				if (renderers[i].GetName() == "Rendu Magnum") renderer = renderers[i];
			}
			Assert.NotNull(renderer);

			m_app.Open(AppFixture.NewCellar("magnum"));
			Cellar cellar = m_app.ActiveCellar;
			BottleType magnum = (BottleType)cellar.CreateItem(ObjectType.BottleType);
			magnum.Name = "Magnum";
			magnum.Save();
			Rack rack = TwoSlots(cellar, "A");
			Bottle(cellar, rack.Get(0, 0), magnum);
			// The second slot's bottle has no bottle type, which makes it the standard slot to
			// compare against.
			Bottle(cellar, rack.Get(1, 0), null);

			using (Bitmap bitmap = new Bitmap(160, 100))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.Clear(Color.White);
					renderer.Draw(g, new Rectangle(0, 0, 160, 100), rack, null, null, RendererMode.Window);
				}
				// Both wines are red Margaux, so this one colour applies to both slots.
				Color red = Utility.GetWineColor(rack.Get(0, 0).Wine);
				int standard = Pixels(renderer, bitmap, rack.Get(1, 0), red);
				Assert.True(standard > 0);
				// Only relative sizes are asserted: the magnum slot must show more red pixels than
				// the standard slot.
				Assert.True(Pixels(renderer, bitmap, rack.Get(0, 0), red) > standard);
			}
			m_app.Close();
		}

		[Fact]
		public void TheRaldenorRenderAltersTheSlotsOfARackNamedRaldenorOnly()
		{
			CellarRendererManager renderers = LoadRenderers();
			ICellarRenderer renderer = null;
			for (int i = 0; i < renderers.Count; i++)
			{
				if (renderers[i].GetName() == "Rendu Raldenor") renderer = renderers[i];
			}
			m_app.Open(AppFixture.NewCellar("raldenor"));
			try
			{
				// Two racks in the same cellar. Only the one named "Casier Raldenor" should have
				// its slots drawn at different sizes; "Bas" is the control, where both slots must
				// be equal.
				foreach (string name in new[] { "Casier Raldenor", "Bas" })
				{
					Rack rack = TwoSlots(m_app.ActiveCellar, name);
					Bottle(m_app.ActiveCellar, rack.Get(0, 0), null);
					Bottle(m_app.ActiveCellar, rack.Get(1, 0), null);
					using (Bitmap bitmap = new Bitmap(160, 100))
					{
						using (Graphics g = Graphics.FromImage(bitmap))
						{
							g.Clear(Color.White);
							renderer.Draw(g, new Rectangle(0, 0, 160, 100), rack, null, null, RendererMode.Window);
						}
						Color red = Utility.GetWineColor(rack.Get(0, 0).Wine);
						int first = Pixels(renderer, bitmap, rack.Get(0, 0), red);
						int second = Pixels(renderer, bitmap, rack.Get(1, 0), red);
						// Checkerboard: the first slot is drawn smaller, the next one larger.
						if (name == "Bas")
							Assert.Equal(first, second);
						else
							Assert.True(first < second);
					}
				}
			}
			finally
			{
				m_app.Close();
			}
		}

		[Fact]
		public void ChoosingARenderReopensTheCellarWithItsRackWindowAsItWas()
		{
			CellarRendererManager renderers = m_app.CellarRendererManager;
			ICellarRenderer before = renderers.Selected;
			// Any renderer other than the selected one will do: index 0 unless it is already
			// selected, otherwise index 1.
			ICellarRenderer chosen = renderers[0] == before ? renderers[1] : renderers[0];
			m_app.Open(AppFixture.NewCellar("render"));
			Rack rack = TwoSlots(m_app.ActiveCellar, "A");
			IWindow window = m_app.GetWindow(WindowType.Rack, rack);
			window.Show();
			// The size is set after Show, so the check below shows that the reopened window takes
			// it over.
			window.Size = new Size(600, 480);
			try
			{
				// Changing the selection must show exactly one modal dialog, answered OK. After
				// that, the rack window found is a new object for the same rack.
				Assert.Single(AppFixture.Answer(DialogResult.OK, delegate { renderers.Selected = chosen; }));
				// The choice is saved as the renderer's full type name under Renderer/Active.
				Assert.Equal(chosen.GetType().ToString(), m_app.AppSettings["Renderer"]["Active"]);
				IWindow reopened = m_app.Windows.GetWindows(WindowType.Rack)[0];
				Assert.NotSame(window, reopened);
				Assert.Equal(rack.SystemUID, ((IRackWindow)reopened).Rack.SystemUID);
				// The form's scaling on loading leaves the saved size as it is.
				Assert.Equal(new Size(600, 480), reopened.Size);
			}
			finally
			{
				m_app.Close();
				// Restored after the close so that later tests in the collection draw with the
				// renderer they started with.
				renderers.Selected = before;
			}
		}

		private static T Find<T>(Control parent) where T : Control
		{
			// A depth-first search: each child is checked, then its descendants, before the next
			// sibling. The result is null if no control is of type T.
			foreach (Control control in parent.Controls)
			{
				T found = control as T;
				if (found == null)
					found = Find<T>(control);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// A point of the viewer where a renderer like its own, drawn on the viewer's bounds,
		/// finds the slot.
		/// </summary>
		private Point Where(RackViewer2 viewer, RackItem slot)
		{
			// A new renderer from the manager is drawn once onto a throwaway bitmap the size of
			// the viewer, so that its GetItemAt knows the layout. The scan then returns the first
			// point that maps to the slot, with the outer loop over x.
			ICellarRenderer renderer = m_app.CellarRendererManager.Create();
			using (Bitmap bitmap = new Bitmap(viewer.Width, viewer.Height))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				renderer.Draw(g, new Rectangle(0, 0, viewer.Width, viewer.Height), viewer.Rack, null, null, RendererMode.Window);
			}
			for (int x = 0; x < viewer.Width; x++)
			{
				for (int y = 0; y < viewer.Height; y++)
				{
					if (renderer.GetItemAt(new Point(x, y)) == slot) return new Point(x, y);
				}
			}
			// Thrown when no point of the viewer maps to the slot.
			throw new InvalidOperationException("slot not drawn");
		}

		private Bitmap Render(ICellarRenderer renderer, Rack rack)
		{
			Bitmap bitmap = new Bitmap(160, 100);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				// Unlike the other drawings, this one passes the program's legends, as the note
				// test's renderer receives them.
				renderer.Draw(g, new Rectangle(0, 0, 160, 100), rack, null, m_app.Legends.Legends, RendererMode.Window);
			}
			return bitmap;
		}

		private static Bitmap Preview(IWinePreview preview, RackItem slot)
		{
			Bitmap bitmap = new Bitmap(preview.GetSize().Width, preview.GetSize().Height);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				preview.Draw(g, slot);
			}
			return bitmap;
		}

		private static bool Same(Bitmap a, Bitmap b)
		{
			for (int x = 0; x < a.Width; x++)
			{
				for (int y = 0; y < a.Height; y++)
				{
					// Compares over a's size only; every pair compared in this file comes from the
					// same renderer or preview and so has the same size.
					if (a.GetPixel(x, y) != b.GetPixel(x, y)) return false;
				}
			}
			return true;
		}

		[Fact]
		public void TheEvsaRexNoteOnARacksBottleIsMarkedByItsRenderAndShownInItsPreview()
		{
			// Add-ins, then previews on the same thread, as the program's start loads them.
			AddInManager addIns = new AddInManager(m_app);
			addIns.Load(Built("AddIns"), new MenuItem());
			WinePreviewManager previews = new WinePreviewManager(m_app);
			previews.Load(Built("Previews"));
			IWinePreview preview = null;
			for (int i = 0; i < previews.Count; i++)
			{
				// The preview is picked by its exact caption.
				if (previews[i].GetName() == "Prévisualisation étendue 2 - (480 * 190)") preview = previews[i];
			}
			CellarRendererManager renderers = LoadRenderers();
			ICellarRenderer render = null;
			for (int i = 0; i < renderers.Count; i++)
			{
				if (renderers[i].GetName() == "Rendu Raldenor, magnums, caisses, alerte et suivi") render = renderers[i];
			}
			RackItem slot = null;
			try
			{
				m_app.Open(AppFixture.NewCellar("note"));
				Cellar cellar = m_app.ActiveCellar;
				Rack rack = TwoSlots(cellar, "A");
				slot = rack.Get(1, 0);
				Bottle(cellar, slot, null);
				// Reference images taken before any note exists, so the drawings after the note
				// can be compared with them.
				Bitmap unmarked = Render(render, rack);
				Bitmap unnoted = Preview(preview, slot);

				m_app.GetWindow(WindowType.Rack, rack).Show();
				RackPage2 page = null;
				foreach (Form child in m_app.Parent.MdiChildren)
				{
					// Showing the rack window adds a RackPage2 to the main form's MDI children,
					// found here by its rack.
					if (child is RackPage2 && ((RackPage2)child).Rack == rack) page = (RackPage2)child;
				}
				RackViewer2 viewer = Find<RackViewer2>(page);
				// Drawn, so its renderer knows where the slots are.
				viewer.Refresh();
				// A right click on the bottle as the viewer gets it; the menu it opens is left
				// with Escape, as the user would once it is shown.
				page.RackContextMenu.Popup += delegate
				{
					// BeginInvoke queues the Escape so it runs from the message loop while the
					// menu is open, instead of inside Popup before the menu appears.
					page.BeginInvoke((MethodInvoker)delegate
					{
						Message escape = Message.Create(page.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero);
						page.PreProcessControlMessage(ref escape);
					});
				};
				// OnMouseDown is protected, so it is called by reflection as if the viewer got the
				// click. Where is computed once for X and once for Y, drawing twice. The
				// assertions after it read the menu that the click built.
				typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(viewer, new object[] { new MouseEventArgs(MouseButtons.Right, 1, Where(viewer, slot).X, Where(viewer, slot).Y, 0) });
				// The tracking submenu is expected to be the last item of the context menu.
				MenuItem tracking = page.RackContextMenu.MenuItems[page.RackContextMenu.MenuItems.Count - 1];
				Assert.Equal("Suivi des bouteilles", tracking.Text);
				Assert.Equal("Annotez une anomalie pour la bouteille \"Margaux\"", tracking.MenuItems[0].Text);

				// The note typed in its dialog and validated.
				Timer timer = new Timer();
				timer.Interval = 50;
				// The timer keeps ticking while the modal dialog opened by PerformClick runs its
				// own message loop. That is how it fills the first TextBox found and validates the
				// dialog.
				timer.Tick += delegate
				{
					foreach (Form form in System.Windows.Forms.Application.OpenForms)
					{
						if (form.Modal && form.Visible)
						{
							Find<TextBox>(form).Text = "Bouchon suintant";
							form.DialogResult = DialogResult.OK;
							break;
						}
					}
				};
				timer.Start();
				tracking.MenuItems[0].PerformClick();
				timer.Dispose();

				// The note is stored in the rlp settings section, keyed by the slot's SystemUID.
				Assert.Equal("Bouchon suintant", m_app.AppSettings["rlp"][slot.SystemUID]);
				Assert.False(Same(unmarked, Render(render, rack)));
				Assert.False(Same(unnoted, Preview(preview, slot)));
				// With the note taken off, both are drawn as before.
				m_app.AppSettings["rlp"][slot.SystemUID] = "";
				Assert.True(Same(unmarked, Render(render, rack)));
				Assert.True(Same(unnoted, Preview(preview, slot)));
			}
			finally
			{
				// Cleared in finally as well, so the note is not left in the settings if an
				// assertion fails.
				if (slot != null) m_app.AppSettings["rlp"][slot.SystemUID] = "";
				addIns.SendCloseMessage();
				m_app.Close();
			}
		}

		[Fact]
		public void AutoOpenStoresTheOpenedCellarAndOpensItAtTheNextStart()
		{
			// The program's own add-in folder, which the next start reads.
			string folder = Path.Combine(m_app.Path, "AddIns");
			// The dll is copied into the program's own AddIns folder, replacing any earlier copy,
			// because the second start loads add-ins from there.
			string dll = Path.Combine(folder, "MibeTo.AddIn.AutoOpen.dll");
			Directory.CreateDirectory(folder);
			File.Copy(Path.Combine(Built("AddIns"), "MibeTo.AddIn.AutoOpen.dll"), dll, true);
			AddInManager addIns = new AddInManager(m_app);
			OCApplication next = null;
			try
			{
				addIns.Load(folder, new MenuItem());
				string path = AppFixture.NewCellar("auto");
				m_app.Open(path);
				// Opening the cellar is enough for the add-in to store its path under AddIn/Auto.
				Assert.Equal(path, m_app.AppSettings["AddIn"]["Auto"]);
				m_app.Close();
				// Saved as the program saves its settings on quitting.
				m_app.AppSettings.Save();

				// A second program instance, started as the fixture starts one, reads the saved
				// settings and should open the same file.
				next = AppFixture.Start();
				Assert.NotNull(next.ActiveCellar);
				Assert.Equal(path, next.ActiveCellar.FilePath);
			}
			finally
			{
				addIns.SendCloseMessage();
				if (next != null)
				{
					next.Close();
					next.Quit();
				}
				// The dll is deleted so that later starts do not load the add-in and reopen this
				// cellar.
				File.Delete(dll);
			}
		}
	}
}
