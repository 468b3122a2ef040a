using System;
using System.Drawing;
using System.Windows.Forms;
using MibeTo.Application;
using MibeTo.Controls;
using MibeTo.Controls.Helper;
using Xunit;

namespace MibeTo.Tests
{
	/// <summary>
	/// The controls library: pictures read from the application, the command bar, the star
	/// rating and the address finder of the text box.
	/// </summary>
	public class ControlsTests
	{
		private const string RESOURCES = "MibeTo.Application.Resources.";

		/// <summary>
		/// Star rating whose mouse press a test can send.
		/// </summary>
		private class TestStars : StarsControl
		{
			public void Press(int x)
			{
				OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, 5, 0));
			}
		}

		/// <summary>
		/// Type-ahead list whose leaving a test can send.
		/// </summary>
		private class TestAutoComplete : OCAutoCompleteComboBox
		{
			public void Quit()
			{
				OnLeave(EventArgs.Empty);
			}
		}

		[Fact]
		public void RessourceHelperGivesAFreshPictureForAnEmbeddedNameAndNullForAnUnknownOne()
		{
			Image first = RessourceHelper.GetImage(RESOURCES + "close.gif");
			Image second = RessourceHelper.GetImage(RESOURCES + "close.gif");
			Assert.NotNull(first);
			Assert.NotSame(first, second);
			first.Dispose();
			Assert.Equal(16, second.Width);

			Assert.NotNull(RessourceHelper.GetImage(RessourceHelper.EnumRessource.searchcenter));
			Assert.NotNull(RessourceHelper.GetIcon(RESOURCES + "oc.ico"));
			Assert.NotNull(RessourceHelper.GetImage(RESOURCES + "splash.jpg"));
			Assert.Null(RessourceHelper.GetImage(RESOURCES + "nothing.gif"));

			// The animations are named from AnimationType's values, with an end frame for each.
			foreach (int animation in Enum.GetValues(typeof(AnimationType)))
			{
				Assert.NotNull(RessourceHelper.GetImage(RESOURCES + "Animation." + animation + ".gif"));
				Assert.NotNull(RessourceHelper.GetImage(RESOURCES + "Animation." + animation + "_.gif"));
			}
		}

		[Fact]
		public void CommandBarBuildsItsButtonsWithTipsAndRaisesTheItemsClick()
		{
			using (Form form = new Form())
			{
				Panel panel = new Panel();
				panel.Width = 300;
				form.Controls.Add(panel);
				form.Show();

				CommandBarManager manager = new CommandBarManager(panel);
				CommandBar bar = new CommandBar("File");
				ButtonBarItem save = new ButtonBarItem("Save");
				save.Text = "Save";
				save.ToolTipText = "Save the cellar";
				save.SetExtendToolTip("Writes every change", null);
				ComboBoxBarItem year = new ComboBoxBarItem("Year");
				year.ToolTipText = "Year";
				bar.AddItem(save);
				bar.AddItem(year);
				manager.AddCommandBar(bar);
				manager.IsInit = false;
				manager.PerformLayout();

				// The separator first, then one control per item, named bar#item.
				Assert.Equal(3, panel.Controls.Count);
				Assert.IsType<PictureBox>(panel.Controls[0]);
				OCButton button = Assert.IsType<OCButton>(panel.Controls[1]);
				Assert.Equal("File#Save", button.Name);
				Assert.Equal("Save", button.Text);
				Assert.IsType<OCComboBox>(panel.Controls[2]);
				OCToolTip tip = ToolTipHelper.GetTip(button);
				Assert.Equal("Save the cellar", tip.Caption);
				Assert.Equal("Writes every change", tip.Text);
				Assert.Equal("Year", ToolTipHelper.GetTip(panel.Controls[2]).Caption);

				object sender = null;
				save.Click += delegate(object s, EventArgs e) { sender = s; };
				button.PerformClick();
				Assert.Same(save, sender);
			}
		}

		[Fact]
		public void StarsFollowTheClickedStarAndRaiseChange()
		{
			TestStars stars = new TestStars();
			stars.Size = new Size(88, 21);
			stars.SelectedImage = new Bitmap(16, 16);
			stars.DisabledImage = new Bitmap(16, 16);
			stars.Init();
			stars.Note = 1;
			int changes = 0;
			stars.Change += delegate { changes++; };

			// Stars are 16 pixels wide and 2 apart: x 40 falls on the third.
			stars.Press(40);
			Assert.Equal(3, stars.Note);
			// A click on the highest lit star puts it out.
			stars.Press(40);
			Assert.Equal(2, stars.Note);
			// Past the fifth star nothing changes.
			stars.Press(95);
			Assert.Equal(2, stars.Note);
			Assert.Equal(2, changes);
		}

		[Fact]
		public void TextBoxFindsTheAddressInItsTextOnlyWithDetectUrl()
		{
			OCTextBox box = new OCTextBox();
			box.Text = "Domaine, voir www.example.org/cave pour la fiche";
			Assert.Null(box.FindUrl());

			box.DetectUrl = true;
			Assert.Equal("http://www.example.org/cave", box.FindUrl());
			box.Text = "https://example.org/a?b=1";
			Assert.Equal("https://example.org/a?b=1", box.FindUrl());
			box.Text = "aucune adresse";
			Assert.Null(box.FindUrl());
		}
	
		[Fact]
		public void AutoCompleteListSelectsTheTypedEntryOnLeavingAndKeepsUnknownText()
		{
			TestAutoComplete list = new TestAutoComplete();
			list.Items.AddRange(new object[] {"", "Bordeaux", "Bourgogne"});
			list.Text = "bourgogne";
			list.Quit();
			Assert.Equal(2, list.SelectedIndex);

			// Text matching no entry stays, with no selection, for the form to offer creating it.
			list.Text = "Cahors";
			list.Quit();
			Assert.Equal(-1, list.SelectedIndex);
			Assert.Equal("Cahors", list.Text);
		}
	}
}
