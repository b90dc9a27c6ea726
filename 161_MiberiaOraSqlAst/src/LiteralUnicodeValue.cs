using System;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Encapsulates the text and kind of a Unicode string literal.
    /// As a convenience, implicit conversions from string are provided
    /// so literals can be specified as plain strings to the builders that consume
    /// an instance of LiteralUnicodeValue.
    /// </summary>
	public struct LiteralUnicodeValue
	{
        /// <summary>
        /// The textual representation of this literal.
        /// </summary>
		public readonly string Text;
        /// <summary>
        /// Literal's kind.
        /// </summary>
		internal readonly LiteralKind Kind;
        LiteralUnicodeValue(string text, LiteralKind kind)
        {
            Text = text;
            Kind = kind;
        }
        /// <summary>
        /// Converts a string to a Unicode string literal value.
        /// </summary>
        public static implicit operator LiteralUnicodeValue(string value)
        {
            return UStringLiteral(value);
        }

        static internal LiteralUnicodeValue UStringLiteral(string value)
        {
            // IndexOf returns -1 when there is no quote; such text is rejected with
            // ArgumentException.
            int index=value.IndexOf('\'');
            if (index < 0)
            {
                throw new System.ArgumentException("The Literal has no opening quote");
            }
			char delimiterSymbol = value[index];
			char delimiterSymbolEnd = value[value.LastIndexOf('\'')];
            // A mismatch makes the conversion throw ArgumentException instead of producing a
            // value.
            if (delimiterSymbol != delimiterSymbolEnd || value.LastIndexOf('\'') <= index)
            {
                throw new System.ArgumentException("The Literal is not properly ended");
            }
            return new LiteralUnicodeValue(value, LiteralKind.UStringLiteral);
        }
	}
}
