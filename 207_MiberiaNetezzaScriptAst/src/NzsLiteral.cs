// Added: NzsLiteral of the Netezza script AST is used by the first commit (207's own language services,
// delegate provider, matcher processor and template reader, 116 NzToSnow) but not held by it; written from
// those callers on the pattern of its generated twin PgsLiteral of 048_MiberiaPgScriptAst.
using Zenletia.Common.AST;
using Zenletia.Common;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Serialization;

namespace Miberia.Netezza.Script.Ast
{
    /// <summary>
    /// Literal atom. It has both a kind and a text, and both are kept because the text is not
    /// derived from the kind.
    /// </summary>
    public class NzsLiteral : NzsAtom, IAtomWithKind<LiteralKind>, IUnfixedAtom
    {
		private ushort kind;

		#region Version control constants
		private const long uniqueKey = 639277017483419423L;
		#endregion

		#region Metadata initializers
		/// <summary>
		/// Metadata for this node is constructed from the existing <paramref name="md"/> list.
		/// </summary>
		/// <param name="text"> The text of the new atom. </param>
		/// <param name="kind"> The kind of the new literal. </param>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal NzsLiteral(string text, LiteralKind kind, ref EmitMetadata md)
			: base(text, (int)kind, ref md)
		{ }
		/// <summary>
		/// A new metadata list(<see cref="AtomMetadata"/>) will be created for this node.
		/// </summary>
		/// <param name="text"> The text of the new atom. </param>
		/// <param name="kind"> The kind of the new literal. </param>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal NzsLiteral(string text, LiteralKind kind, ref AtomMetadata md)
			: base(text, (int)kind, ref md)
		{ }

		#endregion

		#region Generic constructors
		/// <summary> Initializes a new instance. </summary>
		private NzsLiteral() { }
		#endregion

		#region Type generated code
		[ExcludeFromCodeCoverage]
		protected override int AstType => NzsConstants.Literal;
		#endregion
		#region Kind generated code
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => nodeIndex;
		static readonly int nodeIndex = Atom.GetNodeIndex();
		#endregion
		#region Kind member
		[ExcludeFromCodeCoverage]
		public LiteralKind Kind => (LiteralKind)kind;
		#endregion

		#region Members and child nodes

		[ExcludeFromCodeCoverage]
		protected override int IntKind => kind;

		[ExcludeFromCodeCoverage]
		protected override string SetKind(int value, bool getText)
		{
			// Returns null whether or not text is requested, because a literal's text can't be
			// worked out from its kind.
			kind = (ushort)value;
			return null;

		}
		#endregion

		#region Structural equality generated code
		[ExcludeFromCodeCoverage]
		public override bool SEquals(IAst other)
		{
			NzsLiteral node = other as NzsLiteral;
			// Two literals are equal only when both their kind and their text match. For example,
			// the same number written in two ways stays different.
			return node != null
				&& node.kind == this.kind
				&& node.Text == this.Text
				;
		}
		#endregion

		#region Serialization
		/// <summary>
		/// Manages serialization and deserialization of <see cref="NzsLiteral"/>.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		private class Serializer : Serializer<NzsLiteral>
		{
			public override long Key => uniqueKey;

			protected override NzsLiteral CreateObject(SerializerContext ctx)
			{
				// Creates an empty literal for deserialization. The base serializer must restore
				// its kind and text afterwards.
				return new NzsLiteral();
			}
		}
		#endregion
	}
}
