/*
 * Signals a conversion failure; the JSON loader turns its message into placeholder source.
 */
using System;

namespace Miberia.Druid.Script.Parser
{
	public class DruidConversionException : Exception
	{
		public DruidConversionException(string message)
			: base(message)
		{
		}
	}
}
