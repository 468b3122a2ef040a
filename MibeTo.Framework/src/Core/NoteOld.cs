/*
 * NoteOld holds one tasting note in a fixed-width byte layout: a wine uid, a date, a name, three
 * scores with their comments, and thirteen single-byte enum traits. Each public setter stores its
 * value, clipping text to the width Write pads it to, and calls SetState(ObjectState.Update).
 * SetParent and VolatileUid change fields without marking the note. Write and Load pass through a
 * shared BytesManager in the same field order after the base record, and Length gives the byte
 * count Write emits. NoteComparer, at the end, orders Note objects, not NoteOld ones, by creation
 * time, newest first.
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

#region NoteOld
//============================================================================
// NoteOld
//============================================================================
/// <summary>
/// Summary description for NoteOld.
/// </summary>
public class NoteOld:BaseObject,IIndexContainer
{
	// Attributes
	private	string m_wineUid = string.Empty;
	/// <summary>
	/// Held only in memory: it is neither written nor read with the record.
	/// </summary>
	private	string m_volatileUid = string.Empty;

	/// <summary>
	/// Defaults to construction time; a loaded note takes its stored date instead, because Load
	/// assigns the field directly.
	/// </summary>
	private	DateTime m_creationDate = DateTime.Now;
	private	string m_name = string.Empty;
	private	string m_tastingWith = string.Empty;
	/// <summary>
	/// All thirteen traits start as Undefine; Write casts each to a byte and Load casts it back, so
	/// their enum values must fit in 0 to 255.
	/// </summary>
	private	SavourType m_savourType = SavourType.Undefine;
	private	LimpidityType m_limpidityType = LimpidityType.Undefine;
	private	ViscosityType m_viscosityType = ViscosityType.Undefine;
	private	WrapType m_wrapType = WrapType.Undefine;
	private	EffervescenceType m_effervescenceType = EffervescenceType.Undefine;
	private	AromaticFlavourType m_aromaticFlavourType = AromaticFlavourType.Undefine;
	private	AlcoholicStrengthType m_alcoholicStrengthType = AlcoholicStrengthType.Undefine;
	private	SugarHighContentType m_sugarHighContentType = SugarHighContentType.Undefine;
	private	AcidityType m_acidityType = AcidityType.Undefine;
	private	TaninType m_taninType = TaninType.Undefine;
	private	AgeType m_ageType = AgeType.Undefine;
	private	TeinteType m_teinteType = TeinteType.Undefine;
	private	HarmonyType	m_harmonyType = HarmonyType.Undefine;

	// notes visual	
	private byte		m_visualNote = 1;	
    private string		m_visualComment = string.Empty;
	// note olfactive
    private byte		m_olfactiveNote = 1;	
    private string		m_olfactiveComment = string.Empty;
	
	// note gustative
	private byte		m_gustatoryNote = 1;	
    private string		m_gustatoryComment = string.Empty;

    // constructor
    internal NoteOld()
    {
    }

	public void SetParent(Wine w)
	{
		// The wine is attached only once, and only when it is not new, since a new wine may not
		// yet hold its final system uid.
		if(m_wineUid ==string.Empty && w!=null && w.State!=ObjectState.New)
		{
			// No SetState call follows, so attaching a wine alone does not mark the note updated;
			// a null wine leaves the uid empty.
			m_wineUid = w.SystemUID;	
		}
	}
	public	string Name
	{
		get
		{
			return m_name;
		}
		set
		{
			// Clipped to 30 characters, the width Write pads the name to, so the padded field
			// fills exactly its slot.
			m_name = Utils.EnsureString(value,30);
			SetState(ObjectState.Update);
		}
	}
	public	string TastingWith
	{
		get
		{
			return m_tastingWith;
		}
		set
		{
			// 250 matches the slot Write pads this text to; the three comment setters below clip
			// to the same width.
			m_tastingWith = Utils.EnsureString(value,250);
			SetState(ObjectState.Update);
		}
	}
	public	DateTime Date
	{
		get
		{
			return m_creationDate;
		}
		set
		{
			// Setting the date marks the note updated, while Load bypasses this setter and writes
			// the field directly.
			m_creationDate = value;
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
			m_gustatoryComment	= Utils.EnsureString(value,250);		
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
	public	string VisualComment
	{
		get
		{
			return m_visualComment;
		}
		set
		{
			m_visualComment	= Utils.EnsureString(value,250);		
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
	public	string OlfactiveComment
	{
		get
		{
			return m_olfactiveComment;
		}
		set
		{
			m_olfactiveComment	= Utils.EnsureString(value,250);		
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
	internal	string VolatileUid
	{
		get
		{
			return m_volatileUid;
		}
		set
		{
			// No SetState call here: this uid is never stored with the record, so changing it
			// gives the note nothing new to save.
			m_volatileUid = value;
		}
	}

	public TeinteType Teinte
	{
		get
		{
			return m_teinteType;
		}
		set
		{
			m_teinteType = value;
			SetState(ObjectState.Update);	
		}
	}
	public HarmonyType Harmony
	{
		get
		{
			return m_harmonyType;
		}
		set
		{
			m_harmonyType = value;
			SetState(ObjectState.Update);	
		}
	}
	public	AgeType Age
	{
		get
		{
			return m_ageType;
		}
		set
		{
			m_ageType = value;
			SetState(ObjectState.Update);	
		}
	}
	public	TaninType Tanin
	{
		get
		{
			return m_taninType;
		}
		set
		{
			m_taninType = value;
			SetState(ObjectState.Update);	
		}
	}
	public	AcidityType Acidity
	{
		get
		{
			return m_acidityType;
		}
		set
		{
			m_acidityType = value;
			SetState(ObjectState.Update);	
		}
	}
	public	SugarHighContentType SugarHighContent
	{
		get
		{
			return m_sugarHighContentType;
		}
		set
		{
			m_sugarHighContentType = value;
			SetState(ObjectState.Update);	
		}
	}
	public	AlcoholicStrengthType AlcoholicStrength
	{
		get
		{
			return m_alcoholicStrengthType;
		}
		set
		{
			m_alcoholicStrengthType = value;
			SetState(ObjectState.Update);	
		}
	}
	public	WrapType Wrap
	{
		get
		{
			return m_wrapType;
		}
		set
		{
			m_wrapType = value;
			SetState(ObjectState.Update);	
		}
	}
	public	AromaticFlavourType AromaticFlavour
	{
		get
		{
			return m_aromaticFlavourType;
		}
		set
		{
			m_aromaticFlavourType = value;
			SetState(ObjectState.Update);	
		}
	}
	public	EffervescenceType Effervescence
	{
		get
		{
			return m_effervescenceType;
		}
		set
		{
			m_effervescenceType = value;
			SetState(ObjectState.Update);	
		}
	}
	public	SavourType Savour
	{
		get
		{
			return m_savourType;
		}
		set
		{
			m_savourType = value;
			SetState(ObjectState.Update);	
		}
	}
	public	LimpidityType Limpidity
	{
		get
		{
			return m_limpidityType;
		}
		set
		{
			m_limpidityType = value;
			SetState(ObjectState.Update);	
		}
	}
	public	ViscosityType Viscosity
	{
		get
		{
			return m_viscosityType;
		}
		set
		{
			m_viscosityType = value;
			SetState(ObjectState.Update);	
		}
	}

	
	/// <summary>
	/// Reports the same type as Note, so the object type alone does not tell the two record layouts
	/// apart.
	/// </summary>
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
			// 1070 bytes follow the base record: 4 uid, 10 date, 30 name, 4x250 texts, 3 score
			// bytes, 13 enum bytes, 10 zero bytes = 1070.
			return (ushort)(base.Length + 1070);
		}
	}

	/// <summary>
	/// Every field goes out at a fixed width, 4 for the uid, 10 for the date, 30 for the name, 250
	/// per text and one byte per score and trait, so Load can read it back by length alone.
	/// </summary>
	internal override	bool Write(BytesManager manager)
	{
		base.Write(manager);
		// Here the uid is padded to 4 so a short or empty uid still fills its slot.
		manager.Write(m_wineUid.PadRight(4,' '));
		manager.Write(DateTimeUtility.Get(m_creationDate));
		manager.Write(m_name.PadRight(30,' '));
		manager.Write(m_tastingWith.PadRight(250,' '));
		manager.Write(m_visualNote);	
		manager.Write(m_visualComment.PadRight(250,' '));
		// In this older layout the taste score comes before the smell score, unlike Note.
		manager.Write(m_gustatoryNote);				
		manager.Write(m_gustatoryComment.PadRight(250,' '));
		manager.Write(m_olfactiveNote);				
		manager.Write(m_olfactiveComment.PadRight(250,' '));
		// The traits go out from viscosity to acidity, not in the order the fields are declared;
		// Load reads them in this same order, so both lists must change together.
		manager.Write((byte)m_viscosityType);
		manager.Write((byte)m_wrapType);
		manager.Write((byte)m_teinteType);
		manager.Write((byte)m_taninType);
		manager.Write((byte)m_sugarHighContentType);
		manager.Write((byte)m_savourType);
		manager.Write((byte)m_limpidityType);
		manager.Write((byte)m_harmonyType);
		manager.Write((byte)m_effervescenceType);
		manager.Write((byte)m_aromaticFlavourType);
		manager.Write((byte)m_alcoholicStrengthType);
		manager.Write((byte)m_ageType);
		manager.Write((byte)m_acidityType);
		// Ten zero bytes fill out the record; Load never reads them, so they trail at the end of
		// each record.
		manager.Write((byte)0);
		manager.Write((byte)0);
		manager.Write((byte)0);
		manager.Write((byte)0);
		manager.Write((byte)0);
		manager.Write((byte)0);
		manager.Write((byte)0);
		manager.Write((byte)0);
		manager.Write((byte)0);
		manager.Write((byte)0);
		return true;
	}
	/// <summary>
	/// Reads the same fields as Write in the same order but stops after the last trait byte, 10
	/// bytes short of Length.
	/// </summary>
	internal override	bool Load(BytesManager manager)
	{
		base.Load(manager);
		// Load replaces the uid, so a later SetParent attaches a wine only if the stored uid reads
		// back as an empty string.
		m_wineUid = manager.GetString(4);
		m_creationDate = DateTimeUtility.Get(manager.GetString(10));
		m_name = manager.GetString(30);
		m_tastingWith = manager.GetString(250);
		m_visualNote = manager.GetByte();	
		m_visualComment = manager.GetString(250);
		m_gustatoryNote = manager.GetByte();				
		m_gustatoryComment = manager.GetString(250);
		m_olfactiveNote = manager.GetByte();				
		m_olfactiveComment = manager.GetString(250);
		m_viscosityType = (ViscosityType) manager.GetByte();
		m_wrapType = (WrapType) manager.GetByte();
		m_teinteType = (TeinteType) manager.GetByte();
		m_taninType = (TaninType) manager.GetByte();
		m_sugarHighContentType = (SugarHighContentType) manager.GetByte();
		m_savourType = (SavourType) manager.GetByte();
		m_limpidityType = (LimpidityType) manager.GetByte();
		m_harmonyType = (HarmonyType) manager.GetByte();
		m_effervescenceType = (EffervescenceType) manager.GetByte();
		m_aromaticFlavourType = (AromaticFlavourType) manager.GetByte();
		m_alcoholicStrengthType = (AlcoholicStrengthType) manager.GetByte();
		m_ageType = (AgeType) manager.GetByte();
		m_acidityType = (AcidityType) manager.GetByte();
		return true;
	}

    /// <summary>
    /// Empty until SetParent or Load sets the uid; after Load it holds the 4 characters stored in
    /// the record.
    /// </summary>
    public string ForeignKey
    {
        get
        {
            return m_wineUid;
        }
    }
}
#endregion

#region Comparer
/// <summary>
/// Summary description for NoteComparer.
/// </summary>
public class NoteComparer: System.Collections.IComparer  
{
	/// <summary>
	/// Returns a negative number when x is newer: x created today and y yesterday gives
	/// y.CreationTime.CompareTo(x.CreationTime) below zero, so x sorts ahead.
	/// </summary>
	public int Compare( object x , object y )
	{
		// Both arguments must be Note instances; any other type, NoteOld included, makes this cast
		// throw InvalidCastException, and a null argument throws when CreationTime is read.
		Note gx = (Note) x;
		Note gy = (Note) y;

		// Arguments are swapped so the sort puts the newest creation time first.
		return gy.CreationTime.CompareTo(gx.CreationTime);
	}
}
#endregion
}
