/*
 * Wraps an AfterJournalValues value as a TdKeyword atom. The internal constructors pass the value
 * to the base as a Keyword, and the implicit conversion gets instances from TdEmit.Instance. A
 * MEF-exported nested serializer recreates instances through the private parameterless
 * constructor, under a fixed long key.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdAfterJournalValuesKeyword : TdKeyword, IUnfixedAtom
	{
		private TdAfterJournalValuesKeyword(): base() { }

		/// <summary>
		/// The cast to Keyword keeps the enum member's underlying number, so the base class holds
		/// the same value under the shared keyword type.
		/// </summary>
		internal TdAfterJournalValuesKeyword(AfterJournalValues kind, ref EmitMetadata md): base((Keyword)kind, ref md) { }

		internal TdAfterJournalValuesKeyword(string text, AfterJournalValues kind, ref AtomMetadata md): base(text, (Keyword)kind, ref md) { }

		public static implicit operator TdAfterJournalValuesKeyword(AfterJournalValues kind) 
			=> TdEmit.Instance.AfterJournalValuesKeyword(kind);

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.AfterJournalValuesKeyword;
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => TdAfterJournalValuesKeyword.nodeIndex;
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		static readonly int nodeIndex = Atom.GetNodeIndex();
		/// <summary>
		/// This value is returned as the serializer's Key, and no other class in this document uses
		/// it.
		/// </summary>
		private const long uniqueKey = 639276723624452901L;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdAfterJournalValuesKeyword>
		{
			protected override TdAfterJournalValuesKeyword CreateObject(SerializerContext ctx) => new TdAfterJournalValuesKeyword();

			public override long Key => TdAfterJournalValuesKeyword.uniqueKey;
		}
	}
}
