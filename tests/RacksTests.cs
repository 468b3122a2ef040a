using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using MibeTo.Application;
using MibeTo.Application.Component;
using MibeTo.Framework.Core;
using Xunit;

namespace MibeTo.Tests
{
	/// <summary>
	/// A preview an add-in could ship in the Previews folder; the test copies this assembly there.
	/// </summary>
	public class FolderPreview : DefaultWinePreview
	{
		public FolderPreview() : base("Aperçu du dossier", 120, 40)
		{
		}
	}

	/// <summary>
	/// Racks through the application's own classes: the renderers, the rack viewer's drop, the
	/// rack editor, the thumbnails of the cellar pane and the previews.
	/// </summary>
	public class RacksTests : IDisposable
	{
		private readonly string m_path = Path.Combine(Path.GetTempPath(), "racks-" + Guid.NewGuid().ToString("N") + ".oc");
		private readonly MibeTo.Framework.Core.Application m_app = new MibeTo.Framework.Core.Application();
		private readonly Size m_size = new Size(160, 100);

		/// <summary>
		/// Rack viewer whose drop a test can send.
		/// </summary>
		private class DropViewer : RackViewer2
		{
			public DropViewer(ICellarRenderer renderer) : base(renderer)
			{
			}

			public void Drop(DragEventArgs e)
			{
				OnDragDrop(e);
			}
		}

		public void Dispose()
		{
			m_app.Close();
			foreach (string f in Directory.GetFiles(Path.GetTempPath(), Path.GetFileNameWithoutExtension(m_path) + "*"))
			{
				File.Delete(f);
			}
		}

		private Cellar Reopen()
		{
			m_app.Close();
			m_app.Open(m_path);
			return m_app.ActiveCellar;
		}

		/// <summary>
		/// A rack "A" of one row and two slots, a red wine in the first (AA), the second (AB) empty.
		/// </summary>
		private Rack CreateRack(out Wine wine)
		{
			m_app.Create(m_path, null, "Ma cave", "test");
			m_app.Open(m_path);
			Cellar cellar = m_app.ActiveCellar;
			wine = (Wine)cellar.CreateItem(ObjectType.Wine);
			wine.Name = "Margaux";
			wine.WineColor = ColorType.Red;
			wine.Save();
			RackBuilder builder = new RackBuilder(cellar);
			builder.SetRackName("A");
			builder.SetRowsSize(1);
			builder.SetColumnsSize(2);
			builder.CreateRackItem(0, 0);
			builder.CreateRackItem(0, 1);
			builder.Save();
			builder.Close();
			wine.RackItemWorkqueue.Set(WorkqueueItemType.Add, builder.Rack.Get(0, 0));
			wine.RackItemWorkqueue.Apply();
			return builder.Rack;
		}

		/// <summary>
		/// The middle of the points where the renderer finds the slot.
		/// </summary>
		private Point Centre(ICellarRenderer renderer, RackItem item)
		{
			long x = 0, y = 0, count = 0;
			for (int i = 0; i < m_size.Width; i++)
			{
				for (int j = 0; j < m_size.Height; j++)
				{
					if (renderer.GetItemAt(new Point(i, j)) == item)
					{
						x += i;
						y += j;
						count++;
					}
				}
			}
			Assert.True(count > 0, "slot " + item.GetLegend() + " not found");
			return new Point((int)(x / count), (int)(y / count));
		}

		[Fact]
		public void EachBuiltInRendererDrawsTheFullSlotInItsWinesColourAndFindsTheSlotUnderAPoint()
		{
			Wine wine;
			Rack rack = CreateRack(out wine);
			RackItem full = rack.Get(0, 0);
			RackItem empty = rack.Get(1, 0);
			Color red = ColorPreference.Instance.Red;
			foreach (DefaultRenderer renderer in new DefaultRenderer[] { new RoundRenderer(), new SquareRenderer(), new PerspectiveRenderer() })
			{
				using (Bitmap bitmap = new Bitmap(m_size.Width, m_size.Height))
				{
					using (Graphics g = Graphics.FromImage(bitmap))
					{
						g.Clear(Color.White);
						renderer.Draw(g, new Rectangle(Point.Empty, m_size), rack, null, null, RendererMode.Window);
					}
					Point a = Centre(renderer, full);
					Point b = Centre(renderer, empty);
					Assert.Equal(red.ToArgb(), bitmap.GetPixel(a.X, a.Y).ToArgb());
					Assert.NotEqual(red.ToArgb(), bitmap.GetPixel(b.X, b.Y).ToArgb());
					Assert.True(b.X > a.X, renderer.GetName());
					Assert.Null(renderer.GetItemAt(new Point(0, 0)));
				}
			}
		}

		[Fact]
		public void ABottleDroppedOnAnEmptySlotOfTheRackViewerMovesThereInTheCellar()
		{
			Wine wine;
			Rack rack = CreateRack(out wine);
			RoundRenderer renderer = new RoundRenderer();
			using (Form form = new Form())
			{
				DropViewer viewer = new DropViewer(renderer);
				viewer.Size = m_size;
				form.Controls.Add(viewer);
				form.Show();
				using (Bitmap bitmap = new Bitmap(m_size.Width, m_size.Height))
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					renderer.Draw(g, new Rectangle(Point.Empty, m_size), rack, null, null, RendererMode.Window);
				}
				// As the rack window does with the viewer's drops.
				viewer.RackItemDragDrop += delegate(object sender, RackViewerEventArgs e)
				{
					if (e.Action == DragDropType.Move) e.Source.MoveTo(e.Target);
				};
				Point target = viewer.PointToScreen(Centre(renderer, rack.Get(1, 0)));
				viewer.Drop(new DragEventArgs(new DataObject(typeof(RackItem).ToString(), rack.Get(0, 0)), 0, target.X, target.Y, DragDropEffects.Move | DragDropEffects.Copy, DragDropEffects.Move));
			}

			Cellar cellar = Reopen();
			rack = (Rack)cellar.GetCollection(ObjectType.Rack)[0];
			wine = (Wine)cellar.GetCollection(ObjectType.Wine)[0];
			Assert.False(rack.ExistWine(0, 0));
			Assert.True(rack.ExistWine(1, 0));
			Assert.Single(wine.RackItems);
			Assert.Equal("AB", wine.RackItems[0].GetLegend());
		}

		[Fact]
		public void ABottleIsMovedOrCopiedOnlyOntoAnEmptySlot()
		{
			Wine wine;
			Rack rack = CreateRack(out wine);
			Assert.Throws<InvalidOperationException>(() => rack.Get(1, 0).MoveTo(rack.Get(0, 0)));
			rack.Get(0, 0).CopyTo(rack.Get(1, 0));
			Assert.Equal(2, wine.RackItems.Count);
			Assert.Throws<InvalidOperationException>(() => rack.Get(0, 0).CopyTo(rack.Get(1, 0)));
		}

		[Fact]
		public void ARackMadeInTheRackEditorIsSavedAndReopenedWithItsSizeAndNaming()
		{
			Wine wine;
			Cellar cellar = CreateRack(out wine).Cellar;
			RackBuilder builder = new RackBuilder(cellar);
			RackBuilerComponent editor = new RackBuilerComponent();
			editor.SetDataSource(builder);
			editor.SetName("Cave B");
			Assert.True(editor.SetRows(4));
			Assert.True(editor.SetColumns(6));
			editor.SetNamingType(RackNamingType.Number);
			editor.SetStartLegendPositionType(StartLegendPositionType.BottomLeft);
			editor.SetInterval(2, 3);
			editor.SetPriority(5);
			// As the editor page saves: the values, the rack, then its slots.
			editor.BindDataToRackBuilder();
			Assert.True(builder.Save());
			editor.BindDataToRackBuilder2();

			cellar = Reopen();
			ObjectCollection racks = cellar.GetCollection(ObjectType.Rack);
			Rack rack = (Rack)racks[0];
			if (rack.Name != "Cave B") rack = (Rack)racks[1];
			Assert.Equal("Cave B", rack.Name);
			Assert.Equal(4, rack.Rows);
			Assert.Equal(6, rack.Columns);
			Assert.Equal(24, rack.Count);
			Assert.Equal(RackNamingType.Number, rack.NamingType);
			Assert.Equal(StartLegendPositionType.BottomLeft, rack.StartLegendPosition);
			Assert.Equal(5, rack.Order);
			Assert.Equal("46", rack.Get(5, 3).GetLegend());
		}

		[Fact]
		public void TheRackEditorKeepsTheColumnsThatHoldABottle()
		{
			Wine wine;
			Rack rack = CreateRack(out wine);
			rack.Get(0, 0).CopyTo(rack.Get(1, 0));
			RackBuilerComponent editor = new RackBuilerComponent();
			editor.SetDataSource(new RackBuilder(rack));
			Assert.True(editor.SetColumns(3));
			Assert.False(editor.SetColumns(1));
			Assert.Equal(3, editor.Columns);
			Assert.Equal(2, rack.Columns);
		}

		[Fact]
		public void TheCellarPaneQueueDrawsAThumbnailOfEachRack()
		{
			Wine wine;
			Rack rack = CreateRack(out wine);
			ThumbRackWorkqueue queue = new ThumbRackWorkqueue();
			int done = 0;
			Rack drawn = null;
			Size size = Size.Empty;
			AutoResetEvent complete = new AutoResetEvent(false);
			queue.RackComplete += delegate
			{
				drawn = queue.Current;
				size = queue.Thumb.Size;
				done++;
				complete.Set();
			};
			queue.SetRenderer(new SquareRenderer());
			queue.Add(rack);
			queue.Start();
			Assert.True(complete.WaitOne(10000));
			// Asked again, as after a change of the rack.
			queue.AddWithPriority(rack);
			Assert.True(complete.WaitOne(10000));
			queue.Stop();
			Assert.Equal(2, done);
			Assert.Same(rack, drawn);
			Assert.Equal(ThumbRackViewer.ThumbSize, size);
		}

		[Fact]
		public void ThePreviewManagerLoadsTheFoldersPreviewsAndSelectsOnlyListedOnes()
		{
			string folder = Path.Combine(Path.GetTempPath(), "previews-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			try
			{
				File.Copy(typeof(FolderPreview).Assembly.Location, Path.Combine(folder, "Previews.dll"));
				WinePreviewManager manager = new WinePreviewManager(null);
				manager.Load(folder);

				Assert.Equal(6, manager.Count);
				Assert.Equal("Standard avec image", manager[0].GetName());
				Assert.Equal("Aperçu du dossier", manager[5].GetName());
				Assert.Equal(new Size(120, 40), manager[5].GetSize());
				Assert.Null(manager.Selected);

				int changes = 0;
				manager.Change += delegate { changes++; };
				manager.Selected = manager[5];
				manager.Selected = new FolderPreview();
				manager.Selected = null;
				Assert.Same(manager[5], manager.Selected);
				Assert.Equal(1, changes);
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}
	}
}
