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
	Number, TimeStamp, Backtick, last,
	// The Oracle converter (186) spells these members in other cases or under near names (string,
	// number, null and national-string literals): aliases of the same values.
	AnsiStr = String, AnsiStringLit = String, ApproximateNumeric = Real, ApproximateNumericLiteral = Real,
	CharString = String, Character = character, CharacterString = String, DECIMAL = Decimal, DecimalLit =
	Decimal, DecimalLiteral = Decimal, FLOAT = Real, Float = Real, INT = Int, INTEGER = Integer, IntegerLit =
	Integer, IntegerLiteral = Integer, NATIONAL_STRING = NLiteral, NString = NLiteral, NULL = Null, NUMBER =
	Number, NUMERIC = Number, NUMERIC_LITERAL = Number, NationalCharString = NLiteral, NationalStr = NLiteral,
	NationalString = NLiteral, NationalStringLiteral = NLiteral, NullLiteral = Null, NumberLiteral = Number,
	Numeric = Number, NumericAnsi = Number, NumericDecimal = Decimal, NumericLiteral = Number, NumericWithDecimal
	= Decimal, PLSQLIntegerLiteral = Integer, PLSQLRealLiteral = Real, QUOTED_STRING = String, QuotedString =
	String, REAL = Real, STRING = String, Str = String, StringLit = String, StringLiteral = String, Timestamp =
	TimeStamp, UNICODE_STRING = NLiteral, UnicodeString = NLiteral,
	// The T-SQL converter (099) names money, unsigned integer and escaped character literals so.
	Money = Decimal, UnsignedIntegerNumericLiteral = UnsignedInteger, EscapedChar = Char,
	// The Spark SQL parser (221) makes a {{ ... }} query-parameter block a literal of this kind; its text is kept as written.
	ShowCase = String,
	// The Teradata converter (032) names a hexadecimal character-string literal (X'..') so: a kind of its own, after 'last'.
	XString = last + 1,
	// The Oracle converter (186) reads a literal whose text is a name, not a value, as this kind: one of its own, after XString.
	Identifier = last + 2
}
} // namespace Miberia.AnsiSql.AST
