using System.Data;

namespace MibeTo.Application {
	public class IntFilter : NumericFilter {
		public IntFilter(TableManager parent, DataColumn column)
			: base(parent, column) {
		}

		/// <summary>
		/// The new filter takes its parent and column from the arguments.
		/// </summary>
		public override IFilter Create(TableManager parent, DataColumn column) {
			return new IntFilter(parent, column);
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
