using System;

namespace MibeTo.Framework.Core
{
	/// <summary>
	/// Type of a cellar object. The value is the record code of the cellar file, so it must stay
	/// stable. Other names used for one type are aliases of the same value.
	/// </summary>
	public enum ObjectType : ushort
	{
		Unknow = 0,
		Unknown = 0,
		None = 0,
		Domain = 0,
		Wine = 10,
		Header = 11,
		Rack = 50,
		MyRack = 50,
		RackItem = 51,
		Owner = 60,
		Contact = 60,
		Provider = 61,
		Address = 61,
		Image = 70,
		Cuvee = 71,
		Assembly = 72,
		Note = 80,
		PurchaseSales = 81,
		Tracker = 85,
		Map = 86,
		Country = 100,
		Pays = 100,
		Name = 101,
		Appellation = 101,
		Label = 101,
		Classification = 102,
		TypeOfWine = 103,
		Cepage = 103,
		Region = 103,
		Area = 104,
		BottleType = 105,
		Bottle = 105,
		Category = 106
	}

	/// <summary>
	/// State of an object against its record.
	/// </summary>
	public enum ObjectState
	{
		None = 0,
		New = 1,
		Create = 1,
		Update = 2,
		Delete = 3,
		Deleted = 3
	}

	/// <summary>
	/// Operation queued in a workqueue.
	/// </summary>
	public enum WorkqueueItemType
	{
		None = 0,
		Unknown = 0,
		Add = 1,
		Create = 1,
		Insert = 1,
		New = 1,
		Default = 1,
		Purchase = 1,
		Modified = 1,
		Remove = 2,
		Delete = 2,
		Deleted = 2,
		Update = 2
	}

	/// <summary>
	/// Change reported to the spies.
	/// </summary>
	public enum ActionType
	{
		Add = 0,
		Remove = 1,
		Delete = 1,
		Update = 2
	}

	/// <summary>
	/// Colour of a wine (stored as one byte).
	/// </summary>
	public enum ColorType : byte
	{
		Red = 0,
		Rouge = 0,
		White = 1,
		Blanc = 1,
		Rosy = 2,
		Rose = 2,
		Pink = 2,
		Yellow = 3,
		Champagne = 3,
		Sparkling = 3,
		Vinsparkling = 3,
		Mousseux = 3,
		LiqueurLike = 4,
		Liqueur = 4,
		Liqoureux = 4,
		LiquorousWine = 4,
		Moelleux = 4,
		Misc = 5,
		Miscellaneous = 5,
		Other = 5,
		Others = 5,
		Autre = 5,
		Unknown = 5,
		None = 5,
		B5 = 5
	}

	/// <summary>
	/// Dishes a wine goes with (flags, stored as one byte).
	/// </summary>
	[Flags]
	public enum FoodType : byte
	{
		None = 0,
		Aperitifs = 1,
		Cheese = 2,
		Dessert = 4,
		Fish = 8,
		RedMeat = 16,
		WhiteMeat = 32,
		ShellFish = 64
	}

	/// <summary>
	/// Layout of the slots of a rack (stored as one byte).
	/// </summary>
	public enum RackType : byte
	{
		Default = 0,
		Basket = 0,
		Simple = 0,
		XY = 0,
		Drawer = 1,
		StaggeredHorisontal = 1,
		XOffsetEven = 1,
		Grid = 2,
		StaggeredHorisontalNonConvex = 2,
		XOffsetOdd = 2,
		Magnet = 3,
		StaggeredVertical = 3,
		YOffsetEven = 3,
		Pocket = 4,
		StaggeredVerticalNonConvex = 4,
		YOffsetOdd = 4
	}

	/// <summary>
	/// Labels of the rows and columns of a rack (stored as one byte).
	/// </summary>
	public enum RackNamingType : byte
	{
		BothLetter = 0,
		RowAlphaColumnAlpha = 0,
		AlphaVert = 0,
		LetterNumber = 1,
		RowAlphaColumnNumeric = 1,
		NumHoriz = 1,
		NumberLetter = 2,
		RowNumberColumnAlpha = 2,
		NumVert = 2,
		Number = 3,
		RowNumberColumnNumeric = 3,
		AlphaHoriz = 3,
		Name = 4,
		LetterPlusNumber = 5
	}

	/// <summary>
	/// Corner where the legend of a rack starts (stored as one byte).
	/// </summary>
	public enum StartLegendPositionType : byte
	{
		Default = 0,
		TopLeft = 0,
		TopRight = 1,
		BottomLeft = 2,
		BottomRight = 3
	}

	/// <summary>
	/// What a tracker watches (stored as one byte).
	/// </summary>
	public enum TrackerType : byte
	{
		Quantity = 0,
		Bottle = 0,
		Stock = 0,
		Date = 1,
		BestYear = 2,
		BestMin = 2,
		ConsumeYear = 3,
		ConsumeMin = 3,
		LastNote = 4,
		InList = 5,
		Group = 6
	}

	/// <summary>
	/// Alert level of a tracker.
	/// </summary>
	public enum IndicatorType
	{
		None = 0,
		Disabled = 0,
		Red = 1,
		Orange = 2,
		Green = 3
	}

	/// <summary>
	/// Kind of child of a wine.
	/// </summary>
	public enum ChildType
	{
		Note = 0
	}

	/// <summary>
	/// Scale of the general note of a wine (stored as one byte).
	/// </summary>
	public enum WineNotationType : byte
	{
		Star = 0,
		Stars = 0,
		Starts = 0,
		H20 = 1,
		TwentyPoint = 1,
		Note20 = 1,
		H100 = 2,
		HundredPoints = 2,
		Note100 = 2,
		H10 = 3,
		TenPoint = 3,
		OneStar = 3
	}

	/// <summary>
	/// Scale of a tasting note (stored as one byte).
	/// </summary>
	public enum NotationType : byte
	{
		Star = 0,
		Starts = 0,
		H20 = 1,
		H100 = 2,
		HundredPoints = 2,
		From100 = 2,
		Note_Centesimal = 2,
		H10 = 3,
		Note_Decimal = 3,
		OneStar = 3
	}

	/// <summary>
	/// Tasting note fields (stored as one byte; the value is the index in the editor's list).
	/// </summary>
	public enum CarafageType : byte
	{
		Zero = 0, None = 0, Vif, Velouté, Frais, Domine, Astringeant, EnMinceur, Fondu, CourtsEnBouche
	}

	public enum VisualIntensityType : byte
	{
		None = 0, Low, MediumLow, MediumPlus, Strong, Powerfull, VeryPowerfull, Opaque
	}

	public enum VisualColorType : byte
	{
		None = 0, Colorless = 0, Straw, Gold, Yellow, Amber, YellowGreen, GoldenYellow, Orange, Tea, Brick,
		Garnet, Orangey, Pelure, Mahogany, Pink, Strawberry, Raspberry, Salmon, Garnets, Blood
	}

	public enum OlfactiveIntensityType : byte
	{
		None = 0, VeryLow, Low, MediumLow, Medium, MediumPlus, Strong, Powerfull, VeryPowerfull
	}

	public enum ComplexityType : byte
	{
		None = 0, Powerfull, OneDimensional, MultiDimensional, Unique, Simple, Complex, Expressive
	}

	public enum OlfDominantType : byte
	{
		None = 0, Floral, Fruity, Spicy, Vegetal, Lactic, Evolved, Animal, Mineral, Thermal, Empyreumatic, Hedonic
	}

	public enum HarmonizeType : byte
	{
		None = 0, VeryPoor, BillOn, Correct, Pleasant, Outstanding
	}

	public enum SkeletonType : byte
	{
		None = 0, Tannic, Ambered, Fat, Pronounced, Sweetness, Acidity, Bitterness, Salty, Burn, Thickness
	}

	public enum MatterType : byte
	{
		None = 0, Thin, Linear, Volume, Silky, Velvety, Firm
	}

	public enum DominantType : byte
	{
		None = 0, Friendly, Astringent, Rigid, Aggressive, Eroded
	}

	public enum AromaticType : byte
	{
		None = 0, Fluid, Closed, Barricades, Cooked, Sulphurous
	}

	/// <summary>
	/// Fields of the old tasting note layout (NoteOld, stored as one byte).
	/// </summary>
	public enum SavourType : byte { Undefine = 0 }
	public enum LimpidityType : byte { Undefine = 0 }
	public enum ViscosityType : byte { Undefine = 0 }
	public enum WrapType : byte { Undefine = 0 }
	public enum EffervescenceType : byte { Undefine = 0 }
	public enum AromaticFlavourType : byte { Undefine = 0 }
	public enum AlcoholicStrengthType : byte { Undefine = 0 }
	public enum SugarHighContentType : byte { Undefine = 0 }
	public enum AcidityType : byte { Undefine = 0 }
	public enum TaninType : byte { Undefine = 0 }
	public enum AgeType : byte { Undefine = 0 }
	public enum TeinteType : byte { Undefine = 0 }
	public enum HarmonyType : byte { Undefine = 0 }
}

namespace MibeTo.Framework
{
	/// <summary>
	/// Format of a file written by Cellar.SaveAs. Every name means one wine as VinoXml.
	/// </summary>
	public enum FileType
	{
		VinoXml = 0,
		vinoXML = 0,
		XmlWineData = 0,
		Small = 0,
		WineML = 0
	}
}
