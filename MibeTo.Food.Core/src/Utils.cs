/*
 * Maps lowercase wine color and food category words, French or English, to WineColor and FoodType
 * values. FoodCatalog.Parse lowercases the columns of custom file lines before calling and drops
 * the line when None comes back. Matching is exact, so a word that has not been lowercased or
 * still has spaces around it gives None.
 */
namespace MibeTo.Food.Core
{
	/// <summary>
	/// Utils
	/// </summary>
	public class Utils
	{
		public static WineColor Parse(string color)
		{
			WineColor ret = WineColor.None;
			// The French words come first; "champagne" maps to Yellow.
			if (color == "rouge" )
				ret = WineColor.Red;
			else if (color == "ros\u00e9" )
				ret = WineColor.Rosy;
			else if (color == "blanc")
				ret = WineColor.White;
			else if (color == "liqueur")
				ret = WineColor.Liqueur;
			else if (color == "champagne")
				ret = WineColor.Yellow;


			else if (color == "red" )
				ret = WineColor.Red;
			else if (color == "rosy" )
				ret = WineColor.Rosy;
			else if (color == "white")
				ret = WineColor.White;
			else if (color == "liqueur")
				ret = WineColor.Liqueur;
			else if (color == "yellow")
				ret = WineColor.Yellow;
			// A pairing for every color (the editor's default for a new line).
			else if (color == "tous" || color == "all")
				ret = WineColor.All;
			// Any word not listed, including an empty column, gives None.
			return ret;
		}

		public static FoodType ParseFood(string category)
		{
			FoodType ret = FoodType.None;
			// The English names are the lowercased enum names that SaveCustomFile writes, e.g.
			// PoultryAndRabbit is written as "poultryandrabbit" and is matched here when the file
			// is read back.
			if (category == "aperitifs" )
				ret = FoodType.Aperitif;
			else if (category == "soupes" )
				ret = FoodType.Soup;
			else if (category == "entrées")
				ret = FoodType.Entry;
			else if (category == "charcuteries")
				ret = FoodType.PorkButchery;
			else if (category == "gibiers")
				ret = FoodType.Game;
			else if (category == "legumes")
				ret = FoodType.DishAndVegetable;
			else if (category == "fromages")
				ret = FoodType.Cheese;
			else if (category == "desserts")
				ret = FoodType.Dessert;
			else if (category == "volailles")
				ret = FoodType.PoultryAndRabbit;
			else if (category == "viandes")
				ret = FoodType.WhiteAndRedMeat;
			else if (category == "fruitsmer")
				ret = FoodType.SeaFood;
			else if (category == "poissons")
				ret = FoodType.Fish;

			else if (category == "aperitif" )
				ret = FoodType.Aperitif;
			else if (category == "soup" )
				ret = FoodType.Soup;
			else if (category == "entry")
				ret = FoodType.Entry;
			else if (category == "porkbutchery")
				ret = FoodType.PorkButchery;
			else if (category == "game")
				ret = FoodType.Game;
			else if (category == "dishandvegetable")
				ret = FoodType.DishAndVegetable;
			else if (category == "cheese")
				ret = FoodType.Cheese;
			else if (category == "dessert")
				ret = FoodType.Dessert;
			else if (category == "poultryandrabbit")
				ret = FoodType.PoultryAndRabbit;
			else if (category == "whiteandredmeat")
				ret = FoodType.WhiteAndRedMeat;
			else if (category == "seafood")
				ret = FoodType.SeaFood;
			else if (category == "fish")
				ret = FoodType.Fish;
			// Pasta is a name of the dish and vegetable family.
			else if (category == "p\u00e2tes" || category == "pasta")
				ret = FoodType.Pasta;
			// Only single names are recognised, so a combined value gives None.
			return ret;
		}
	}
}
