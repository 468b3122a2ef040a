using System;
using System.Collections;
using System.IO;
using MibeTo.Framework.Factory;
using MibeTo.Framework.Interface;
using MibeTo.Framework.Manager;

namespace MibeTo.Framework.Core
{
	/// <summary>
	/// A cellar and its file. The file is a sequence of records, each a code (the ObjectType), a
	/// length and the data, starting with the header (code 11). Opening reads every record: the
	/// codes of the index tables (images, notes, purchases, blends) are only indexed and read when
	/// asked for, the others become objects. The file is not kept open: each save opens it.
	/// </summary>
	public sealed class Cellar
	{
		private Application m_application;
		private string m_filePath = string.Empty;
		private DocumentInfo m_info = new DocumentInfo();
		private CollectionManager m_collections = new CollectionManager();
		private TableIndexManager m_tables = new TableIndexManager();
		private SpyManager m_spies = new SpyManager();
		/// <summary>
		/// Every uid in use, so a new object gets one no other object has.
		/// </summary>
		private Hashtable m_uids = new Hashtable();
		private Random m_random = new Random();

		public event EventHandler ReadOnlyChange;

		internal Cellar(Application application)
		{
			m_application = application;
			m_info.SetCellar(this);
		}

		#region File
		public string FilePath
		{
			get { return m_filePath; }
		}

		internal void SetFilePath(string path)
		{
			m_filePath = path;
		}

		/// <summary>
		/// Creates the file, or empties it, with only its header.
		/// </summary>
		internal void CreateNewCellar()
		{
			File.Create(m_filePath).Close();
			m_info.SetVersion(m_application.MajorVersion, m_application.MinorVersion);
			m_info.SetState(ObjectState.New);
			ObjectWriter.WriteHeader((ushort)ObjectType.Header, m_info);
		}

		/// <summary>
		/// Reads the whole file. A file whose header has another version is left unread and
		/// reported to the application; a file that does not start with a header is refused.
		/// </summary>
		internal void Open()
		{
			ArrayList rackItems = new ArrayList();
			ArrayList cuvees = new ArrayList();
			DocumentReader reader = new DocumentReader();
			reader.Open(m_filePath);
			try
			{
				if(!(reader.ReadHeader() && reader.RecordHeader.Code == (ushort)ObjectType.Header && reader.ReadData()))
				{
					throw new InvalidDataException(m_filePath + " n'est pas une cave.");
				}
				m_info.Load(reader.Data);
				m_info.Offset = 4;
				m_info.SetToNone();
				if(m_info.MajorVersion != m_application.MajorVersion || m_info.MinorVersion != m_application.MinorVersion)
				{
					reader.Close();
					m_application.OnMisMatchVersion(new MisMatchVersionEventArgs());
					return;
				}
				while(reader.ReadHeader())
				{
					ushort code = reader.RecordHeader.Code;
					long offset = reader.Position;
					if(!reader.ReadData())
					{
						break;
					}
					// A deleted record keeps its place with code 0.
					if(code == 0)
					{
						continue;
					}
					Table table = m_tables[code];
					if(table != null)
					{
						// The uid, then the parent wine uid, start the data of these records.
						string uid = reader.Data.GetString(4);
						table.Set(new Index(uid, reader.Data.GetString(4), offset));
						m_uids[uid] = null;
						continue;
					}
					BaseObject obj = NewObject((ObjectType)code);
					obj.SetCellar(this);
					obj.Load(reader.Data);
					obj.Offset = offset;
					obj.SetToNone();
					m_uids[obj.SystemUID] = null;
					if(obj is RackItem)
					{
						rackItems.Add(obj);
					}
					else
					{
						m_collections[code].Add(obj);
						if(obj is Cuvee)
						{
							cuvees.Add(obj);
						}
					}
				}
			}
			finally
			{
				reader.Close();
			}
			Link(rackItems, cuvees);
			if(new FileInfo(m_filePath).IsReadOnly && ReadOnlyChange != null)
			{
				ReadOnlyChange(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The objects the ObjectCreator leaves to their builders are made here.
		/// </summary>
		private BaseObject NewObject(ObjectType type)
		{
			switch(type)
			{
				case ObjectType.Rack:
					return new Rack();
				case ObjectType.RackItem:
					return new RackItem(null);
				case ObjectType.Tracker:
					return new Tracker();
				case ObjectType.Cuvee:
					return new Cuvee();
				default:
					return ObjectCreator.CreateItem(type, this);
			}
		}

		/// <summary>
		/// Once every record is read (parents may come after their children): the slots go to
		/// their rack and their wine, the cuvees to their wine, and the enabled trackers start
		/// listening.
		/// </summary>
		private void Link(ArrayList rackItems, ArrayList cuvees)
		{
			ObjectCollection wines = m_collections[(ushort)ObjectType.Wine];
			ObjectCollection racks = m_collections[(ushort)ObjectType.Rack];
			foreach(RackItem item in rackItems)
			{
				Rack rack = (Rack)racks.Get(item.ParentUID);
				if(rack == null)
				{
					continue;
				}
				item.SetParent(rack);
				rack.Add(item);
				Wine wine = (Wine)wines.GetFast(item.WineUID);
				if(wine != null)
				{
					wine.RackItems.Add(item);
				}
			}
			foreach(Cuvee cuvee in cuvees)
			{
				Wine wine = (Wine)wines.GetFast(cuvee.WineUID);
				if(wine != null)
				{
					wine.SetCuvee(cuvee);
				}
			}
			ObjectCollection trackers = m_collections[(ushort)ObjectType.Tracker];
			for(int i = 0; i < trackers.Count; i++)
			{
				Tracker tracker = (Tracker)trackers[i];
				if(tracker.Enabled)
				{
					tracker.CreateListener();
				}
			}
			wines.ClearFastIndex();
		}

		/// <summary>
		/// Copies the file.
		/// </summary>
		public void CreateBackup(string path, bool overwrite)
		{
			File.Copy(m_filePath, path, overwrite);
		}

		/// <summary>
		/// Writes one wine to another format.
		/// </summary>
		public void SaveAs(string path, Wine wine, FileType type)
		{
			// Every FileType is a VinoXml file.
			new VinoXmlFactory(new VinoXml.wine(), wine).Export(path);
		}

		/// <summary>
		/// Drops the content; the cellar cannot be used afterwards.
		/// </summary>
		internal void Clear()
		{
			m_collections.Dispose();
			m_tables.Dispose();
			m_spies = new SpyManager();
			m_uids.Clear();
		}
		#endregion

		#region Header
		public string Name
		{
			get { return m_info.Name; }
		}

		public string Description
		{
			get { return m_info.Description; }
		}

		public string UniqueIdentifier
		{
			get { return m_info.Identifier; }
		}

		public void SetInfos(string name, string description)
		{
			m_info.SetInfos(name, description);
			ObjectWriter.WriteHeader((ushort)ObjectType.Header, m_info);
		}

		public void GenerateNewID()
		{
			m_info.GenerateNewID();
			ObjectWriter.WriteHeader((ushort)ObjectType.Header, m_info);
		}
		#endregion

		#region Objects
		/// <summary>
		/// A new object of the type, to be saved once filled.
		/// </summary>
		public BaseObject CreateItem(ObjectType type)
		{
			BaseObject obj = ObjectCreator.CreateItem(type, this);
			obj.SetState(ObjectState.New);
			return obj;
		}

		/// <summary>
		/// The object of that type and uid, or null.
		/// </summary>
		public BaseObject Get(ushort code, string systemUid)
		{
			ObjectCollection collection = m_collections[code];
			if(collection != null)
			{
				return collection.Get(systemUid);
			}
			Table table = m_tables[code];
			if(table != null)
			{
				Index index = table.Get(systemUid);
				if(index != null)
				{
					BaseObject obj = ObjectCreator.CreateItem((ObjectType)code, this);
					ObjectFinder.FindAndLoad(obj, index);
					return obj;
				}
			}
			return null;
		}

		public BaseObject Get(ObjectType type, string systemUid)
		{
			return Get((ushort)type, systemUid);
		}

		/// <summary>
		/// The objects of that type sorted by name, or null for a type kept in no collection.
		/// </summary>
		public ObjectCollection GetCollection(ushort code)
		{
			ObjectCollection collection = m_collections[code];
			if(collection != null)
			{
				collection.Sort();
			}
			return collection;
		}

		public ObjectCollection GetCollection(ObjectType type)
		{
			return GetCollection((ushort)type);
		}

		/// <summary>
		/// The notes, purchases or blends of a wine, read from the file.
		/// </summary>
		internal ObjectCollection GetChilds(Wine wine, ObjectType type)
		{
			Table table = m_tables[(ushort)type];
			if(table == null)
			{
				return null;
			}
			ObjectCollection result = new ObjectCollection((ushort)type);
			foreach(Index index in table.Find(wine.SystemUID))
			{
				BaseObject obj = ObjectCreator.CreateItem(type, this);
				ObjectFinder.FindAndLoad(obj, index);
				result.Add(obj);
			}
			return result;
		}

		/// <summary>
		/// The wines matching a quick search.
		/// </summary>
		public WineResults Find(string text)
		{
			return new WineQueryEngine(new WineQueryParser(text), GetCollection(ObjectType.Wine)).Search();
		}

		/// <summary>
		/// Writes the object: a new one gets a uid and is appended, an updated one is rewritten in
		/// place, a deleted one has its code set to 0. The spies of its type are told.
		/// </summary>
		internal void Save(ushort code, BaseObject obj)
		{
			if(code == (ushort)ObjectType.Header)
			{
				ObjectWriter.WriteHeader(code, obj);
				return;
			}
			ObjectState state = obj.State;
			if(state == ObjectState.New)
			{
				obj.SetSystemUID(NewUID());
			}
			ObjectWriter.Write(code, obj);
			Table table = m_tables[code];
			ObjectCollection collection = m_collections[code];
			if(state == ObjectState.New)
			{
				if(table != null)
				{
					IIndexContainer container = obj as IIndexContainer;
					table.Set(new Index(obj.SystemUID, container != null ? container.ForeignKey : "0000", obj.Offset));
				}
				else if(collection != null)
				{
					collection.Add(obj);
				}
				m_spies.Notify(obj, ActionType.Add);
			}
			else if(state == ObjectState.Delete)
			{
				if(table != null)
				{
					table.Remove(obj.SystemUID);
				}
				else if(collection != null)
				{
					collection.Remove(obj);
				}
				m_spies.Notify(obj, ActionType.Remove);
			}
			else
			{
				m_spies.Notify(obj, ActionType.Update);
			}
		}

		private string NewUID()
		{
			const string chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			string uid;
			do
			{
				char[] c = new char[4];
				for(int i = 0; i < 4; i++)
				{
					c[i] = chars[m_random.Next(chars.Length)];
				}
				uid = new string(c);
			}
			// "0000" means no link and "1234" is the uid of every unsaved object.
			while(uid == "0000" || uid == "1234" || m_uids.ContainsKey(uid));
			m_uids[uid] = null;
			return uid;
		}
		#endregion

		#region Spies
		public void RegisterSpy(ISpy spy)
		{
			m_spies.Register(spy);
		}

		public void UnRegisterSpy(ISpy spy)
		{
			m_spies.UnRegister(spy);
		}
		#endregion
	}
}
