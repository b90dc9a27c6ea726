/*
 * Defines a keyword atom whose kind comes from QuoteSetRecordKeyword and is cast to the shared
 * Keyword type when passed to the base. An implicit conversion lets a kind value stand in for an
 * atom by asking TdsEmit to create one with default metadata. The nested Serializer, exported as
 * an ISerializerDelegate, starts each read from an empty instance and identifies its records by
 * uniqueKey.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Script.Ast
{
	public class TdsFLQuoteSetRecordKeyword : TdsKeyword, IUnfixedAtom
	{
		private const long uniqueKey = 639276723739523997;
		private TdsFLQuoteSetRecordKeyword() { }

		internal TdsFLQuoteSetRecordKeyword(QuoteSetRecordKeyword kind, ref Zenletia.Common.AST.EmitMetadata md)
			: base((Keyword)kind, ref md) { }
		internal TdsFLQuoteSetRecordKeyword(string text, QuoteSetRecordKeyword kind, ref Zenletia.Common.AST.AtomMetadata md)
			: base(text, (Keyword)kind, ref md) { }
		public static implicit operator TdsFLQuoteSetRecordKeyword(QuoteSetRecordKeyword kind)
		{
			return TdsEmit.Instance.FLQuoteSetRecordKeyword(kind, default);
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.FLQuoteSetRecordKeyword; }

		}
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}
		/// <summary>
		/// Assigned once for this type, from Atom.GetNodeIndex, when the class is initialized.
		/// </summary>
		static readonly int nodeIndex = Atom.GetNodeIndex();

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdsFLQuoteSetRecordKeyword>
		{
			protected override TdsFLQuoteSetRecordKeyword CreateObject(SerializerContext ctx)
			{
				return new TdsFLQuoteSetRecordKeyword();
			}

			public override long Key
			{
				get { return uniqueKey; }

			}
		}
	}
}
