// Added: RSsComma of the Redshift script AST is used by the first commit (154's RSsEmit, 145's RSsParser,
// 204 RSToSnow) but not held by it; written from those callers on the pattern of its twin in the PostgreSQL
// script AST (048, itself written on the pattern of 174's Ansi script AST and the generated twins of
// 103_MiberiaCalScriptAst and 176_MiberiaHvScriptAst).
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.RS.Script.Ast
{
    /// <summary>
    /// Comma token. Its kind is always Punctuator.Comma, but it has its own AST type and
    /// serialization key.
    /// </summary>
    public class RSsComma : RSsPunctuator
    {
		#region Version control constants
		private const long uniqueKey = 639276917637433911L;
		#endregion

		#region Metadata initializers
		/// <summary>
		/// Metadata for this node is constructed from the existing <paramref name="md"/> list.
		/// </summary>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal RSsComma(ref EmitMetadata md)
			: base(Punctuator.Comma, ref md)
		{ }
		/// <summary>
		/// A new metadata list(<see cref="AtomMetadata"/>) will be created for this node.
		/// </summary>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal RSsComma(ref AtomMetadata md)
			: base(Punctuator.Comma, ref md)
		{ }
		#endregion

		#region Generic constructors
		/// <summary> Initializes a new instance. </summary>
		private RSsComma() { }
		#endregion

		#region Type generated code
		[ExcludeFromCodeCoverage]
		protected override int AstType => RSsConstants.Comma;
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
		/// Manages serialization and deserialization of <see cref="RSsComma"/>.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		private class Serializer : RSsPunctuator.Serializer
		{
			/// <summary>
			/// Uses its own key so that deserializing gives back a RSsComma and not a plain
			/// RSsPunctuator.
			/// </summary>
			public override long Key => uniqueKey;

			protected override RSsPunctuator CreateObject(SerializerContext ctx)
			{
				// Returns a RSsComma typed as the base class. The kind must be restored after
				// this.
				return new RSsComma();
			}
		}
		#endregion
	}
}
