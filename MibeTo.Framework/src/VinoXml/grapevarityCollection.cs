/*
 * Typed list of grapevarity items built on ArrayList. The indexer casts on read, and Add returns
 * the stored item, so Add() hands back a fresh grapevarity that is already in the list, ready to
 * fill in.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;

namespace MibeTo.Framework.VinoXml
{
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[Serializable()]
	public class grapevarityCollection : ArrayList
	{
		public grapevarity Add(grapevarity obj)
		{
		    base.Add(obj);
		    return obj;
		}
		public grapevarity Add()
		{
		    return Add(new grapevarity());
		}
		public void Insert(int index, grapevarity obj)
		{
		    base.Insert(index, obj);
		}
		public void Remove(grapevarity obj)
		{
		    base.Remove(obj);
		}
		public grapevarity this[int index]
		{
			get
			{
				// Throws InvalidCastException if a non-grapevarity object was stored through
				// ArrayList's own untyped members.
				return (grapevarity)base[index];
			}
			set
			{
			    base[index] = value;
			}
		}
		public grapevarityCollection() : base() {}
	}
}
