/*
 * Serialization surrogate that writes no data and hands back the object unchanged;
 * WorkAreaInfo.Deserialize registers it for Comparer.
 */
using System.Runtime.Serialization;

namespace Bradanor.PrivaVio.IO
{
	/// <summary>
	/// Zusammenfassung für SurrogateComparer.
	/// </summary>
	public class SurrogateComparer: ISerializationSurrogate 
	{
		public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
		{

		}
         
		public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
		{
			return obj;
		}
	}
}
