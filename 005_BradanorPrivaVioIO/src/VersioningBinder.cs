using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;

namespace Bradanor.PrivaVio.IO
{
	internal sealed class VersioningBinder : SerializationBinder 
	{
		public VersioningBinder() 
		{
		}

		public override Type BindToType(string assemblyName, string typeName) 
		{
			Type typeToDeserialize = null;
			typeToDeserialize = System.Type.GetType(String.Format("{0}, {1}", typeName, assemblyName)); 
			return typeToDeserialize;
		}
	}
}
