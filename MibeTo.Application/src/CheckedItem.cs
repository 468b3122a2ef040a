/*
 * Pairs a non-null object with non-null display text and a checked flag, which starts unchecked.
 */
using System;

namespace MibeTo.Application {
	public class CheckedItem {
		private object item;
		private string text;
		private bool checked_value = false;

		public CheckedItem(object item, string text) {
			this.Item = item;
			this.Text = text;
		}

		public object Item {
			get {
				return this.item;
			}
			
			set {
				if (value == null) {
					throw new ArgumentNullException("Item");
				}
				this.item = value;
			}
		}

		public string Text {
			get {
				return this.text;
			}
			
			set {
				if (value == null) {
					throw new ArgumentNullException("text");
				}
				this.text = value;
			}
		}

		public bool Checked {
			get {
				return this.checked_value;
			}

			set {
				this.checked_value = value;
			}
		}

		/// <summary>
		/// Returns the text, so controls that display items through ToString show it.
		/// </summary>
		public override string ToString() {
			return this.text;
		}
	}
}
