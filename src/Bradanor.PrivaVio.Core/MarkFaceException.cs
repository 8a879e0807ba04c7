/*
 * Defines a message-less exception type usable only inside this assembly.
 */
using System;

namespace Bradanor.PrivaVio.Core
{
	internal class MarkFaceException: Exception
	{
		public MarkFaceException(){}
	}
}
