/*
 * Defines SqlLiteral, an atom node that stores a literal's source text and a LiteralKind, together
 * with LiteralValue, which turns CLR values into that text and kind. Every implicit conversion to
 * SqlLiteral first builds a LiteralValue and then creates the node through
 * SqlEmit.Instance.Literal. The text carries its formatting: quotes, type suffixes and hex
 * prefixes. ToUnformattedLiteral strips one trailing suffix letter from that text to produce a new
 * literal.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
	public class SqlLiteral : SqlAtom, IAtomWithKind<LiteralKind>, ISqlSynAtom
	{
		/// <summary>
		/// The kind is stored in 16 bits, so SetKind keeps only the low 16 bits of the int it
		/// receives.
		/// </summary>
		private ushort kind;

		private const long uniqueKey = 639276723486652110L;

		/// <summary>
		/// Used only by the Serializer's CreateObject.
		/// </summary>
		protected SqlLiteral() { }

		internal SqlLiteral(string value, LiteralKind kind, ref AtomMetadata md)
			: base(value, (int)kind, ref md) {}

		internal SqlLiteral(LiteralValue value, ref EmitMetadata md)
			: base(value.Text, (int)value.Kind, ref md) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SqlConstants.Literal;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }
		/// <summary>
		/// Evaluated once, when the type is first initialized, so all SqlLiteral instances share
		/// one index.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();

		[ExcludeFromCodeCoverage]
		public LiteralKind Kind { get { return (LiteralKind)kind; } }

		protected override string DebuggerDisplay
		{
			get
			{
				// String and NlString texts already include their own quotes, so a string literal
				// 'abc' shows as "'abc'".
				return Kind == LiteralKind.String || Kind == LiteralKind.NlString ? "\"" + Text + "\"" : Text;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int IntKind { get { return this.kind; } }

		[ExcludeFromCodeCoverage]
		protected override string SetKind(int value, bool getText)
		{
			this.kind = (ushort)value;
			return null;
		}

		/// <summary>
		/// Compares kind and exact text only, so 1 and 1L differ because their texts are "1" and
		/// "1L".
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override bool SEquals(IAst other)
		{
			var o = other as SqlLiteral;
			return o != null && o.kind == kind && o.Text == this.Text;
		}

		public static implicit operator SqlLiteral(LiteralValue value) { return SqlEmit.Instance.Literal(value); }
		public static implicit operator SqlLiteral(int value) { return (LiteralValue)value; }
		public static implicit operator SqlLiteral(uint value) { return (LiteralValue)value; }
		public static implicit operator SqlLiteral(long value) { return (LiteralValue)value; }
		public static implicit operator SqlLiteral(ulong value) { return (LiteralValue)value; }
		public static implicit operator SqlLiteral(float value) { return (LiteralValue)value; }
		public static implicit operator SqlLiteral(double value) { return (LiteralValue)value; }
		public static implicit operator SqlLiteral(decimal value) { return (LiteralValue)value; }
		public static implicit operator SqlLiteral(bool value) { return (LiteralValue)value; }
		public static implicit operator SqlLiteral(string value) { return (LiteralValue)value; }
		public static implicit operator SqlLiteral(char value) { return (LiteralValue)value; }

		/// <summary>
		/// Shared instances created once from the matching LiteralValue constants.
		/// </summary>
		public static readonly SqlLiteral Null = (SqlLiteral)LiteralValue.Null;
		public static readonly SqlLiteral True = (SqlLiteral)LiteralValue.True;
		public static readonly SqlLiteral False = (SqlLiteral)LiteralValue.False;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<SqlLiteral>
		{
			protected override SqlLiteral CreateObject(SerializerContext ctx) { return new SqlLiteral(); }
			public override long Key { get { return SqlLiteral.uniqueKey; } }
		}
	}
}

#region LiteralValue

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// Pairs literal source text with its kind; each constructor and factory here fixes the text
	/// format.
	/// </summary>
	public struct LiteralValue
	{
		public readonly string Text;
		internal readonly AST.LiteralKind Kind;

		internal LiteralValue(string text, AST.LiteralKind kind)
		{
			this.Text = text;
			this.Kind = kind;
		}

		public static readonly LiteralValue Null = new LiteralValue("null", AST.LiteralKind.Null);
		public static readonly LiteralValue True = new LiteralValue("true", AST.LiteralKind.Bool);
		public static readonly LiteralValue False = new LiteralValue("false", AST.LiteralKind.Bool);

		/// <summary>
		/// Invariant culture keeps the output culture-independent, for example "." as the decimal
		/// separator in 1.5 giving "1.5D". Suffixes mark the type: 42u becomes "42U" and 42UL
		/// becomes "42UL".
		/// </summary>
		public static implicit operator LiteralValue(int value) { return new LiteralValue(value.ToString(System.Globalization.CultureInfo.InvariantCulture), AST.LiteralKind.Integer); }
		public static implicit operator LiteralValue(uint value) { return new LiteralValue(value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "U", AST.LiteralKind.Integer); }
		public static implicit operator LiteralValue(long value) { return new LiteralValue(value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "L", AST.LiteralKind.Integer); }
		public static implicit operator LiteralValue(ulong value) { return new LiteralValue(value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "UL", AST.LiteralKind.Integer); }
		public static implicit operator LiteralValue(double value) { return new LiteralValue(value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "D", AST.LiteralKind.Real); }
		public static implicit operator LiteralValue(float value) { return new LiteralValue(value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "F", AST.LiteralKind.Real); }
		public static implicit operator LiteralValue(decimal value) { return new LiteralValue(value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "M", AST.LiteralKind.Real); }
		/// <summary>
		/// Wraps the value in single quotes, so "abc" becomes "'abc'". A null string throws at
		/// value.Length.
		/// </summary>
		public static implicit operator LiteralValue(string value) { return new LiteralValue(new StringBuilder(value.Length + 2).Append("'").Append(value).Append("'").ToString(), AST.LiteralKind.String); }
		public static implicit operator LiteralValue(bool value) { return value ? True : False; }
		/// <summary>
		/// A single-quote char is doubled inside the quotes, giving four quote characters; 'a'
		/// gives "'a'".
		/// </summary>
		public static implicit operator LiteralValue(char value) { return new LiteralValue(new StringBuilder(3).Append('\'').Append(value == '\'' ? "''" : value.ToString()).Append('\'').ToString(), AST.LiteralKind.Char); }

		/// <summary>
		/// X4 and X8 set minimum widths, so Hex(255) is "0x00FF" and Hex(255L) is "0x000000FFL",
		/// while Hex(-1) prints all eight digits, "0xFFFFFFFF".
		/// </summary>
		public static LiteralValue Hex(int value) { return new LiteralValue(string.Format("0x{0:X4}", value), AST.LiteralKind.Integer); }
		public static LiteralValue Hex(uint value) { return new LiteralValue(string.Format("0x{0:X4}U", value), AST.LiteralKind.Integer); }
		public static LiteralValue Hex(long value) { return new LiteralValue(string.Format("0x{0:X8}L", value), AST.LiteralKind.Integer); }
		public static LiteralValue Hex(ulong value) { return new LiteralValue(string.Format("0x{0:X8}UL", value), AST.LiteralKind.Integer); }

		/// <summary>
		/// Every double quote in value must be immediately followed by another. Pairs are skipped
		/// two characters at a time, so ab""c passes, while ab"c throws at position 2, and so does
		/// a quote that is the last character. The result is then wrapped in double quotes.
		/// </summary>
		internal static LiteralValue NlString(string value)
		{
			int startIndex = 0;
			int current;
			int len = value.Length;
			while ((current = value.IndexOf('\"', startIndex)) >= 0)
			{
				if (len - current > 1 && value[current + 1] == '\"') startIndex = current + 2;
				else throw new ArgumentException("Invalid char in string in position " + current);
			}
			return new LiteralValue(new StringBuilder(value.Length + 3).Append('\"').Append(value).Append('\"').ToString(), AST.LiteralKind.NlString);
		}
	}
}

namespace Miberia.AnsiSql.AST
{
	public static class SqlLiteralExtensions {
		/// <summary>
		/// Drops one trailing letter, so 42L becomes 42 and 1.5D becomes 1.5. Quoted text ends in a
		/// quote and is kept as is, and so are true, false, null and a hex number's last digit.
		/// </summary>
		public static SqlLiteral ToUnformattedLiteral(this SqlLiteral literal)
		{
			var txt = literal.Text;
			var ix = txt.Length - 1;
			var last = char.ToUpperInvariant(txt[ix]);
			// Only one letter is dropped, so 42UL becomes 42U. For hex text, U and L count as
			// suffixes but other trailing letters are digits, so "0x00FFL" becomes "0x00FF" and
			// "0x00FF" is kept. Empty text throws at txt[ix].
			var keep = literal.Kind == LiteralKind.Bool || literal.Kind == LiteralKind.Boolean || literal.Kind == LiteralKind.Null
				|| (txt.StartsWith("0x", StringComparison.OrdinalIgnoreCase) && last != 'U' && last != 'L');
			txt = char.IsLetter(txt[ix]) && !keep ? txt.Remove(ix) : txt;
			// The LiteralValue converts implicitly into a new node through SqlEmit, with the same
			// kind; the input literal is not changed.
			return new LiteralValue(txt, literal.Kind);
		}
	}
}
#endregion
