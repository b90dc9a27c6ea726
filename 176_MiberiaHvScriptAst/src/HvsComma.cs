// Added: HvsComma of the Hive script AST, used by the first commit (176's own nodes, language
// services and delegate provider, 159's HvsParser, 208's DbxsParser, 064 HvToSnow) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and of its Pg twin (048).
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Hv.Script.Ast
{
    /// <summary>
    /// Comma token. Its kind is always Punctuator.Comma, but it has its own AST type and
    /// serialization key.
    /// </summary>
    public class HvsComma : HvsPunctuator
    {
		#region Version control constants
		private const long uniqueKey = 639276723799000101L;
		#endregion

		#region Metadata initializers
		/// <summary>
		/// Metadata for this node is constructed from the existing <paramref name="md"/> list.
		/// </summary>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal HvsComma(ref EmitMetadata md)
			: base(Punctuator.Comma, ref md)
		{ }
		/// <summary>
		/// A new metadata list(<see cref="AtomMetadata"/>) will be created for this node.
		/// </summary>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal HvsComma(ref AtomMetadata md)
			: base(Punctuator.Comma, ref md)
		{ }
		#endregion

		#region Generic constructors
		/// <summary> Initializes a new instance. </summary>
		private HvsComma() { }
		#endregion

		#region Type generated code
		[ExcludeFromCodeCoverage]
		protected override int AstType => HvsConstants.Comma;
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
		/// Manages serialization and deserialization of <see cref="HvsComma"/>.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		private class Serializer : HvsPunctuator.Serializer
		{
			/// <summary>
			/// Uses its own key so that deserializing gives back a HvsComma and not a plain
			/// HvsPunctuator.
			/// </summary>
			public override long Key => uniqueKey;

			protected override HvsPunctuator CreateObject(SerializerContext ctx)
			{
				// Returns a HvsComma typed as the base class. The kind must be restored after
				// this.
				return new HvsComma();
			}
		}
		#endregion
	}
}
