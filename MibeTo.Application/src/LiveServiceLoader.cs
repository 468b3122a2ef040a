/*
 * Loads assemblies from file paths into a list and creates instances of named types by their
 * position in that list. Deriving from MarshalByRefObject lets it be called across AppDomain
 * boundaries.
 */
using System;
using System.Reflection;
using System.Collections;

namespace MibeTo.Application 
{
	//Live服务的负载器
	public sealed class LiveServiceLoader:MarshalByRefObject
	{
		//汇编列表
		ArrayList												m_assemblies					= new ArrayList();

		//Constructor
		public LiveServiceLoader():base()
		{
		}

		public void Load(string assembly)
		{
			m_assemblies.Add(Assembly.LoadFile(assembly));
		}

		public object CreateInstanceOf(int index,string typeName)
		{
			if(index > -1 && index < m_assemblies.Count)
				return ((Assembly)m_assemblies[index]).CreateInstance(typeName,true);

			throw new ArgumentOutOfRangeException("index");
		}
	}
}
