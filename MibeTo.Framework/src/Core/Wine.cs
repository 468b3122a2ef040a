/*
 * Models one wine of the cellar and the binary record it is stored as. Scalar fields are edited
 * through setters that mark the object as updated and raise PropertyChanged. Linked objects
 * (owner, country, area and so on) are held only as four-character uids that are resolved through
 * Cellar on every read. Child collections (purchases, notes, assemblies) and the change work
 * queues are built on first access and cached. Load and Write read and write the fields in one
 * fixed order. CreateBackupPoint and RestoreBackupPoint let an edit be rolled back.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Collections;

using MibeTo.Framework.Interface;
using MibeTo.Framework.Manager;

namespace MibeTo.Framework.Core
{
    /// <summary>
    /// Cette classe implement un vin element de la cave.
    /// </summary>
    public sealed class Wine : BaseObject
    {
        #region Data
        // base field
        private string m_ref = string.Empty;
        private string m_name = string.Empty;
        private string m_comment = string.Empty;
        /// <summary>
        /// Set to the current time by the constructor; Load replaces it with the stored value, and
        /// every Write sets m_update to the time of that write.
        /// </summary>
        private DateTime m_created;
        private DateTime m_update;
        private float m_buyPrice = 0;
        private float m_evaluatePrice;
        private ushort m_consumeMin;
        private ushort m_consumeMax;
        private ushort m_bestMin;
        private ushort m_bestMax;
        private byte m_note;
        private ushort m_year;
        // associated field (uid)
        private ColorType m_color = ColorType.Red;
        /// <summary>
        /// A uid of "0000" means no linked object. The matching getter then returns that type's
        /// Empty instance instead of calling Cellar.Get.
        /// </summary>
        private string m_appellationUid = "0000";
        private string m_countryUid = "0000";
        private string m_cepageUid = "0000";
        private string m_areaUid = "0000";
        private string m_bottleTypeUid = "0000";
        private string m_classificationUid = "0000";
        private string m_ownerUid = "0000";
        private string m_categoryUid = "0000";//OW_CATEGORY
        private string m_imageUid = "0000";
        private byte m_temperature = 0;
        private FoodType m_foodType = FoodType.None;
        private float m_degree = 0;//OW_DEGREE
        private bool m_manualManagement = false;//OW_MANUAL_MANAGEMENT
        /// <summary>
        /// Only used as the bottle count when m_manualManagement is true; otherwise the count comes
        /// from m_rackItems.
        /// </summary>
        private ushort m_bottles = 0;//OW_BOTTLE
        private byte m_temperatureMax = 0;//ow_temperature_max
        /// <summary>
        /// Written as the last byte of the record after m_temperatureMax. Nothing in this class
        /// changes it, and Load stops before reading it.
        /// </summary>
        private byte reserveForUse4 = 1;//ow_temperature_max @warning backward compabilty !!
        // RackItems
        private RackItemCollection m_rackItems = new RackItemCollection();
        /// <summary>
        /// Null until the matching property first loads the children from Cellar; Refresh sets them
        /// back to null to force a reload.
        /// </summary>
        private ObjectCollection m_purchases = null;
        private ObjectCollection m_notes = null;
        private ObjectCollection m_assemblies = null;
        //--------------
        private RackItemWorkqueue m_rackItemsQueue = null;
        private PurchaseWorkqueue m_purchaseItemsQueue = null;
        private NoteWorkqueue m_noteItemsQueue = null;
        private AssemblyWorkqueue m_assemblyItemsQueue = null;
        /// <summary>
        /// Maps each PropertyDescriptor to the value it had when CreateBackupPoint last ran; it is
        /// empty when there is no backup point.
        /// </summary>
        private Hashtable m_backup = new Hashtable();
        private WineNotationType m_notation = WineNotationType.Star;
        //--------------
        [NonSerialized]
        private Cuvee m_cuvee = null;
        #endregion

        #region Constructor Destructor

        /// <summary>
        /// Constructor @warning crash with XmlSerialization !!
        /// </summary>
        internal Wine( )
        {
            // Both timestamps start at now so that a wine never yet loaded has valid dates; Load
            // overwrites them.
            m_created = DateTime.Now;
            m_update = DateTime.Now;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Each editable property follows the same pattern: it does nothing when the value is
        /// unchanged; otherwise it stores the value, marks the object as updated and then raises
        /// PropertyChanged with the property name.
        /// </summary>
        public WineNotationType Notation
        {
            get { return m_notation; }
            set
            {
                if( m_notation != value )
                {
                    m_notation = value;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "Notation" );
                }
            }
        }

        private PropertyChangedEventHandler m_propertyChanged = null;
        /// <summary>
        /// The Synchronized attribute makes add and remove take a lock on this instance, so
        /// handlers attached from several threads do not lose each other's combine or remove.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
            add
            {
                m_propertyChanged += value;
            }
            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
            remove
            {
                m_propertyChanged -= value;
            }
        }
        /// <summary>
        /// Internal, so the setters here and other framework code can raise the event. It does
        /// nothing when there are no handlers.
        /// </summary>
        internal void FirePropertyChange( string propertyName )
        {
            if( m_propertyChanged != null )
                m_propertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
        }
        /// <summary>
        /// Selects where BottlesCount and the grid columns read the count from: the stored Bottles
        /// value when true, the number of rack items when false.
        /// </summary>
        public bool ManualManagement
        {
            get { return m_manualManagement; }
            set
            {
                if( m_manualManagement != value )
                {
                    m_manualManagement = value;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "ManualManagement" );
                }
            }
        }
        /// <summary>
        /// ColorType has several names for one value and ToString may give any of them, so the
        /// names are fixed here, in value order.
        /// </summary>
        private static readonly string[] colorNames = { "Red", "White", "Rosy", "Yellow", "LiqueurLike", "Misc" };
        /// <summary>
        /// Uses the numeric value of WineColor as an index into colorNames, so a color whose value
        /// is 6 or more throws IndexOutOfRangeException.
        /// </summary>
        public string WineColorString
        {
            get
            {
                return colorNames[(byte)WineColor];
            }
        }
        /// <summary>
        /// Each work queue is created on first access with this wine as its owner and is then
        /// reused.
        /// </summary>
        public NoteWorkqueue NoteWorkqueue
        {
            get
            {
                if( m_noteItemsQueue == null )
                {
                    m_noteItemsQueue = new NoteWorkqueue( this );
                }
                return m_noteItemsQueue;
            }
        }
        public AssemblyWorkqueue AssemblyWorkqueue
        {
            get
            {
                if( m_assemblyItemsQueue == null )
                {
                    m_assemblyItemsQueue = new AssemblyWorkqueue( this );
                }
                return m_assemblyItemsQueue;
            }
        }
        public RackItemWorkqueue RackItemWorkqueue
        {
            get
            {
                if( m_rackItemsQueue == null )
                {
                    m_rackItemsQueue = new RackItemWorkqueue( this );
                }
                return m_rackItemsQueue;
            }
        }
        public PurchaseWorkqueue PurchaseWorkqueue
        {
            get
            {
                if( m_purchaseItemsQueue == null )
                {
                    m_purchaseItemsQueue = new PurchaseWorkqueue( this );
                }
                return m_purchaseItemsQueue;
            }
        }
        /// <summary>
        /// Only the count used in manual management; changing it does not touch RackItems.
        /// </summary>
        public ushort Bottles
        {
            get { return m_bottles; }
            set
            {
                if( m_bottles != value )
                {
                    m_bottles = value;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "Bottles" );
                }
            }
        }
        public string Reference
        {
            get { return m_ref; }
            set
            {
                if( m_ref != value )
                {
                    // The value is compared before it is shortened to 10 characters by
                    // Utils.EnsureString, and that limit is the same width that Load and Write use
                    // for the reference.
                    m_ref = Utils.EnsureString( value, 10 );
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "Reference" );
                }
            }
        }

        /// <summary>
        /// Created with the object and never replaced, so it is never null, unlike the lazily
        /// loaded collections below.
        /// </summary>
        public RackItemCollection RackItems
        {
            get
            {
                return m_rackItems;
            }
        }

        public ObjectCollection Purchases
        {
            get
            {
                if( m_purchases == null )
                {
                    // The children of this wine are fetched only on the first access. Later reads
                    // return the cached collection until Refresh clears it.
                    m_purchases = Cellar.GetChilds( this, ObjectType.PurchaseSales );
                    if( m_purchases == null )
                    {
                        // Used when Cellar has no purchase children, so callers always get a
                        // collection and never null.
                        m_purchases = new ObjectCollection( 81 );
                    }
                    // The sort runs once, when the collection is loaded; items added later are not
                    // re-sorted here.
                    m_purchases.Sort( new PurchaseSalesComparer() );
                }
                return m_purchases;
            }
        }

        /// <summary>
        /// Loaded, defaulted and sorted the same way as Purchases, using NoteComparer.
        /// </summary>
        public ObjectCollection Notes
        {
            get
            {
                if( m_notes == null )
                {
                    m_notes = Cellar.GetChilds( this, ObjectType.Note );
                    if( m_notes == null )
                    {
                        m_notes = new ObjectCollection( 80 );
                    }
                    m_notes.Sort( new NoteComparer() );
                }
                return m_notes;
            }
        }

        /// <summary>
        /// Loaded, defaulted and sorted the same way as Purchases, using AssemblyComparer.
        /// </summary>
        public ObjectCollection Assemblies
        {
            get
            {
                if( m_assemblies == null )
                {
                    m_assemblies = Cellar.GetChilds( this, ObjectType.Assembly );
                    if( m_assemblies == null )
                    {
                        m_assemblies = new ObjectCollection( 72 );
                    }
                    m_assemblies.Sort( new AssemblyComparer() );
                }
                return m_assemblies;
            }
        }

        /// <summary>
        /// Food
        /// </summary>
        public FoodType Food
        {
            get { return m_foodType; }
            set
            {
                if( m_foodType != value )
                {
                    m_foodType = value;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "Food" );
                }
            }
        }

        /// <summary>
        /// Owner
        /// </summary>
        public Owner Owner
        {
            get
            {
                if( m_ownerUid == "0000" )
                {
                    return Owner.Empty;
                }
                // The lookup runs on every read, so the result reflects the cellar's current
                // contents rather than a cached reference.
                Owner obj = Cellar.Get( ObjectType.Owner, m_ownerUid ) as Owner;
                if( obj == null )
                {
                    obj = Framework.Core.Owner.Empty;
                    // A uid that no longer resolves is reset to "0000" without SetState, so the
                    // reset only reaches storage if some other change causes a write.
                    m_ownerUid = "0000";
                }
                return obj;
            }
            set
            {
                // Null clears the link; the event fires only if a link existed before.
                if( value == null )
                {
                    if( m_ownerUid != "0000" )
                    {
                        m_ownerUid = "0000";
                        this.SetState( ObjectState.Update );
                        FirePropertyChange( "Owner" );
                    }
                }
                else if( m_ownerUid != value.SystemUID )
                {
                    m_ownerUid = value.SystemUID;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "Owner" );
                }
            }
        }
        public Category Category
        {
            get
            {
                if( m_categoryUid == "0000" )
                {
                    return Category.Empty;
                }
                Category obj = Cellar.Get( ObjectType.Category, m_categoryUid ) as Category;
                if( obj == null )
                {
                    obj = Framework.Core.Category.Empty;
                    m_categoryUid = "0000";
                }
                return obj;
            }
            set
            {
                if( value == null )
                {
                    if( m_categoryUid != "0000" )
                    {
                        m_categoryUid = "0000";
                        this.SetState( ObjectState.Update );
                        FirePropertyChange( "Category" );
                    }
                }
                else if( m_categoryUid != value.SystemUID )
                {
                    m_categoryUid = value.SystemUID;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "Category" );
                }
            }
        }

        public MibeTo.Framework.Core.Image Image
        {
            get
            {
                // Unlike the other links, this one has no Empty fallback: when the uid does not
                // resolve, including "0000", the getter returns null.
                MibeTo.Framework.Core.Image img = Cellar.Get( ObjectType.Image, m_imageUid ) as MibeTo.Framework.Core.Image;
                if( img == null )
                {
                    // Resetting the uid here makes a later HasImage return false.
                    m_imageUid = "0000";
                }
                return img;
            }
            set
            {
                if( value != null )
                {
                    if( m_imageUid != value.SystemUID )
                    {
                        m_imageUid = value.SystemUID;
                        this.SetState( ObjectState.Update );
                        FirePropertyChange( "Image" );
                    }
                }
                else if( m_imageUid != "0000" )
                {
                    m_imageUid = "0000";
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "Image" );
                }
            }
        }
        /// <summary>
        /// Checks only the uid and does not look the image up, so it can return true for an image
        /// that the getter would then fail to find.
        /// </summary>
        public bool HasImage()
        {
            return m_imageUid != "0000";
        }

        /// <summary>
        /// Area
        /// </summary>
        public Area Area
        {
            get
            {
                if( m_areaUid == "0000" )
                {
                    return Area.Empty;
                }
                Area obj = Cellar.Get( ObjectType.Area, m_areaUid ) as Area;
                if( obj == null )
                {
                    obj = Framework.Core.Area.Empty;
                    m_areaUid = "0000";
                }
                return obj;
            }
            set
            {
                if( value == null )
                {
                    if( m_areaUid != "0000" )
                    {
                        m_areaUid = "0000";
                        this.SetState( ObjectState.Update );
                        FirePropertyChange( "Area" );
                    }
                }
                else if( m_areaUid != value.SystemUID )
                {
                    m_areaUid = value.SystemUID;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "Area" );
                }
            }
        }

        /// <summary>
        /// Wine Color
        /// </summary>
        public ColorType WineColor
        {
            get
            {
                return (ColorType)m_color;
            }
            set
            {
                if( m_color != value )
                {
                    m_color = value;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "WineColor" );
                }
            }
        }

        /// <summary>
        /// Return the number of bottle
        /// </summary>
        public int BottlesCount
        {
            get
            {
                // For example, with ManualManagement false and 4 rack items the result is 4,
                // whatever Bottles holds.
                return ManualManagement ? Bottles : RackItems.Count;
            }
        }

        /// <summary>
        /// Classification
        /// </summary>
        public Classification Classification
        {
            get
            {
                if( m_classificationUid == "0000" )
                {
                    return Classification.Empty;
                }
                Classification obj = Cellar.Get( ObjectType.Classification, m_classificationUid ) as Classification;
                if( obj == null )
                {
                    obj = Framework.Core.Classification.Empty;
                    m_classificationUid = "0000";
                }
                return obj;
            }
            set
            {
                if( value == null )
                {
                    if( m_classificationUid != "0000" )
                    {
                        m_classificationUid = "0000";
                        this.SetState( ObjectState.Update );
                        FirePropertyChange( "Classification" );
                    }
                }
                else if( m_classificationUid != value.SystemUID )
                {
                    m_classificationUid = value.SystemUID;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "Classification" );
                }
            }
        }

        /// <summary>
        /// BottleType
        /// </summary>
        public BottleType BottleType
        {
            get
            {
                if( m_bottleTypeUid == "0000" )
                {
                    return BottleType.Empty;
                }
                BottleType obj = Cellar.Get( ObjectType.BottleType, m_bottleTypeUid ) as BottleType;
                if( obj == null )
                {
                    obj = Framework.Core.BottleType.Empty;
                    m_bottleTypeUid = "0000";
                }
                return obj;
            }
            set
            {
                if( value == null )
                {
                    if( m_bottleTypeUid != "0000" )
                    {
                        m_bottleTypeUid = "0000";
                        this.SetState( ObjectState.Update );
                        FirePropertyChange( "BottleType" );
                    }
                }
                else if( m_bottleTypeUid != value.SystemUID )
                {
                    m_bottleTypeUid = value.SystemUID;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "BottleType" );
                }
                // This call runs whether or not the uid changed, so assigning the same BottleType
                // still marks the wine as updated; the PropertyChanged event only fires on a real
                // change. Cepage, Appellation and Country behave the same way.
                this.SetState( ObjectState.Update );
            }
        }

        /// <summary>
        /// Cepage
        /// </summary>
        public TypeOfWine Cepage
        {
            get
            {
                if( m_cepageUid == "0000" )
                {
                    return TypeOfWine.Empty;
                }
                TypeOfWine obj = Cellar.Get( ObjectType.Cepage, m_cepageUid ) as TypeOfWine;
                if( obj == null )
                {
                    obj = TypeOfWine.Empty;
                    m_cepageUid = "0000";
                }
                return obj;
            }
            set
            {
                if( value == null )
                {
                    if( m_cepageUid != "0000" )
                    {
                        m_cepageUid = "0000";
                        this.SetState( ObjectState.Update );
                        FirePropertyChange( "Cepage" );
                    }
                }
                else if( m_cepageUid != value.SystemUID )
                {
                    m_cepageUid = value.SystemUID;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "Cepage" );
                }
                this.SetState( ObjectState.Update );
            }
        }

        /// <summary>
        /// Appellation
        /// </summary>
        public MibeTo.Framework.Core.Name Appellation
        {
            get
            {
                if( m_appellationUid == "0000" )
                {
                    return MibeTo.Framework.Core.Name.Empty;
                }
                MibeTo.Framework.Core.Name obj = Cellar.Get( ObjectType.Appellation, m_appellationUid ) as MibeTo.Framework.Core.Name;
                if( obj == null )
                {
                    obj = MibeTo.Framework.Core.Name.Empty;
                    m_appellationUid = "0000";
                }
                return obj;
            }
            set
            {
                if( value == null )
                {
                    if( m_appellationUid != "0000" )
                    {
                        m_appellationUid = "0000";
                        this.SetState( ObjectState.Update );
                        FirePropertyChange( "Appellation" );
                    }
                }
                else if( m_appellationUid != value.SystemUID )
                {
                    m_appellationUid = value.SystemUID;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "Appellation" );
                }
                this.SetState( ObjectState.Update );
            }
        }

        /// <summary>
        /// Country
        /// </summary>
        public Country Country
        {
            get
            {
                if( m_countryUid == "0000" )
                {
                    return Country.Empty;
                }
                Country obj = Cellar.Get( ObjectType.Country, m_countryUid ) as Country;
                if( obj == null )
                {
                    obj = Framework.Core.Country.Empty;
                    m_countryUid = "0000";
                }
                return obj;
            }
            set
            {
                if( value == null )
                {
                    if( m_countryUid != "0000" )
                    {
                        m_countryUid = "0000";
                        this.SetState( ObjectState.Update );
                        FirePropertyChange( "Country" );
                    }
                }
                else if( m_countryUid != value.SystemUID )
                {
                    m_countryUid = value.SystemUID;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "Country" );
                }
                this.SetState( ObjectState.Update );
            }
        }

        /// <summary>
        /// It must be called before InternalCuvee is first read, because that getter creates a
        /// cuvee and any later call here would then throw.
        /// </summary>
        internal void SetCuvee( Cuvee cuvee )
        {
            if( m_cuvee != null )
                throw new ApplicationException( "SetCuvee :: Cuvee defined !" );
            m_cuvee = cuvee;
        }
        internal Cuvee InternalCuvee
        {
            get
            {
                // A new cuvee is attached to this cellar, marked New and parented to this wine, so
                // that Save can store it alongside the wine.
                if( m_cuvee == null )
                {
                    m_cuvee = new Cuvee();
                    m_cuvee.SetCellar( Cellar );
                    m_cuvee.SetState( ObjectState.New );
                    m_cuvee.SetParent( this );
                }
                return m_cuvee;
            }
        }
        /// <summary>
        /// Cuvee
        /// </summary>
        public string Cuvee
        {
            get
            {
                // Reading the name creates the cuvee object when none exists, so even a read can
                // leave a new cuvee that Save will store.
                return InternalCuvee.Name;
            }
            set
            {
                if( InternalCuvee.Name != value )
                {
                    InternalCuvee.Name = value;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "Cuvee" );
                }
            }
        }

        /// <summary>
        /// Get or Set the name of the parcel
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set
            {
                if( m_name != value )
                {
                    // The value is stored cut to 60 characters, which is the width that Load and
                    // Write use for the name.
                    m_name = Utils.EnsureString( value, 60 );
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "Name" );
                }
            }
        }

        /// <summary>
        /// Get or Set a comment for the parcel.
        /// </summary>
        public string Comment
        {
            get { return m_comment; }
            set
            {
                if( m_comment != value )
                {
                    m_comment = Utils.EnsureString( value, 200 );
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "Comment" );
                }
            }
        }

        /// <summary>
        /// Creation time
        /// </summary>
        public DateTime CreateTime
        {
            get { return m_created; }
        }

        /// <summary>
        /// Optimal temperature
        /// </summary>
        public byte Temperature
        {
            get { return m_temperature; }
            set
            {
                if( m_temperature != value )
                {
                    m_temperature = value;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "Temperature" );
                }
            }
        }

        /// <summary>
        /// TemperatureMax
        /// </summary>
        public byte TemperatureMax
        {
            get { return m_temperatureMax; }
            set
            {
                if( m_temperatureMax != value )
                {
                    m_temperatureMax = value;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "TemperatureMax" );
                }
            }
        }

        /// <summary>
        /// Last update time.
        /// </summary>
        public DateTime UpdateTime
        {
            get { return m_update; }
        }

        /// <summary>
        /// Get or Set the year of the parcel.
        /// </summary>
        public ushort Year
        {
            get { return m_year; }
            set
            {
                if( m_year != value )
                {
                    m_year = value;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "Year" );
                }
            }
        }

        /// <summary>
        /// General note
        /// </summary>
        public byte GeneralNote
        {
            get { return m_note; }
            set
            {
                if( m_note != value )
                {
                    m_note = value;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "GeneralNote" );
                }
            }
        }

        /// <summary>
        /// Get or Set the buyPrice of the parcel.
        /// </summary>
        public float BuyPrice
        {
            get { return m_buyPrice; }
            set
            {
                if( m_buyPrice != value )
                {
                    m_buyPrice = value;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "BuyPrice" );
                }
            }
        }

        /// <summary>
        /// Get or Set the evaluatePrice of the parcel.
        /// </summary>
        public float EvaluatePrice
        {
            get { return m_evaluatePrice; }
            set
            {
                if( m_evaluatePrice != value )
                {
                    m_evaluatePrice = value;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "EvaluatePrice" );
                }
            }
        }

        /// <summary>
        /// Get or Set the degree of the parcel.
        /// </summary>
        public float Degree
        {
            get { return m_degree; }
            set
            {
                if( m_degree != value )
                {
                    m_degree = value;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "Degree" );
                }
            }
        }

        /// <summary>
        /// Get or Set the Consume Min of the parcel.
        /// </summary>
        public ushort ConsumeMin
        {
            get { return m_consumeMin; }
            set
            {
                if( m_consumeMin != value )
                {
                    m_consumeMin = value;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "ConsumeMin" );
                }
            }
        }

        /// <summary>
        /// Get or Set the Consume Max of the parcel.
        /// </summary>
        public ushort ConsumeMax
        {
            get { return m_consumeMax; }
            set
            {
                if( m_consumeMax != value )
                {
                    m_consumeMax = value;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "ConsumeMax" );
                }
            }
        }

        /// <summary>
        /// Get or Set the Best Min of the parcel.
        /// </summary>
        public ushort BestMin
        {
            get { return m_bestMin; }
            set
            {
                if( m_bestMin != value )
                {
                    m_bestMin = value;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "BestMin" );
                }
            }
        }

        /// <summary>
        /// Get or Set the Best Max of the parcel.
        /// </summary>
        public ushort BestMax
        {
            get { return m_bestMax; }
            set
            {
                if( m_bestMax != value )
                {
                    m_bestMax = value;
                    this.SetState( ObjectState.Update );
                    FirePropertyChange( "BestMax" );
                }
            }
        }

        #endregion

        #region BaseObject Members overload

        /// <summary>
        /// Return the abstract object type.
        /// </summary>
        public override ObjectType ObjectType
        {
            get { return ObjectType.Wine; }
        }
        /// <summary>
        /// The fields must be read in exactly the order and widths that Write uses, since each Get
        /// call advances the manager's position. Any change to one method has to be mirrored in the
        /// other and in Length.
        /// </summary>
        internal override bool Load( BytesManager manager )
        {
            base.Load( manager );
            m_ref = manager.GetString( 10 );
            m_name = manager.GetString( 60 );
            m_comment = manager.GetString( 200 );
            // Each date is stored as a 10-character string converted by DateTimeUtility.
            m_created = DateTimeUtility.Get( manager.GetString( 10 ) );
            m_update = DateTimeUtility.Get( manager.GetString( 10 ) );
            m_buyPrice = manager.GetFloat();
            m_evaluatePrice = manager.GetFloat();
            m_consumeMin = manager.GetShort();
            m_consumeMax = manager.GetShort();
            m_bestMin = manager.GetShort();
            m_bestMax = manager.GetShort();
            m_note = manager.GetByte();
            m_year = manager.GetShort();
            m_temperature = manager.GetByte();
            m_foodType = (FoodType)manager.GetByte();
            m_color = (ColorType)manager.GetByte();
            // Each uid takes exactly 4 characters, which matches the "0000" sentinel.
            m_appellationUid = manager.GetString( 4 );
            m_countryUid = manager.GetString( 4 );
            m_cepageUid = manager.GetString( 4 );
            m_areaUid = manager.GetString( 4 );
            m_bottleTypeUid = manager.GetString( 4 );
            m_classificationUid = manager.GetString( 4 );
            m_ownerUid = manager.GetString( 4 );
            m_imageUid = manager.GetString( 4 );
            m_categoryUid = manager.GetString( 4 );
            m_degree = manager.GetFloat();
            m_manualManagement = manager.GetBool();
            m_bottles = manager.GetShort();
            m_notation = (WineNotationType)manager.GetByte();

            m_temperatureMax = manager.GetByte();
            // A stored 1 is read as 0, so TemperatureMax never loads with the value 1.
            if( m_temperatureMax == 1 )
                m_temperatureMax = 0;
            return true;
        }
        internal override bool Write( BytesManager manager )
        {
            // The update time is stamped before the base record and fields are written, so the
            // record carries the time of this write.
            m_update = DateTime.Now;
            base.Write( manager );
            // PadRight fills the strings to the fixed widths that Load reads; it only lengthens a
            // string, so the 10, 60 and 200 limits from the setters keep the widths exact.
            manager.Write( m_ref.PadRight( 10, ' ' ) );
            manager.Write( m_name.PadRight( 60, ' ' ) );
            manager.Write( m_comment.PadRight( 200, ' ' ) );
            manager.Write( DateTimeUtility.Get( m_created ) );
            manager.Write( DateTimeUtility.Get( m_update ) );
            manager.Write( m_buyPrice );
            manager.Write( m_evaluatePrice );
            manager.Write( m_consumeMin );
            manager.Write( m_consumeMax );
            manager.Write( m_bestMin );
            manager.Write( m_bestMax );
            manager.Write( m_note );
            manager.Write( m_year );
            manager.Write( m_temperature );
            manager.Write( (byte)m_foodType );
            manager.Write( (byte)m_color );
            // The uids are written without padding, so each one must already be exactly 4
            // characters for Load to stay aligned.
            manager.Write( m_appellationUid );
            manager.Write( m_countryUid );
            manager.Write( m_cepageUid );
            manager.Write( m_areaUid );
            manager.Write( m_bottleTypeUid );
            manager.Write( m_classificationUid );
            manager.Write( m_ownerUid );
            manager.Write( m_imageUid );
            manager.Write( m_categoryUid );
            manager.Write( m_degree );
            manager.Write( m_manualManagement );
            manager.Write( m_bottles );
            manager.Write( (byte)m_notation );
            manager.Write( m_temperatureMax );
            // This trailing byte, always 1 as far as this class goes, follows TemperatureMax in
            // the record.
            manager.Write( reserveForUse4 );// @warning
            return true;
        }

        public override ushort Length	// @warning OUTCH2 old -> OUTCH
        {
            // 358 matches the fields written if a character, byte or bool takes one byte, a short
            // two and a float four: 270 for the strings, 20 for the dates, 16 for the four floats,
            // 10 for the five shorts, 36 for the nine uids, and 6 single bytes.
            get { return (ushort)( base.Length + 358 ); }
        }

        #endregion

        #region Members

        public void ClearAdditionalResources()
        {
        }

        /// <summary>
        /// The cached child collections are dropped so that the next read of Purchases, Notes or
        /// Assemblies reloads them from Cellar and sorts them again.
        /// </summary>
        public void Refresh()
        {
            if( m_purchases != null )
            {
                m_purchases = null;
            }
            if( m_notes != null )
            {
                m_notes = null;
            }
            if( m_assemblies != null )
            {
                m_assemblies = null;
            }
        }

        /// <summary>
        /// Create a backup of editable properties
        /// </summary>
        public void CreateBackupPoint()
        {
            // Any earlier backup point is replaced rather than merged.
            m_backup.Clear();
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties( this );
            // Each of the 28 names in backupProperties is looked up. A duplicate name would make
            // Hashtable.Add throw.
            for( int i = 0; i < backupProperties.Length; i++ )
            {
                // The lookup ignores case, and a name that matches no property is skipped.
                PropertyDescriptor descriptor = props.Find( backupProperties[i], true );
                if( descriptor != null )
                {
                    m_backup.Add( descriptor, descriptor.GetValue( this ) );
                }
            }
        }
        /// <summary>
        /// Restore the previous value for the editable properties
        /// </summary>
        public void RestoreBackupPoint()
        {
            // Without a backup point the method does nothing, and the work queues are left as they
            // are.
            if( m_backup.Count > 0 )
            {
                PropertyDescriptor descriptor = null;
                foreach( DictionaryEntry entry in m_backup )
                {
                    descriptor = (PropertyDescriptor)entry.Key;
                    // Values are restored through the public setters, so each change raises
                    // PropertyChanged and marks the wine as updated. Hashtable enumeration order
                    // is unspecified, so the properties are restored in no fixed order.
                    descriptor.SetValue( this, entry.Value );
                }
                m_backup.Clear();
                // Pending child edits queued since the backup are discarded. Reading each queue
                // property creates an empty queue if none exists yet.
                RackItemWorkqueue.Clear();
                PurchaseWorkqueue.Clear();
                NoteWorkqueue.Clear();
                AssemblyWorkqueue.Clear();
            }
        }

        /// <summary>
        /// The wine is saved first, then its cuvee. A deleted wine deletes a cuvee that was stored
        /// before, but skips a cuvee that was only created in memory.
        /// </summary>
        public override void Save()
        {
            base.Save();
            // Reading InternalCuvee creates a cuvee when there is none, so every save leaves the
            // wine with one.
            InternalCuvee.SetParent( this );
            if( State == ObjectState.Delete && InternalCuvee.State == ObjectState.New )
                return;
            else if( State == ObjectState.Delete && InternalCuvee.State != ObjectState.New )
            {
                InternalCuvee.SetState( ObjectState.Delete );
                InternalCuvee.Save();
            }
            else
                InternalCuvee.Save();
        }

        #endregion

        #region Grid Support
        /// <summary>
        /// Sums price times bottles over all purchases; for example, 12.5×6 and 10×3 give 75 + 30 =
        /// 105.
        /// </summary>
        public float Grid_TotalBuyPrice
        {
            get
            {
                float price = 0.0f;
                for( int i = 0; i < Purchases.Count; i++ )
                {
                    PurchaseSales ps = (PurchaseSales)Purchases[i];
                    price += ( ps.Price * ps.PurchaseBottles );
                }
                return price;
            }
        }
        /// <summary>
        /// Uses the same count rule as BottlesCount; for example, 20 × 6 bottles gives 120.
        /// </summary>
        public float Grid_TotalEvaluatePrice
        {
            get
            {
                if( m_manualManagement )
                {
                    return m_bottles * m_evaluatePrice;
                }
                return m_evaluatePrice * RackItems.Count;
            }
        }
        public int Grid_Bottles
        {
            get
            {
                return ManualManagement ? Bottles : RackItems.Count;
            }
        }

        /// <summary>
        /// With assemblies present it lists them as "percent% cepage" joined by ", ", such as "60%
        /// A, 40% B". Otherwise it shows the single Cepage.
        /// </summary>
        public string Grid_Cepage
        {
            get
            {
                if( Assemblies.Count > 0 )
                {
                    StringBuilder builder = new StringBuilder();
                    for( int i = 0; i < Assemblies.Count; i++ )
                    {
                        Assembly o = (Assembly)Assemblies[i];
                        builder.Append( o.Percent.ToString() + "% " + o.Cepage.ToString() );
                        if( i != Assemblies.Count - 1 )
                        {
                            builder.Append( ", " );
                        }
                    }
                    return builder.ToString();
                }
                return Cepage.ToString();
            }
        }

        public string Grid_RackItems
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                Rack rack = null;
                for( int i = 0; i < RackItems.Count; i++ )
                {
                    RackItem o = RackItems[i];
                    // A rack name is written only when the parent changes from the previous item,
                    // so items that are not grouped by rack repeat the rack name.
                    if( o.Parent != rack )
                    {
                        rack = o.Parent;
                        builder.Append( rack.Name + " : " );
                    }
                    builder.Append( o.GetLegend() + "  " );
                }
                if( builder.Length > 0 )
                {
                    // Only the last character is removed; for example, "A : x  " becomes "A : x ".
                    builder.Remove( builder.Length - 1, 1 );
                }
                return builder.ToString();
            }
        }
        #endregion

        #region Clear all data

        /// <summary>
        /// All children are removed first, then the wine itself is marked Delete and saved. Save
        /// then deletes a stored cuvee too.
        /// </summary>
        public void Delete()
        {
            // The loop relies on Consume taking the item out of RackItems; otherwise the count
            // would never reach zero.
            while( RackItems.Count > 0 )
            {
                RackItems[0].Consume();
            }
            // Each child is deleted and saved, then removed from the cached list, so index 0
            // always holds the next child.
            while( Purchases.Count > 0 )
            {
                PurchaseSales pc = (PurchaseSales)Purchases[0];
                pc.SetState( ObjectState.Delete );
                pc.Save();
                Purchases.Remove( pc );
            }
            while( Notes.Count > 0 )
            {
                Note pc = (Note)Notes[0];
                pc.SetState( ObjectState.Delete );
                pc.Save();
                Notes.Remove( pc );
            }
            while( Assemblies.Count > 0 )
            {
                Assembly pc = (Assembly)Assemblies[0];
                pc.SetState( ObjectState.Delete );
                pc.Save();
                Assemblies.Remove( pc );
            }
            this.SetState( ObjectState.Delete );
            this.Save();
        }
        #endregion

        #region Clone
        /// <summary>
        /// Creates a new wine through Cellar and copies the editable fields through the setters.
        /// Bottles, ManualManagement, the image, rack items, purchases and notes are not copied.
        /// Assemblies are copied as new Assembly objects queued as Add on the clone's
        /// AssemblyWorkqueue, so they are not saved here.
        /// </summary>
        public Wine Clone()
        {
            Wine newWine = (Wine)this.Cellar.CreateItem( ObjectType.Wine );
            newWine.Reference = this.Reference;
            newWine.Year = this.Year;
            newWine.GeneralNote = this.GeneralNote;
            newWine.Name = this.Name;
            newWine.Owner = this.Owner;
            newWine.Country = this.Country;
            newWine.Area = this.Area;
            newWine.Cepage = this.Cepage;
            newWine.Appellation = this.Appellation;
            newWine.Category = this.Category;
            newWine.WineColor = this.WineColor;
            newWine.Classification = this.Classification;
            newWine.BottleType = this.BottleType;
            newWine.BestMax = this.BestMax;
            newWine.BestMin = this.BestMin;
            newWine.ConsumeMin = this.ConsumeMin;
            newWine.ConsumeMax = this.ConsumeMax;
            newWine.BuyPrice = this.BuyPrice;
            newWine.EvaluatePrice = this.EvaluatePrice;
            newWine.Temperature = this.Temperature;
            newWine.TemperatureMax = this.TemperatureMax;
            newWine.Degree = this.Degree;
            newWine.Comment = this.Comment;
            newWine.Food = this.Food;
            newWine.Cuvee = this.Cuvee;
            newWine.Notation = this.Notation;
            for( int i = 0; i < Assemblies.Count; i++ )
            {
                Assembly ass = (Assembly)Cellar.CreateItem( ObjectType.Assembly );
                ass.Cepage = ( (Assembly)Assemblies[i] ).Cepage;
                ass.Percent = ( (Assembly)Assemblies[i] ).Percent;
                newWine.AssemblyWorkqueue.Set( WorkqueueItemType.Add, ass );
            }
            return newWine;
        }
        #endregion

        #region Private
        /// <summary>
        /// Static informations about the editable properties
        /// fo backup management
        /// </summary>
        private static string[] backupProperties = { "Name", "Comment", "Reference", "Temperature", "Year", "BestMax", "BestMin", "ConsumeMin", "ConsumeMax", "EvaluatePrice", "Degree",
            "BuyPrice", "Appellation", "Area", "BottleType", "Category", "WineColor", "Classification", "Cepage", "Country", "Owner", "GeneralNote",  "Food", "Cuvee", "Bottles", "ManualManagement", "Notation", "TemperatureMax"};
        #endregion
    }
}
