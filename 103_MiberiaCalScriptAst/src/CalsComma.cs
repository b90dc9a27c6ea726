using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Cal.Script.Ast
{
    /// <summary>
    /// Comma token. Its kind is always Punctuator.Comma, but it has its own AST type and
    /// serialization key.
    /// </summary>
    public class CalsComma : CalsPunctuator
    {
		#region Version control constants
		private const long uniqueKey = 639276723835413711L;
		#endregion

		#region Metadata initializers
		/// <summary>
		/// Metadata for this node is constructed from the existing <paramref name="md"/> list.
		/// </summary>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal CalsComma(ref EmitMetadata md)
			: base(Punctuator.Comma, ref md)
		{ }
		/// <summary>
		/// A new metadata list(<see cref="AtomMetadata"/>) will be created for this node.
		/// </summary>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal CalsComma(ref AtomMetadata md)
			: base(Punctuator.Comma, ref md)
		{ }
		#endregion

		#region Generic constructors
		/// <summary> Initializes a new instance. </summary>
		private CalsComma() { }
		#endregion

		#region Type generated code
		[ExcludeFromCodeCoverage]
		protected override int AstType => CalsConstants.Comma;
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
		/// Manages serialization and deserialization of <see cref="CalsComma"/>.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		private class Serializer : CalsPunctuator.Serializer
		{
			/// <summary>
			/// Uses its own key so that deserializing gives back a CalsComma and not a plain
			/// CalsPunctuator.
			/// </summary>
			public override long Key => uniqueKey;

			protected override CalsPunctuator CreateObject(SerializerContext ctx)
			{
				// Returns a CalsComma typed as the base class. The kind must be restored after
				// this.
				return new CalsComma();
			}
		}
		#endregion
	}
}
