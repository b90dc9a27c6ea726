/*
 * Tells whether a SqlType value is also defined in OraNumericType, comparing by integer value.
 */
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.Ora.SymbolTable
{
	public static class OraSymbolTableExtensions
	{
		public static bool IsNumericType(this SqlType type)
		{
			return Enum.IsDefined(typeof(OraNumericType), (int)type);
		}
	}
}
