/*
 * Typed list of guest items built on ArrayList. Add returns the stored item, so Add() yields a new
 * guest already placed at the end of the list.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;

namespace MibeTo.Framework.VinoXml
{
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[Serializable()]
	public class guestCollection : ArrayList
	{
		public guest Add(guest obj)
		{
		    base.Add(obj);
		    return obj;
		}
		public guest Add()
		{
		    return Add(new guest());
		}
		public void Insert(int index, guest obj)
		{
		    base.Insert(index, obj);
		}
		public void Remove(guest obj)
		{
		    base.Remove(obj);
		}
		public guest this[int index]
		{
			get
			{
				// The cast throws InvalidCastException for any other object stored through the
				// base ArrayList members.
				return (guest)base[index];
			}
			set
			{
			    base[index] = value;
			}
		}
		public guestCollection() : base() {}
	}
}
