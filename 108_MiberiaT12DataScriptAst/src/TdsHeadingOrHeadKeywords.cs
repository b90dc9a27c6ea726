/*
 * Keyword atom whose kind is a HeadingOrHeadKeywords value, cast to Keyword for the TdsKeyword
 * base. Nodes are built from a kind and emit metadata, from source text plus kind and atom
 * metadata, or implicitly from a bare kind through TdsEmit. The exported serializer recreates them
 * through the private parameterless constructor under a fixed key.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common;
using Zenletia.Common.AST;
namespace Miberia.T12Data.Script.Ast
{
	public class TdsHeadingOrHeadKeywords : TdsKeyword, IUnfixedAtom
	{
		private const long uniqueKey = 639276723739525735L;

		private TdsHeadingOrHeadKeywords() { }

		internal TdsHeadingOrHeadKeywords(HeadingOrHeadKeywords kind, ref EmitMetadata md)
			: base ((Keyword)kind, ref md)
		{ }
		internal TdsHeadingOrHeadKeywords(string text, HeadingOrHeadKeywords kind, ref AtomMetadata md)
			: base (text, (Keyword) kind, ref md)
		{ }

		public static implicit operator TdsHeadingOrHeadKeywords(HeadingOrHeadKeywords kind) => TdsEmit.Instance.HeadingOrHeadKeywords(kind);

		#region Node definition and members

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.HeadingOrHeadKeywords;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;
        /// <summary>
        /// Computed once, when the type is initialized, and returned for every instance.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdsHeadingOrHeadKeywords>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override TdsHeadingOrHeadKeywords CreateObject(SerializerContext ctx)
				=> new TdsHeadingOrHeadKeywords();

			public override long Key => uniqueKey;
		}
		#endregion
	}
}
