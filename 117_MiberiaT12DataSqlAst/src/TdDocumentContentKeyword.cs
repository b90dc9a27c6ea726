/*
 * Wraps a DocumentContentKeyword value as a TdKeyword atom, passing the enum to the base as a
 * Keyword. TdEmit.Instance produces instances for the implicit conversion, and the nested
 * serializer produces them by key.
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
	public class TdDocumentContentKeyword : TdKeyword, IUnfixedAtom
	{
		/// <summary>
		/// Only this class and its nested Serializer can call this, so other code creates instances
		/// through TdEmit.Instance or the internal constructors.
		/// </summary>
		private TdDocumentContentKeyword(): base() { }

		internal TdDocumentContentKeyword(DocumentContentKeyword kind, ref EmitMetadata md): base((Keyword)kind, ref md) { }

		internal TdDocumentContentKeyword(string text, DocumentContentKeyword kind, ref AtomMetadata md): base(text, (Keyword)kind, ref md) { }

		public static implicit operator TdDocumentContentKeyword(DocumentContentKeyword kind) 
			=> TdEmit.Instance.DocumentContentKeyword(kind);

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.DocumentContentKeyword;
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => TdDocumentContentKeyword.nodeIndex;
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		static readonly int nodeIndex = Atom.GetNodeIndex();
		/// <summary>
		/// The serializer key for this class, distinct from the other keys in this document.
		/// </summary>
		private const long uniqueKey = 639276723624454259L;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdDocumentContentKeyword>
		{
			protected override TdDocumentContentKeyword CreateObject(SerializerContext ctx) => new TdDocumentContentKeyword();

			public override long Key => TdDocumentContentKeyword.uniqueKey;
		}
	}
}
