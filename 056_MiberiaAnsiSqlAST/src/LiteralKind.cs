#pragma warning disable 0162
#pragma warning disable 1591

using System;

namespace Miberia.AnsiSql.AST {
/// <summary>
/// The member 'last' counts the real kinds and is not a literal kind itself. Near-synonyms such as
/// Int, Integer, UInt and UnsignedInt remain distinct values.
/// </summary>
public enum LiteralKind {
	Any, Blob, Clob, Int, Bool, Boolean, LongLong, Byte, Long, Char, character, 
	Date, DateTime, Decimal, Dec, Double, Time, UnsignedInteger, UnsignedInt, 
	UInt, UnsignedLong, ULong, String, NLiteral, NlString, Integer, Real, Null, 
	Number, TimeStamp, Backtick, last
}
} // namespace Miberia.AnsiSql.AST
