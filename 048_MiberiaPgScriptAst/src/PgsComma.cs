// Added: PgsComma of the Pg script AST is used by the first commit (048's own language services, matcher
// processor and template reader, 078's PgsParser, 211 PgToSnow, 207 Netezza script AST) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and the generated twins of
// 103_MiberiaCalScriptAst, 154_MiberiaRSScriptAst (RSsEmit) and 176_MiberiaHvScriptAst.
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Pg.Script.Ast
{
    /// <summary>
    /// Comma token. Its kind is always Punctuator.Comma, but it has its own AST type and
    /// serialization key.
    /// </summary>
    public class PgsComma : PgsPunctuator
    {
		#region Version control constants
		private const long uniqueKey = 639276917483418511L;
		#endregion

		#region Metadata initializers
		/// <summary>
		/// Metadata for this node is constructed from the existing <paramref name="md"/> list.
		/// </summary>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal PgsComma(ref EmitMetadata md)
			: base(Punctuator.Comma, ref md)
		{ }
		/// <summary>
		/// A new metadata list(<see cref="AtomMetadata"/>) will be created for this node.
		/// </summary>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal PgsComma(ref AtomMetadata md)
			: base(Punctuator.Comma, ref md)
		{ }
		#endregion

		#region Generic constructors
		/// <summary> Initializes a new instance. </summary>
		private PgsComma() { }
		#endregion

		#region Type generated code
		[ExcludeFromCodeCoverage]
		protected override int AstType => PgsConstants.Comma;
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
		/// Manages serialization and deserialization of <see cref="PgsComma"/>.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		private class Serializer : PgsPunctuator.Serializer
		{
			/// <summary>
			/// Uses its own key so that deserializing gives back a PgsComma and not a plain
			/// PgsPunctuator.
			/// </summary>
			public override long Key => uniqueKey;

			protected override PgsPunctuator CreateObject(SerializerContext ctx)
			{
				// Returns a PgsComma typed as the base class. The kind must be restored after
				// this.
				return new PgsComma();
			}
		}
		#endregion
	}
}
