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

		/// <summary>
		/// Resolves "typeName, assemblyName" as written. A type that cannot be found yields null.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName) 
		{
			return System.Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
		}
	}
}
