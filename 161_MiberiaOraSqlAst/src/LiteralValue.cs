/*
 * Validates q-quoted literal text and wraps it as a QStringLiteral-kind value. The implicit string
 * conversion runs the same check, so a malformed literal fails with ArgumentException.
 */
using System;

namespace Miberia.Ora.Sql.Ast
{

	public struct LiteralValue
	{
		public readonly string Text;
		internal readonly LiteralKind Kind;
		LiteralValue(string text, LiteralKind kind)
		{
			Text = text;
			Kind = kind;
		}
	    public static implicit operator LiteralValue(string value)
	    {
            return QStringLiteral(value);
	    }

	    static internal LiteralValue QStringLiteral(string value)
	    {
			char delimiterSymbol = value[value.IndexOf('\'') + 1];
			char delimiterSymbolEnd = delimiterSymbol switch
			{
				'<' => '>',
				'{' => '}',
				'(' => ')',
				'[' => ']',
				_ => delimiterSymbol
			};
			string strvalue= value.TrimEnd();
			// Passes only when the first closing-delimiter-plus-quote pair is the last two
			// characters of the trimmed text, so q'[a]'b]' fails.
			if (strvalue.IndexOf(delimiterSymbolEnd.ToString() + '\'') != strvalue.Length - 2 || !strvalue.EndsWith(delimiterSymbolEnd.ToString() + '\''))
	        {
	            throw new System.ArgumentException("The Literal is not properly ended");
	        }
	        return new LiteralValue(value, LiteralKind.QStringLiteral);
	    }
	}

}
