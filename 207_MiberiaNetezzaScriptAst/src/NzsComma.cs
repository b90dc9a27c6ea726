// Added: NzsComma of the Netezza script AST is used by the first commit (207's own language services,
// delegate provider, matcher processor and template reader, 116 NzToSnow) but not held by it; written from
// those callers on the pattern of its generated twin PgsComma of 048_MiberiaPgScriptAst.
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Netezza.Script.Ast
{
    /// <summary>
    /// Comma token. Its kind is always Punctuator.Comma, but it has its own AST type and
    /// serialization key.
    /// </summary>
    public class NzsComma : NzsPunctuator
    {
		#region Version control constants
		private const long uniqueKey = 639277017483418511L;
		#endregion

		#region Metadata initializers
		/// <summary>
		/// Metadata for this node is constructed from the existing <paramref name="md"/> list.
		/// </summary>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal NzsComma(ref EmitMetadata md)
			: base(Punctuator.Comma, ref md)
		{ }
		/// <summary>
		/// A new metadata list(<see cref="AtomMetadata"/>) will be created for this node.
		/// </summary>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal NzsComma(ref AtomMetadata md)
			: base(Punctuator.Comma, ref md)
		{ }
		#endregion

		#region Generic constructors
		/// <summary> Initializes a new instance. </summary>
		private NzsComma() { }
		#endregion

		#region Type generated code
		[ExcludeFromCodeCoverage]
		protected override int AstType => NzsConstants.Comma;
		#endregion
		#region Kind generated code
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => nodeIndex;
		static readonly int nodeIndex = Atom.GetNodeIndex();
		#endregion
		#region Kind member
		#endregion

		#region Serialization
		/// <summary>
		/// Manages serialization and deserialization of <see cref="NzsComma"/>.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		private class Serializer : NzsPunctuator.Serializer
		{
			/// <summary>
			/// Uses its own key so that deserializing gives back a NzsComma and not a plain
			/// NzsPunctuator.
			/// </summary>
			public override long Key => uniqueKey;

			protected override NzsPunctuator CreateObject(SerializerContext ctx)
			{
				// Returns a NzsComma typed as the base class. The kind must be restored after
				// this.
				return new NzsComma();
			}
		}
		#endregion
	}
}
