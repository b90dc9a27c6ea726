// Added: AnsisIdent of the Ansi script AST is used by the first commit (124 AnsisParser, 174's own
// language services, matcher processor and template reader, 187 AnsiToSnow) but not held by it; written
// from those callers on the pattern of the generated twin CalsIdent of 103_MiberiaCalScriptAst.
using Zenletia.Common.AST;
using Zenletia.Common;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Serialization;

namespace Miberia.Ansi.Script.Ast
{
    /// <summary>
    /// Identifier atom. Its identity is its text.
    /// </summary>
    public class AnsisIdent : AnsisAtom, IUnfixedAtom
    {
		#region Version control constants
		private const long uniqueKey = 639276917435414245L;
		#endregion

		#region Metadata initializers
		/// <summary>
		/// Metadata for this node is constructed from the existing <paramref name="md"/> list.
		/// </summary>
		/// <param name="text"> The text of the new atom. </param>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal AnsisIdent(string text, ref AtomMetadata md)
			: base(text, ref md)
		{ }
		/// <summary>
		/// A new metadata list(<see cref="AtomMetadata"/>) will be created for this node.
		/// </summary>
		/// <param name="text"> The text of the new atom. </param>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal AnsisIdent(string text, ref EmitMetadata md)
			: base(text, ref md)
		{ }

		#endregion

		#region Generic constructors
		/// <summary> Initializes a new instance. </summary>
		private AnsisIdent() { }
		#endregion

		#region Fix-up (string constant) generated code
		/// <summary> Determines whether two nodes are structurally equal. </summary>
		/// <param name="other"> other node. </param>
		/// <returns> <c>true</c> if the nodes are equal, <c>false</c> otherwise. </returns>
		public override bool SEquals(IAst other)
		{
			AnsisIdent node = other as AnsisIdent;
			// Equality compares only the text and the type. Metadata and location are ignored.
			return node != null && node.Text == this.Text;
		}
		#endregion

		#region Metadata configuration generated code
		#endregion

		#region Type generated code
		[ExcludeFromCodeCoverage]
		protected override int AstType => AnsisConstants.Ident;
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
		/// Manages serialization and deserialization of <see cref="AnsisIdent"/>.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		private class Serializer : Serializer<AnsisIdent>
		{
			public override long Key => uniqueKey;

			protected override AnsisIdent CreateObject(SerializerContext ctx)
			{
				// Creates an empty identifier for deserialization. The base serializer is expected
				// to fill in its text and metadata afterwards.
				return new AnsisIdent();
			}
		}
		#endregion
	}
}
