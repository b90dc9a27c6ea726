/*
 * Models punctuator atoms whose text comes from a table holding "<<" and ">>". PgPunctuator stores
 * its kind in a ushort, turns it back into text through PunctuatorExt.ToText when SetKind asks for
 * text, and compares nodes by kind alone. PunctuatorExt indexes its table by the enum's numeric
 * value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
	public class PgPunctuator : SqlAtom
	{
		private static readonly Zenletia.Common.Nil InitToken = PgLanguageServices.InitToken;

		private ushort kind;
		
		protected PgPunctuator()
			: base()
		{
		}

		internal PgPunctuator(Punctuator kind, ref EmitMetadata md)
			: base((int) kind, ref md)
		{
		}

		internal PgPunctuator(string text, Punctuator kind, ref AtomMetadata md)
			: base(text, (int) kind, ref md)
		{
		}
		
		/// <summary>
		/// Explicit rather than implicit, so the conversion must be written out; the node itself is
		/// built by PgEmit.Instance.
		/// </summary>
		public static explicit operator PgPunctuator(Punctuator keyword)
		{
			var emitServices = PgEmit.Instance;
			return emitServices.Punctuator(keyword, default(Zenletia.Common.AST.Comments));
		}

		/// <summary>
		/// Miberia.AnsiSql.AST.IAtom.AstType (Zenletia.Common.AST.IAst.AstType)
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PgConstants.Punctuator; }
		}

		/// <summary>
		/// id of the type within the node type array.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
		static readonly int nodeIndex = Atom.GetNodeIndex();

		/// <summary>
		/// Gets the specific kind of punctuator this atom represents
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Punctuator Kind
		{
			get { return (Punctuator)kind; }
		}

		[ExcludeFromCodeCoverage]
		protected override int IntKind
		{
			get { return kind; }
		}

		/// <summary>
		/// Stores the kind narrowed to ushort, so in an unchecked context values above 65535 wrap.
		/// When getText is true it returns the matching text from PunctuatorExt, otherwise null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override string SetKind(int value, bool getText)
		{
			kind = (ushort)value;
			return getText ? ((Punctuator)kind).ToText() : null;
		}

		/// <summary>
		/// Equal when the other node is a PgPunctuator, or a type derived from it, with the same
		/// kind; this method does not compare text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override bool SEquals(IAst other)
		{
			var rhs = other as PgPunctuator;

			return rhs != null && rhs.kind == kind;
		}
		const long uniqueKey = 0x08DF_2ACB_0F3C_C1DD;

		#region Serializer
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		private class Serializer : Atom.Serializer<PgPunctuator>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override PgPunctuator CreateObject(SerializerContext ctx)
			{
				return new PgPunctuator();
			}

			public override long Key { get { return uniqueKey; } }
		}
		#endregion Serializer
	}

	public static class PunctuatorExt
	{
		private static readonly string[] Values;

		/// <summary>
		/// Entry 0 is "&lt;&lt;" and entry 1 is "&gt;&gt;". The length check throws if the table
		/// does not hold exactly two entries.
		/// </summary>
		static PunctuatorExt()
		{
			Values = new string[] { "<<", ">>", };
			if (Values.Length != 2)
				throw new InvalidOperationException("Punctuator enumeration is out of sync.");
		}

		/// <summary>
		/// Indexes the table directly, so a value outside 0..1 throws IndexOutOfRangeException.
		/// </summary>
		public static string ToText(this Punctuator keyword)
		{
			return Values[(int)keyword];
		}

		/// <summary>
		/// Same lookup as ToText, plus an InvalidOperationException when the entry is null.
		/// </summary>
		public static string GetText(Punctuator kw)
		{
			var retVal = Values[(int)kw];
			if (retVal == null) throw new InvalidOperationException("Missing Operator");
			return retVal;
		}
	}
}
