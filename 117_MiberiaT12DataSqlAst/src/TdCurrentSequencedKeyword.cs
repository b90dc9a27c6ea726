/*
 * Wraps a CurrentSequencedKeyword value as a TdKeyword atom. There are two construction routes:
 * TdEmit.Instance through the implicit conversion, and the MEF-exported serializer through the
 * private constructor.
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
	public class TdCurrentSequencedKeyword : TdKeyword, IUnfixedAtom
	{
		private TdCurrentSequencedKeyword(): base() { }

		/// <summary>
		/// The EmitMetadata is passed by reference straight to the base, so the base receives the
		/// caller's own variable, not a copy.
		/// </summary>
		internal TdCurrentSequencedKeyword(CurrentSequencedKeyword kind, ref EmitMetadata md): base((Keyword)kind, ref md) { }

		internal TdCurrentSequencedKeyword(string text, CurrentSequencedKeyword kind, ref AtomMetadata md): base(text, (Keyword)kind, ref md) { }

		public static implicit operator TdCurrentSequencedKeyword(CurrentSequencedKeyword kind) 
			=> TdEmit.Instance.CurrentSequencedKeyword(kind);

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.CurrentSequencedKeyword;
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => TdCurrentSequencedKeyword.nodeIndex;
		/// <summary>
		/// Read when the type is initialized, ahead of nodeIndex, because static field initializers
		/// run in the order written.
		/// </summary>
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		static readonly int nodeIndex = Atom.GetNodeIndex();
		private const long uniqueKey = 639276723624453828L;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdCurrentSequencedKeyword>
		{
			protected override TdCurrentSequencedKeyword CreateObject(SerializerContext ctx) => new TdCurrentSequencedKeyword();

			public override long Key => TdCurrentSequencedKeyword.uniqueKey;
		}
	}
}
