/*
 * Keyword atom whose kind is an OutDirOrSSystemKeywords value, cast to Keyword when handed to the
 * TdsKeyword base. It can be made from a kind with emit metadata, from parsed text, kind and atom
 * metadata, or by implicit conversion of a bare kind through TdsEmit.Instance. The exported
 * serializer creates instances through the private parameterless constructor and identifies itself
 * by a fixed key.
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
	public class TdsOutDirOrSSystemKeywords : TdsKeyword, IUnfixedAtom
	{
		private const long uniqueKey = 639276723739525886L;

		private TdsOutDirOrSSystemKeywords() { }

		internal TdsOutDirOrSSystemKeywords(OutDirOrSSystemKeywords kind, ref EmitMetadata md)
			: base ((Keyword)kind, ref md)
		{ }
		internal TdsOutDirOrSSystemKeywords(string text, OutDirOrSSystemKeywords kind, ref AtomMetadata md)
			: base (text, (Keyword) kind, ref md)
		{ }

		public static implicit operator TdsOutDirOrSSystemKeywords(OutDirOrSSystemKeywords kind) => TdsEmit.Instance.OutDirOrSSystemKeywords(kind);

		#region Node definition and members

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.OutDirOrSSystemKeywords;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;
        /// <summary>
        /// GetNodeIndex runs once per type, at static initialization, and the result is shared by
        /// every instance.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdsOutDirOrSSystemKeywords>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override TdsOutDirOrSSystemKeywords CreateObject(SerializerContext ctx)
				=> new TdsOutDirOrSSystemKeywords();

			public override long Key => uniqueKey;
		}
		#endregion
	}
}
