using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Zenletia.Common.AST;
using Zenletia.Common.AST.Interfaces;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Scala.AST;

public class SclIdent:SclAtom, IUnfixedAtom, IIdentifier
{
	private SclIdent() {}
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return SclConstants.Ident; } }
	[ExcludeFromCodeCoverage]
	protected override int NodeIndex { get { return nodeIndex; }  }
	internal SclIdent(string value, ref AtomMetadata md):base(value, ref md) {}
	/// <summary>
	/// Only trees built through the emitter are validated; nodes created from atom metadata keep
	/// their text unchecked.
	/// </summary>
	internal SclIdent(string value, ref EmitMetadata md):base(ValidateIdentifier(value), ref md) {}
	public static implicit operator SclIdent(string name)
	{
        return 
            SclEmit.Instance.Ident(name);
	}
	public static implicit operator string(SclIdent ident)
	{
		return ident.Text;
	}

	public override bool SEquals(IAst other)
	{
		var o = other as SclIdent;
		if (o == null)
			return false;
		// Comparison is ordinal and case sensitive, so names differing only in case are different
		// identifiers.
		return o.Text == Text;
	}

	/*
	  https://www.scala-lang.org/files/archive/spec/2.12/01-lexical-syntax.html
	  available information about ID validation per spec
	  It defaults to Java's definition of letters and digits (see java.lang.Character.isJavaIdentifierPart).
	  It prevents Scala reserved characters (see Lexemes.Reserved); but it also allows OperatorId
	  There are times where the original language also accepted extra characters like Scala sharp symbol ('â»')
	  We omit that.
	  But we need more characters -including Unicode ranges- in order to simplify our IsJavaLetter/IsJavaDigit.
	  The need for these characters can be guessed from file TestCompilationOutPut.scala in GeneratedTests.zip 
	  which accompanies the Tests.

	  The valid characters are given by Identifier ("IdRest" part below) which are letters and digits
	  as well as '_', '$' and '`'
	  The first valid character is given by IdRest (so it can't be digit) which is Identifier plus OperatorId.
	  OperatorId's characters are defined by OpCharUnicode,
	  which are categories ('Sm', 'So') + [':,?..@\#]
	  Therefore our definition of valid first characters should be:
	  valid[1st char] = Letter + OpCharUnicode + ['_' '$' '`'] excluding Scala reserved words
	  valid[rest]     = valid[1st char] + Digits
	*/
	private static bool ValidFirstLetter(char c)
	{
		// Besides letters, punctuation and math symbols are allowed first so operator-like names
		// pass; digits are not.
		if (c == '_' || c == '$' || c == '`')
			return true;
		var uc = Char.GetUnicodeCategory(c);
		switch (uc)
		{
		case UnicodeCategory.UppercaseLetter:
		case UnicodeCategory.LowercaseLetter:
		case UnicodeCategory.TitlecaseLetter:
		case UnicodeCategory.ModifierLetter:
		case UnicodeCategory.OtherLetter:
		case UnicodeCategory.LetterNumber:
		case UnicodeCategory.OtherPunctuation:
		case UnicodeCategory.MathSymbol:
			return true;
		default:
			return false;
		}

	}

	private static bool ValidNextLetter(char c)
	{
		if (c == '_' || c == '$' || c == '`')
			return true;
		var uc = Char.GetUnicodeCategory(c);
		switch (uc)
		{
		case UnicodeCategory.UppercaseLetter:
		case UnicodeCategory.LowercaseLetter:
		case UnicodeCategory.TitlecaseLetter:
		case UnicodeCategory.ModifierLetter:
		case UnicodeCategory.OtherLetter:
		// Digits are the only category accepted here that is not accepted as a first character.
		case UnicodeCategory.DecimalDigitNumber:
		case UnicodeCategory.LetterNumber:
		case UnicodeCategory.OtherPunctuation:
		case UnicodeCategory.MathSymbol:
			return true;
		default:
			return false;
		}
	}

	public static string ValidateIdentifier(string ident)
	{
		// The operator check runs first so the operator text is accepted even though it fails the
		// character rules.
		if (ident.IsOperatorId())
			return ident;

        // Keywords are rejected with their own message before the character scan.
        if (ident.IsScalaReserved())
			throw new ArgumentException("'" + ident + "' is a keyword and can't be used as identifier.");

		if (ident != null)
		{
			var n = ident.Length;
			// An empty string fails here and falls through to the invalid identifier exception.
			if (n > 0 && ValidFirstLetter(ident[0]))
			{
				int i = 1;
				// Stops at the first disallowed character; reaching the end means every character
				// passed, e.g. "a1" passes and "a-b" stops at index 1.
				for ( ; i < n && ValidNextLetter(ident[i]); ++i) ;
				if (i == n)
					return ident;
			}
		}

		throw new ArgumentException("'" + ident + "' is not a valid identifier.");
	}
	
	private const long uniqueKey = 637610947930446053L;

	static readonly int nodeIndex = GetNodeIndex();

	[Export(typeof(ISerializerDelegate))]
	private class Serializer : Atom.Serializer<SclIdent>
	{
		protected override SclIdent CreateObject(SerializerContext ctx) { return new SclIdent(); }

		public override long Key { get { return uniqueKey; } }
	}
}
