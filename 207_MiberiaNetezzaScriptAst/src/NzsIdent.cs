// Added: NzsIdent of the Netezza script AST is used by the first commit (207's own language services,
// delegate provider, matcher processor and template reader, 116 NzToSnow) but not held by it; written from
// those callers on the pattern of its generated twin PgsIdent of 048_MiberiaPgScriptAst.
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
    /// Identifier atom. Its identity is its text.
    /// </summary>
    public class NzsIdent : NzsAtom, IUnfixedAtom
    {
		#region Version control constants
		private const long uniqueKey = 639277017483419045L;
		#endregion

		#region Metadata initializers
		/// <summary>
		/// Metadata for this node is constructed from the existing <paramref name="md"/> list.
		/// </summary>
		/// <param name="text"> The text of the new atom. </param>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal NzsIdent(string text, ref AtomMetadata md)
			: base(text, ref md)
		{ }
		/// <summary>
		/// A new metadata list(<see cref="AtomMetadata"/>) will be created for this node.
		/// </summary>
		/// <param name="text"> The text of the new atom. </param>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal NzsIdent(string text, ref EmitMetadata md)
			: base(text, ref md)
		{ }

		#endregion

		#region Generic constructors
		/// <summary> Initializes a new instance. </summary>
		private NzsIdent() { }
		#endregion

		#region Fix-up (string constant) generated code
		/// <summary> Determines whether two nodes are structurally equal. </summary>
		/// <param name="other"> other node. </param>
		/// <returns> <c>true</c> if the nodes are equal, <c>false</c> otherwise. </returns>
		public override bool SEquals(IAst other)
		{
			NzsIdent node = other as NzsIdent;
			// Equality compares only the text and the type. Metadata and location are ignored.
			return node != null && node.Text == this.Text;
		}
		#endregion

		#region Metadata configuration generated code
		#endregion

		#region Type generated code
		[ExcludeFromCodeCoverage]
		protected override int AstType => NzsConstants.Ident;
		#endregion
		#region Kind generated code
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => nodeIndex;
		/// <summary>
		/// Each atom class takes its own index from Atom.GetNodeIndex when its type is initialized.
		/// </summary>
		static readonly int nodeIndex = Atom.GetNodeIndex();
		#endregion
		#region Kind member
		#endregion
		#region Serialization
		/// <summary>
		/// Manages serialization and deserialization of <see cref="NzsIdent"/>.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		private class Serializer : Serializer<NzsIdent>
		{
			public override long Key => uniqueKey;

			protected override NzsIdent CreateObject(SerializerContext ctx)
			{
				// Creates an empty identifier for deserialization. The base serializer is expected
				// to fill in its text and metadata afterwards.
				return new NzsIdent();
			}
		}
		#endregion
	}
}
