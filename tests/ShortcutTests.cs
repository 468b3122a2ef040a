using System;
using MibeTo.Application;
using Xunit;

namespace MibeTo.Tests
{
	/// <summary>
	/// The shortcut list of the welcome page: grouped changes, pinned items and lookup by id.
	/// </summary>
	public class ShortcutTests
	{
		private static ShortcutItem Item(string id)
		{
			return new ShortcutItem(id, id + "Command", id, id + " text", null);
		}

		/// <summary>
		/// Refilled as the welcome window does on open and close: one Changed, from Notify.
		/// </summary>
		[Fact]
		public void ChangesMadeWithEventsOffAreAnnouncedOnceByNotify()
		{
			ShortcutItemCollection shared = new ShortcutItemCollection();
			shared.Add(Item("LIVE"));
			shared.Add(Item("HELP"));
			ShortcutItemCollection items = new ShortcutItemCollection();
			int changes = 0;
			items.Changed += delegate { changes++; };

			items.EnableEvents = false;
			items.Clear();
			items.Add(shared);
			Assert.Equal(0, changes);
			items.EnableEvents = true;
			items.Notify();

			Assert.Equal(1, changes);
			Assert.Equal(2, items.Count);
			Assert.Same(shared["HELP"], items["HELP"]);
			Assert.Null(items["NONE"]);
		}

		/// <summary>
		/// An add-in that puts its shortcut back at the top on every change, as RKTest does.
		/// </summary>
		[Fact]
		public void AnItemAddedAtZeroFromChangedStaysFirstAndIsAddedOnce()
		{
			ShortcutItemCollection items = new ShortcutItemCollection();
			ShortcutItem pinned = Item("TEST");
			items.Changed += delegate
			{
				if (!items.Contains(pinned.Id))
					items.Add(pinned, 0);
			};

			items.Add(Item("NEW"));
			items.Add(Item("OPEN"), 99);

			Assert.Equal(3, items.Count);
			Assert.Same(pinned, items[0]);
			Assert.Equal("NEW", items[1].Id);
			Assert.Equal("OPEN", items[2].Id);
			Assert.Throws<ArgumentOutOfRangeException>(() => items.Add(Item("X"), -1));
		}
	}
}
