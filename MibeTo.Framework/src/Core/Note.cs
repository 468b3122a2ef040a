/*
 * Holds one tasting note for a wine: three byte scores with their comments, several free-text
 * fields, a set of enum ratings, four coordinate bytes and a link to a wine kept only as its uid
 * string. Each public setter stores its value and marks the note for update through SetState.
 * Write and Load turn the note into and out of a fixed-width record through a BytesManager, using
 * one field order that both must keep. The wine is looked up in the Cellar on each read of Wine,
 * and Clone builds a new note through the Cellar and copies the values across.
 */
#region Usings
using System;
using MibeTo.Framework.Interface;
using MibeTo.Framework.Manager;
#endregion

namespace MibeTo.Framework.Core
{

#region Delegate
#endregion

#region Flags
#endregion

#region Enum
#endregion

#region Note
//============================================================================
// Note
//============================================================================
/// <summary>
/// Summary description for Note.
/// </summary>
public class Note:BaseObject,IIndexContainer
{
	// Attributes
	private	string m_wineUid = "0000";
	/// <summary>
	/// Both times start at construction time; Load replaces them with the stored values, and Clone
	/// copies them, so a copy keeps the source's dates.
	/// </summary>
	private	DateTime m_creationTime = DateTime.Now;
	private	DateTime m_updatedTime = DateTime.Now;
	private	string m_name = string.Empty;
	private	string m_tastingWith = string.Empty;
    private string m_comment = string.Empty;
    
    // notes visual	
	private byte		m_visualNote = 1;	
    private string		m_visualComment = string.Empty;
    
    // note olfactive
    private byte		m_olfactiveNote = 1;	
    private string		m_olfactiveComment = string.Empty;
	
    // note gustative
	private byte		m_gustatoryNote = 1;	
    private string		m_gustatoryComment = string.Empty;
    private	string		m_gustatoryComment2 = string.Empty;

    // folowing day
    private	string		m_followingDay = string.Empty;
    
    // Index
	private	byte		m_pai = 0;
    
    // page 3
	private string      m_components = string.Empty;

    /// <summary>
    /// Write stores each of these enum fields as one byte and Load casts it back, so their values
    /// must fit in a byte; a byte that names no defined member still loads, since an enum cast does
    /// not check it.
    /// </summary>
    private CarafageType            m_carafage = CarafageType.Zero;
    private VisualIntensityType     m_visualIntensity = VisualIntensityType.None;
    private VisualColorType         m_visualColor = VisualColorType.None;
    private OlfactiveIntensityType  m_olfactiveIntensity = OlfactiveIntensityType.None;
    private MatterType              m_matter = MatterType.None;
    private HarmonizeType           m_harmonize = HarmonizeType.None;
    private AromaticType            m_aromatic = AromaticType.None;
    private AromaticType            m_finalAromatic = AromaticType.None;
    private DominantType            m_dominant = DominantType.None;
    private SkeletonType            m_skeleton = SkeletonType.None;
    private ComplexityType          m_complexity = ComplexityType.None;
    private OlfDominantType         m_olfDominant = OlfDominantType.None;

    /// <summary>
    /// Four plain bytes, 0 to 255, written and read in this order right after the enum bytes.
    /// </summary>
    private byte    m_redX = 0;
    private byte    m_redY = 0;
    private byte    m_whiteX = 0;
    private byte    m_whiteY = 0;

    /// <summary>
    /// No property here exposes these five bytes. Write and Load carry them so the record keeps its
    /// width, and Clone does not copy them, so a clone holds the default 1.
    /// </summary>
    private byte    reserveForUse2 = 1;
    private byte    reserveForUse3 = 1;
    private byte    reserveForUse4 = 1;
    private byte    reserveForUse5 = 1;
    private byte    reserveForUse6 = 1;

    // constructor
    internal Note()
    {

    }

    // properties
    public byte Average
    {
        get
        {
            // The bytes are added as int, so the sum of at most 765 cannot overflow; dividing by
            // 3D gives a double that Convert.ToByte rounds to the nearest whole number. For scores
            // 1, 2 and 2 the sum is 5, 5/3 is about 1.67 and the result is 2; for 1, 1 and 2 it is
            // about 1.33 and the result is 1.
            return System.Convert.ToByte((m_gustatoryNote + m_visualNote + m_olfactiveNote)/3D);
        }
    }

    public byte RedXCoordinate
    {
        get
        {
            return m_redX;
        }
        set
        {
            m_redX = value;
            // Like every other setter in this class except Notation, this marks the note for
            // update even when the value is unchanged.
            SetState(ObjectState.Update);
        }
    }
    public byte RedYCoordinate
    {
        get
        {
            return m_redY;
        }
        set
        {
            m_redY = value;
            SetState(ObjectState.Update);
        }
    }

    public byte WhiteXCoordinate
    {
        get
        {
            return m_whiteX;
        }
        set
        {
            m_whiteX = value;
            SetState(ObjectState.Update);
        }
    }
    public byte WhiteYCoordinate
    {
        get
        {
            return m_whiteY;
        }
        set
        {
            m_whiteY = value;
            SetState(ObjectState.Update);
        }
    }


    public AromaticType FinalAromatic
    {
        get
        {
            return m_finalAromatic;
        }
        set
        {
            m_finalAromatic = value;
            SetState(ObjectState.Update);
        }
    }
    public OlfDominantType OlfDominant
    {
        get
        {
            return m_olfDominant;
        }
        set
        {
            m_olfDominant = value;
            SetState(ObjectState.Update);
        }
    }
    public ComplexityType Complexity
    {
        get
        {
            return m_complexity;
        }
        set
        {
            m_complexity = value;
            SetState(ObjectState.Update);
        }
    }
    public SkeletonType Skeleton
    {
        get
        {
            return m_skeleton;
        }
        set
        {
            m_skeleton = value;
            SetState(ObjectState.Update);
        }
    }
    public DominantType Dominant
    {
        get
        {
            return m_dominant;
        }
        set
        {
            m_dominant = value;
            SetState(ObjectState.Update);
        }
    }
    public AromaticType Aromatic
    {
        get
        {
            return m_aromatic;
        }
        set
        {
            m_aromatic = value;
            SetState(ObjectState.Update);
        }
    }
    public HarmonizeType Harmonize
    {
        get
        {
            return m_harmonize;
        }
        set
        {
            m_harmonize = value;
            SetState(ObjectState.Update);
        }
    }
    public MatterType Matter
    {
        get
        {
            return m_matter;
        }
        set
        {
            m_matter = value;
            SetState(ObjectState.Update);
        }
    }


    public string Components
    {
        get
        {
            return m_components;
        }
        set
        {
            // Each text setter passes its field's record width to Utils.EnsureString: 30 for Name,
            // 100 for FollowingDay and 200 for the others. These are the same widths that Write
            // pads to and Load reads back.
            m_components = Utils.EnsureString(value,200);
            SetState(ObjectState.Update);
        }
    }

    public	string Comment
    {
        get
        {
            return m_comment;
        }
        set
        {
            m_comment = Utils.EnsureString(value,200);
            SetState(ObjectState.Update);
        }
    }

    public DateTime CreationTime
    {
        get
        {
            return m_creationTime;
        }
        set
        {
            m_creationTime = value;
            SetState(ObjectState.Update);
        }
    }
    public DateTime UpdatedTime
    {
        get
        {
            return m_updatedTime;
        }
        set
        {
            m_updatedTime = value;
            SetState(ObjectState.Update);
        }
    }


	public OlfactiveIntensityType OlfactiveIntensity 
	{
		get 
		{
			return m_olfactiveIntensity;
		}
		set 
		{ 
			m_olfactiveIntensity = value;
			SetState(ObjectState.Update);
		}
	}

	public VisualColorType VisualColor
	{
		get 
		{
			return m_visualColor;
		}
		set 
		{ 
			m_visualColor = value;
			SetState(ObjectState.Update);
		}
	}

	public VisualIntensityType VisualIntensity
	{
		get 
		{
			return m_visualIntensity;
		}
		set 
		{ 
			m_visualIntensity = value;
			SetState(ObjectState.Update);
		}
	}

	public	CarafageType Carafage
	{
        get
        {
            return m_carafage;
        }
        set
        {
            m_carafage = value;
            SetState(ObjectState.Update);
        }
	}



    public Wine Wine
    {
        get
        {
            // The stored uid "0000" means no wine, so the getter returns null without a lookup.
            // Any other uid is looked up in the Cellar under the Wine object type on every read,
            // and nothing is cached.
            if(m_wineUid == "0000")
            {
                return null;
            }
            Wine w = (Wine) Cellar.Get((ushort)ObjectType.Wine,m_wineUid);
            return w;
        }
        set
        {
            // A null wine stores the "0000" sentinel, so ForeignKey and Write then carry that
            // value.
            if(value == null)
            {
                m_wineUid = "0000";
            }
            else
            {
                m_wineUid = value.SystemUID;
            }
            SetState(ObjectState.Update);
        }
    
    }


	public string FollowingDay
	{
		get
		{
			return m_followingDay;
		}
		set
		{
			m_followingDay = Utils.EnsureString(value,100);
			SetState(ObjectState.Update);
		}
	}
    
	public byte Pai
	{
		get
		{
			return m_pai;
		}
		set
		{
			m_pai = value;
			SetState(ObjectState.Update);
		}
	}

	public void SendToDeleteQueue()
	{
		// Only changes the state. NoteWorkqueue.Apply calls this and then Save for each note it
		// removes.
		this.SetState(ObjectState.Delete);
	}


	public string Name
	{
        get
        {
            return m_name;
        }
        set
        {
            m_name = Utils.EnsureString(value,30);
            SetState(ObjectState.Update);
        }
	}

	public string TastingWith
	{
		get
		{
			return m_tastingWith;
		}
		set
		{
			m_tastingWith = Utils.EnsureString(value,200);
			SetState(ObjectState.Update);
		}
	}

    public string VisualComment
    {
        get
        {
            return m_visualComment;
        }
        set
        {
            m_visualComment	= Utils.EnsureString(value,200);		
            SetState(ObjectState.Update);
        }
    }
    
    public string OlfactiveComment
    {
        get
        {
            return m_olfactiveComment;
        }
        set
        {
            m_olfactiveComment	= Utils.EnsureString(value,200);		
            SetState(ObjectState.Update);
        }
    }	
    
    public	string GustatoryComment
	{
        get
        {
            return m_gustatoryComment;
        }
        set
        {
            m_gustatoryComment	= Utils.EnsureString(value,200);	
            SetState(ObjectState.Update);
        }
	}	

    public	string GustatoryComment2
	{
        get
        {
            return m_gustatoryComment2;
        }
        set
        {
            m_gustatoryComment2	= Utils.EnsureString(value,200);	
            SetState(ObjectState.Update);
        }
	}	


    public byte GustatoryNote
    {
        get
        {
            return m_gustatoryNote;
        }
        set
        {
            m_gustatoryNote = value;
            SetState(ObjectState.Update);
        }
    }

    public byte OlfactiveNote
    {
        get
        {
            return m_olfactiveNote;
        }
        set
        {
            m_olfactiveNote = value;
            SetState(ObjectState.Update);
        }
    }	

    public byte VisualNote
    {
        get
        {
            return m_visualNote;
        }
        set
        {
            m_visualNote = value;
            SetState(ObjectState.Update);
        }
    }	
    
	public override ObjectType ObjectType
	{
		get 
		{
			return ObjectType.Note;
		}
	}
	public override ushort Length
	{
		get 
		{
			// 1580 is the sum of the widths Load reads after the base part: 4 for the wine uid, 10
			// and 10 for the two times, 30 for the name, seven 200-wide texts (1400), 100 for the
			// following day, 3 score bytes, Pai, 12 enum bytes, 4 coordinates, Notation and 5
			// reserve bytes. A field added to Write and Load must be added here too.
			return (ushort)(base.Length + 1580);
		}
	}
	/// <summary>
	/// The base part goes first, then the fields in a fixed order that Load reads in the same
	/// order, so moving or resizing one field shifts every later one. Strings are padded with
	/// spaces to their slot width; PadRight never shortens a string.
	/// </summary>
	internal override	bool Write(BytesManager manager)
	{
		base.Write(manager);
		// The uid is written without padding, while Load reads back exactly 4 characters. The
		// layout therefore lines up only when the uid is 4 characters long, as the "0000" sentinel
		// is.
		manager.Write(m_wineUid);
		manager.Write(DateTimeUtility.Get(m_creationTime));
		manager.Write(DateTimeUtility.Get(m_updatedTime));
		manager.Write(m_name.PadRight(30,' '));
		manager.Write(m_tastingWith.PadRight(200,' '));
		manager.Write(m_comment.PadRight(200,' '));

        // note visuel
		manager.Write(m_visualNote);	
		manager.Write(m_visualComment.PadRight(200,' '));
		
        // note olfactive
        manager.Write(m_olfactiveNote);				
		manager.Write(m_olfactiveComment.PadRight(200,' '));
		
        // note gustative
		manager.Write(m_gustatoryNote);				
		manager.Write(m_gustatoryComment.PadRight(200,' '));
		manager.Write(m_gustatoryComment2.PadRight(200,' '));
		
        // following day
        manager.Write(m_followingDay.PadRight(100,' '));

        // index
		manager.Write(m_pai);

        // page 3

        manager.Write(m_components.PadRight(200,' '));
        manager.Write((byte)m_carafage);
        manager.Write((byte)m_visualIntensity);
        manager.Write((byte)m_visualColor);
        manager.Write((byte)m_olfactiveIntensity);
        manager.Write((byte)m_matter);
        manager.Write((byte)m_harmonize);
        manager.Write((byte)m_aromatic);
        manager.Write((byte)m_finalAromatic);
        manager.Write((byte)m_dominant);
        manager.Write((byte)m_skeleton);
        manager.Write((byte)m_complexity);
        manager.Write((byte)m_olfDominant);
        manager.Write(m_redX);
        manager.Write(m_redY);
        manager.Write(m_whiteX);
        manager.Write(m_whiteY);
        // Notation goes after the coordinates and before the reserve bytes, even though its field
        // is declared further down; Load reads it at the same point.
        manager.Write((byte)m_notation);
        manager.Write(reserveForUse2);
        manager.Write(reserveForUse3);
        manager.Write(reserveForUse4);
        manager.Write(reserveForUse5);
        manager.Write(reserveForUse6);
		return true;
	}

	/// <summary>
	/// Reads the base part, then each field in exactly Write's order and widths. Values are
	/// assigned straight to the fields, so neither the text setters nor SetState run, and loading
	/// does not mark the note for update.
	/// </summary>
	internal override	bool Load(BytesManager manager)
	{
		base.Load(manager);
		m_wineUid = manager.GetString(4);
		// Each time is read as 10 characters and converted back with DateTimeUtility.Get.
		m_creationTime = DateTimeUtility.Get(manager.GetString(10));
		m_updatedTime = DateTimeUtility.Get(manager.GetString(10));
		m_name = manager.GetString(30);
		m_tastingWith = manager.GetString(200);
        m_comment = manager.GetString(200);

        // note visuel
		m_visualNote = manager.GetByte();	
		m_visualComment = manager.GetString(200);
		
        // note olfactive
        m_olfactiveNote = manager.GetByte();				
		m_olfactiveComment = manager.GetString(200);
		
        // note gustative
		m_gustatoryNote = manager.GetByte();				
		m_gustatoryComment = manager.GetString(200);
		m_gustatoryComment2 = manager.GetString(200);
		
        // following day
        m_followingDay = manager.GetString(100);

        // index
		m_pai = manager.GetByte();

        // page 3
        
        m_components = manager.GetString(200);
        m_carafage = (CarafageType) manager.GetByte();
        m_visualIntensity = (VisualIntensityType) manager.GetByte();
        m_visualColor = (VisualColorType) manager.GetByte();
        m_olfactiveIntensity = (OlfactiveIntensityType) manager.GetByte();
        m_matter = (MatterType) manager.GetByte();
        m_harmonize = (HarmonizeType) manager.GetByte();
        m_aromatic = (AromaticType) manager.GetByte();
        m_finalAromatic = (AromaticType) manager.GetByte();
        m_dominant = (DominantType) manager.GetByte();
        m_skeleton = (SkeletonType) manager.GetByte();
        m_complexity = (ComplexityType) manager.GetByte();
        m_olfDominant = (OlfDominantType) manager.GetByte();
        m_redX = manager.GetByte();
        m_redY = manager.GetByte();
        m_whiteX = manager.GetByte();
        m_whiteY = manager.GetByte();
        m_notation = (NotationType) manager.GetByte();
        reserveForUse2 = manager.GetByte();
        reserveForUse3 = manager.GetByte();
        reserveForUse4 = manager.GetByte();
        reserveForUse5 = manager.GetByte();
        reserveForUse6 = manager.GetByte();

		return true;
	}

    private NotationType m_notation = NotationType.Star;

    public NotationType Notation
    {
        get
        {
            return m_notation;
        }
        set
        {
            // Unlike the other setters, this one marks the note for update only when the value
            // actually changes, so assigning the current value leaves the state as it was.
            if(m_notation != value)
            {
                m_notation = value;
                SetState(ObjectState.Update);
            }
        }
    }

    public string ForeignKey
    {
        get
        {
            // Gives the raw stored uid, "0000" when no wine is set, without the Cellar lookup that
            // Wine does.
            return m_wineUid;
        }
    }

    /// <summary>
    /// Creates the copy through Cellar.CreateItem and copies each value through the public setters,
    /// so the copy ends up marked for update and its text values pass through Utils.EnsureString
    /// again. The wine link goes through the Wine getter and setter, which means a Cellar lookup
    /// followed by storing that wine's SystemUID.
    /// </summary>
    public Note Clone()
    {
        Note n = (Note) Cellar.CreateItem(ObjectType.Note);
        n.Wine = this.Wine;
        n.Aromatic = Aromatic;
        n.Carafage = Carafage;
        n.Comment = Comment;
        n.Complexity = Complexity;
        n.Components = Components;
        n.Dominant = Dominant;
        n.FinalAromatic = FinalAromatic;
        n.FollowingDay = FollowingDay;
        n.GustatoryComment = GustatoryComment;
        n.GustatoryComment2 = GustatoryComment2;
        n.GustatoryNote = GustatoryNote;
        n.Harmonize = Harmonize;
        n.Matter = Matter;
        n.Name = Name;
        n.OlfactiveComment = OlfactiveComment;
        n.OlfactiveIntensity = OlfactiveIntensity;
        n.OlfactiveNote = OlfactiveNote;
        n.OlfDominant = OlfDominant;
        n.Pai = Pai;
        n.Skeleton = Skeleton;
        n.TastingWith = TastingWith;
        n.VisualColor = VisualColor;
        n.VisualComment = VisualComment;
        n.VisualIntensity = VisualIntensity;
        n.VisualNote = VisualNote;
        n.RedXCoordinate = RedXCoordinate;
        n.RedYCoordinate = RedYCoordinate;
        n.WhiteXCoordinate = WhiteXCoordinate;
        n.WhiteYCoordinate = WhiteYCoordinate;
        n.UpdatedTime = UpdatedTime;
        n.CreationTime = CreationTime;
        n.Notation = Notation;
        return n;
    }



}
#endregion
}
