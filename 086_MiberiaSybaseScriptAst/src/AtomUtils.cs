using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Sybase.Script.Ast;

/// <summary>Enumerates all possible keywords in the default language.</summary>
/// <remarks>This enumeration is generated. Do not edit manually.</remarks>
public enum Keyword
{
}

[SuppressMessage("Style", "IDE1006:Naming Styles",
	Justification = "This class mimics the behavior of an enumeration, so UpperCamelCase is used.")]
public static class KeywordExt
{
	static readonly string[] Values = { };

	static KeywordExt()
	{
		if (Values.Length != 0)
			throw new InvalidOperationException("Keyword enumeration is out of sync.");
	}

	public static string ToText(this Keyword keyword)
	{
		return Values[(int) keyword];
	}
}

/// <summary>Enumerates all possible operators in the default language.</summary>
/// <remarks>This enumeration is generated. Do not edit manually.</remarks>
public enum Operator
{
	Plus, Minus, BitwiseNot, // singulary
	Multiply, Divide, Modulus, And, Or, // binary
	Equal, Distinct, BitwiseAnd, BitwiseXor, BitwiseOr, DistinctSql92, NotLess, NotGreater, GreaterOrEqual, Less, LessOrEqual, InScopeLog
}

[SuppressMessage("Design", "CA1001:Types that own disposable fields should be disposable")]
[SuppressMessage("Style", "IDE1006:Naming Styles",
	Justification = "This class mimics the behavior of an enumeration, so UpperCamelCase is used.")]
public static class OperatorExt
{
	static readonly string[] Values = { };

	static OperatorExt()
	{
		if (Values.Length != 0)
			throw new InvalidOperationException("Operator enumeration is out of sync.");
	}

	public static string ToText(this Operator @operator)
	{
		return Values[(int) @operator];
	}
}


/// <summary>Enumerates the different kinds of literals in the default language.</summary>
/// <remarks>This enumeration is generated. Do not edit manually.</remarks>
public enum LiteralKind
{
	Integer,
	Real,
	String,
	Date,
	Null
}

/// <summary>Enumerates all possible punctuators in the default language.</summary>
/// <remarks>
/// A punctuator is also known as a separator.
/// This enumeration is generated. Do not edit manually.
/// </remarks>
public enum Punctuator
{
	Comma,
	Lpar,
	Rpar,
	Semicolon,
	Slash,
	Dollar,
	Lbrack,
	Rbrack,
	Apostrophe
}

/// <summary>Extension class for punctuator instances.</summary>
/// <remarks>This class is generated. Do not edit manually.</remarks>
[SuppressMessage("Style", "IDE1006:Naming Styles",
	Justification = "This class mimics the behavior of an enumeration, so UpperCamelCase is used.")]
public static class PunctuatorExt
{
	/// <summary>Gets the text representation of the punctuator.</summary>
	public static string ToText(this Punctuator punctuator)
	{
		switch (punctuator)
		{
			// Do not localize the text of punctuators.
			case Punctuator.Comma: return ",";
			case Punctuator.Lpar: return "(";
			case Punctuator.Rpar: return ")";
			case Punctuator.Semicolon: return ";";
			case Punctuator.Slash: return "/";
			case Punctuator.Dollar: return "$";
			case Punctuator.Lbrack: return "[";
			case Punctuator.Rbrack: return "]";
			case Punctuator.Apostrophe: return "'";
			default: throw new InvalidOperationException("Missing case for " + punctuator.ToString() + ".");
		}
	}
}
