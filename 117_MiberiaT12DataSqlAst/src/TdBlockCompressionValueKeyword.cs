/*
 * Wraps a BlockCompressionValue value as a TdKeyword atom, casting the enum to Keyword for the
 * base. TdEmit.Instance supplies instances for the implicit conversion, and the nested serializer
 * supplies empty ones for deserialization.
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
	public class TdBlockCompressionValueKeyword : TdKeyword, IUnfixedAtom
	{
		private TdBlockCompressionValueKeyword(): base() { }

		internal TdBlockCompressionValueKeyword(BlockCompressionValue kind, ref EmitMetadata md): base((Keyword)kind, ref md) { }

		/// <summary>
		/// Unlike the EmitMetadata constructor, this one also takes the source text and uses
		/// AtomMetadata, and it hands both to the base unchanged.
		/// </summary>
		internal TdBlockCompressionValueKeyword(string text, BlockCompressionValue kind, ref AtomMetadata md): base(text, (Keyword)kind, ref md) { }

		public static implicit operator TdBlockCompressionValueKeyword(BlockCompressionValue kind) 
			=> TdEmit.Instance.BlockCompressionValueKeyword(kind);

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.BlockCompressionValueKeyword;
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => TdBlockCompressionValueKeyword.nodeIndex;
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		static readonly int nodeIndex = Atom.GetNodeIndex();
		private const long uniqueKey = 639276723624453276L;

		/// <summary>
		/// Export with the ISerializerDelegate contract lets a MEF container that imports that
		/// contract discover this serializer without explicit registration.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdBlockCompressionValueKeyword>
		{
			protected override TdBlockCompressionValueKeyword CreateObject(SerializerContext ctx) => new TdBlockCompressionValueKeyword();

			public override long Key => TdBlockCompressionValueKeyword.uniqueKey;
		}
	}
}
