/*
 * Wraps a DocumentContentSequenceKeyword value as a TdKeyword atom that, unlike the other keyword
 * classes in this document, also implements ISqlPreArgument. Instances are created through
 * TdEmit.Instance or the MEF-exported nested serializer.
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
	/// <summary>
	/// ISqlPreArgument is added beside IUnfixedAtom, so this atom can be passed wherever that
	/// interface is required.
	/// </summary>
	public class TdDocumentContentSequenceKeyword : TdKeyword, IUnfixedAtom, ISqlPreArgument
	{
		private TdDocumentContentSequenceKeyword(): base() { }

		internal TdDocumentContentSequenceKeyword(DocumentContentSequenceKeyword kind, ref EmitMetadata md): base((Keyword)kind, ref md) { }

		/// <summary>
		/// Takes the source text and AtomMetadata by reference and forwards them, with the kind
		/// cast to Keyword, to the base.
		/// </summary>
		internal TdDocumentContentSequenceKeyword(string text, DocumentContentSequenceKeyword kind, ref AtomMetadata md): base(text, (Keyword)kind, ref md) { }

		public static implicit operator TdDocumentContentSequenceKeyword(DocumentContentSequenceKeyword kind) 
			=> TdEmit.Instance.DocumentContentSequenceKeyword(kind);

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.DocumentContentSequenceKeyword;
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => TdDocumentContentSequenceKeyword.nodeIndex;
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		/// <summary>
		/// One index per class, fetched once at type initialization.
		/// </summary>
		static readonly int nodeIndex = Atom.GetNodeIndex();
		private const long uniqueKey = 639276723624454398L;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdDocumentContentSequenceKeyword>
		{
			protected override TdDocumentContentSequenceKeyword CreateObject(SerializerContext ctx) => new TdDocumentContentSequenceKeyword();

			public override long Key => TdDocumentContentSequenceKeyword.uniqueKey;
		}
	}
}
