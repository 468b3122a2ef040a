using System.Data;

namespace MibeTo.Application {
	public class IntFilter : NumericFilter {
		public IntFilter(TableManager parent, DataColumn column)
			: base(parent, column) {
		}

		/// <summary>
		/// The arguments are ignored; the copy takes its parent and column from this instance.
		/// </summary>
		public override IFilter Create(TableManager parent, DataColumn column) {
			return new IntFilter(this.Parent, this.Column);
		}

		/// <summary>
		/// A value is valid only when it passes the numeric check of the base class and can also be
		/// converted to an int.
		/// </summary>
		protected override bool Validate() {
			bool tmp = base.Validate();

			if (!tmp) {
				return false;
			}

			if (this.CanConvertToInt()) {
				return true;
			}
			else {
				return false;
			}
		}
	}
}
