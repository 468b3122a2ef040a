/*
 * Fills the shared CoreFilterFactory with the search filters used by the application.
 * Initialization first clears the registry and then registers a default filter plus one filter per
 * searchable field. Each field filter is given the localized label of that field, lower-cased, so
 * the keywords depend on the interface language. Un-initialization only calls the base and leaves
 * the registered filters in place.
 */
namespace MibeTo.Application {
	using System;
	using System.Windows.Forms;
	using System.ComponentModel.Design;
	using MibeTo;
	using MibeTo.Framework;
	using MibeTo.Framework.Factory;
	using MibeTo.Framework.Core;
	using MibeTo.Controls;
	using MibeTo.Food;
	using MibeTo.Framework.Search;

	/// <summary>
	/// Summary description for RKSearchFactory.
	/// </summary>
	public class RKSearchFactory : DefaultRootKit {

		#region Constructor
		internal RKSearchFactory() : base() {
			// Construction
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Clearing before registering means a repeated initialization does not register the same
		/// filters twice.
		/// </summary>
		public override void OnInitialize(IApplication application) {

			base.OnInitialize (application);

			// Search
			CoreFilterFactory.Clear ();

			// Register search engine
			CoreFilterFactory.Register(new DefaultSearchFilter());

			// ToLower uses the current culture, so a label "Name" becomes "name". A null resource
			// string would throw NullReferenceException here and stop all later registrations.
			CoreFilterFactory.Register(new CountrySearchFilter(Application.GetResourceString("GRID_Country").ToLower()));
			CoreFilterFactory.Register(new NameFilter(Application.GetResourceString("GRID_Name").ToLower()));
			CoreFilterFactory.Register(new ReferenceFilter(Application.GetResourceString("GRID_Reference").ToLower()));
			CoreFilterFactory.Register(new VintageFilter(Application.GetResourceString("GRID_Year").ToLower()));
			CoreFilterFactory.Register(new GeneralNoteFilter(Application.GetResourceString("GRID_GeneralNote").ToLower()));
			CoreFilterFactory.Register(new AreaSearchFilter(Application.GetResourceString("GRID_Area").ToLower()));
			CoreFilterFactory.Register(new AppellationSearchFilter(Application.GetResourceString("GRID_Appellation").ToLower()));
			CoreFilterFactory.Register(new CategorySearchFilter(Application.GetResourceString("GRID_Category").ToLower()));
			CoreFilterFactory.Register(new OwnerSearchFilter(Application.GetResourceString("GRID_Owner").ToLower()));
			CoreFilterFactory.Register(new CuveeSearchFilter(Application.GetResourceString("GRID_Cuvee").ToLower()));
			CoreFilterFactory.Register(new CommentSearchFilter(Application.GetResourceString("GRID_Comment").ToLower()));
			CoreFilterFactory.Register(new CepageSearchFilter(Application.GetResourceString("GRID_Cepage").ToLower()));
			CoreFilterFactory.Register(new ClassificationSearchFilter(Application.GetResourceString("GRID_Classification").ToLower()));
			CoreFilterFactory.Register(new BottleTypeSearchFilter(Application.GetResourceString("GRID_BottleType").ToLower()));
			// Some keywords come from window, sales and note labels rather than grid column
			// labels.
			CoreFilterFactory.Register(new ImageSearchFilter(Application.GetResourceString("WIN_IMAGE_EX").ToLower()));
			CoreFilterFactory.Register(new StockSearchFilter(Application.GetResourceString("GRID_Grid_Bottles").ToLower()));
			CoreFilterFactory.Register(new ApogeeSearchFilter(Application.GetResourceString("WIN_BEST_EX").ToLower()));
			CoreFilterFactory.Register(new ConsumeSearchFilter(Application.GetResourceString("WIN_CONSUME_EX").ToLower()));
			CoreFilterFactory.Register(new ProviderSearchFilter(Application.GetResourceString("SALES_PROVIDER").ToLower()));
			CoreFilterFactory.Register(new TemperatureSearchFilter(Application.GetResourceString("WIN_TEMP_EX2").ToLower()));
			CoreFilterFactory.Register(new PeopleSearchFilter(Application.GetResourceString("NOTE_PARTI").ToLower()));
		}

		/// <summary>
		/// The filters stay registered after this call.
		/// </summary>
		public override void OnUnInitialize() {

			base.OnUnInitialize ();

		}
		#endregion

	}
}
