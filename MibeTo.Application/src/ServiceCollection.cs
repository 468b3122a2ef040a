/*
 * Keeps an ordered list of service descriptions and finds, tests and removes them by SystemId, not
 * by reference. Add does not check for duplicates, so lookups return the first match, while Remove
 * drops every entry with that SystemId.
 */
using System;
using System.Collections;

namespace MibeTo.Application 
{
	public sealed class ServiceCollection
	{
		ArrayList											m_list							= new ArrayList();

		//Constructor
		internal ServiceCollection()
		{
		}

		public void Add(LiveService.ServiceDescription service)
		{
			m_list.Add(service);
		}
		public LiveService.ServiceDescription this[int index]
		{
			get
			{
				if(index > -1 && index < m_list.Count)
				{
					return (LiveService.ServiceDescription)m_list[index];
				}

				throw new ArgumentOutOfRangeException("index");
			}
		}
		public LiveService.ServiceDescription this[string guid]
		{
			get
			{
				for(int i=0;i<m_list.Count;i++)
				{
					LiveService.ServiceDescription service = (LiveService.ServiceDescription)m_list[i];
					// Plain string equality: the first match is returned, or null when none
					// matches.
					if(service.SystemId == guid)
						return service;
				}

				return null;
			}
		}

		public int GetServiceIndex(string guid)
		{
			for(int i=0;i<m_list.Count;i++)
			{
				LiveService.ServiceDescription service = (LiveService.ServiceDescription)m_list[i];
				if(service.SystemId == guid)
					return i;
			}

			return -1;
		}
		public bool Contains(LiveService.ServiceDescription service)
		{
			// service must not be null, since its SystemId is read directly.
			return GetServiceIndex(service.SystemId) > -1;
		}

		public void Remove(LiveService.ServiceDescription service)
		{
			for(int i=0;i<m_list.Count;i++)
			{
				LiveService.ServiceDescription svr = (LiveService.ServiceDescription)m_list[i];

				if(svr.SystemId == service.SystemId)
				{
					m_list.RemoveAt(i);
					// Stepping back keeps the element that shifts into slot i from being skipped,
					// so adjacent duplicates are all removed.
					i--;
				}
			}
		}

		public int Count
		{
			get{return m_list.Count;}
		}
		public void Clear()
		{
			m_list.Clear();
		}
	}
}
