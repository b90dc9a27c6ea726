/*
 * Wraps a BinaryJson value as a TdKeyword atom that reports a fixed AST type constant and a
 * per-type node index. It also registers a serializer for the atom under a long key.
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
	public class TdBinaryJsonKeyword : TdKeyword, IUnfixedAtom
	{
		private TdBinaryJsonKeyword(): base() { }

		internal TdBinaryJsonKeyword(BinaryJson kind, ref EmitMetadata md): base((Keyword)kind, ref md) { }

		internal TdBinaryJsonKeyword(string text, BinaryJson kind, ref AtomMetadata md): base(text, (Keyword)kind, ref md) { }

		public static implicit operator TdBinaryJsonKeyword(BinaryJson kind) 
			=> TdEmit.Instance.BinaryJsonKeyword(kind);

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.BinaryJsonKeyword;
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => TdBinaryJsonKeyword.nodeIndex;
		/// <summary>
		/// Static field initializers run in the order written, so TdLanguageServices.InitToken is
		/// read before Atom.GetNodeIndex is called for nodeIndex.
		/// </summary>
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		/// <summary>
		/// Computed once, when the type is initialized, and shared by every instance through
		/// NodeIndex.
		/// </summary>
		static readonly int nodeIndex = Atom.GetNodeIndex();
		private const long uniqueKey = 639276723624453151L;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdBinaryJsonKeyword>
		{
			protected override TdBinaryJsonKeyword CreateObject(SerializerContext ctx) => new TdBinaryJsonKeyword();

			public override long Key => TdBinaryJsonKeyword.uniqueKey;
		}
	}
}
