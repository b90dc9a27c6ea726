// Added: NzsPunctuator of the Netezza script AST is used by the first commit (207's own language services,
// delegate provider, matcher processor and template reader, 116 NzToSnow) but not held by it; written from
// those callers on the pattern of its generated twin PgsPunctuator of 048_MiberiaPgScriptAst.
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Netezza.Script.Ast
{
    /// <summary>
    /// Punctuator atom. Its kind holds the character code, for example 59 for a semicolon, and that
    /// code fits in a ushort.
    /// </summary>
    public class NzsPunctuator : NzsAtom
    {
		private ushort kind;

		#region Metadata initializers
		/// <summary>
		/// Metadata for this node is constructed from the existing <paramref name="md"/> list.
		/// </summary>
		/// <param name="kind"> The kind of the punctuator to create. </param>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal NzsPunctuator(Punctuator kind, ref EmitMetadata md)
			: base((int)kind, ref md)
		{ }
		/// <summary>
		/// A new metadata list(<see cref="AtomMetadata"/>) will be created for this node.
		/// </summary>
		/// <param name="kind"> The kind of the punctuator to create. </param>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal NzsPunctuator(Punctuator kind, ref AtomMetadata md)
			: base(kind.ToText(), ref md)
		{ }
		/// <summary>
		/// A new metadata list(<see cref="AtomMetadata"/>) will be created for this node.
		/// </summary>
		/// <param name="text"> The text of the new atom. </param>
		/// <param name="kind"> The kind of the punctuator to create. </param>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal NzsPunctuator(string text, Punctuator kind, ref AtomMetadata md)
			: base(text, (int)kind, ref md)
		{ }
		/// <summary>As above, for metadata passed by value (124's NzsParser).</summary>
		internal NzsPunctuator(string text, Punctuator kind, AtomMetadata md)
			: this(text, kind, ref md)
		{ }

		#endregion
		#region Version control constants
		/// <summary>
		/// Serialization key. Changing it breaks reading of data already serialized with this key.
		/// </summary>
		private const long uniqueKey = 639277017483419754L;
		#endregion

		#region Generic constructors
		/// <summary>
		/// Initializes a new instance
		/// </summary>
		protected NzsPunctuator() { }

		/// <summary> Builds a new <see cref="NzsPunctuator"/> from the specified <see cref="Punctuator"/>. </summary>
		/// <param name="punctuator"> The value to convert. </param>
		/// <returns> A new <see cref="NzsPunctuator"/>. </returns>
		public static implicit operator NzsPunctuator(Punctuator punctuator)
			=> NzsEmit.Instance.Punctuator(punctuator);
		#endregion

		#region Type generated code
		[ExcludeFromCodeCoverage]
		protected override int AstType => NzsConstants.Punctuator;
		#endregion
		#region Kind generated code
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => nodeIndex;
		static readonly int nodeIndex = Atom.GetNodeIndex();
		#endregion
		#region Kind member
		[ExcludeFromCodeCoverage]
		public Punctuator Kind => (Punctuator)kind;
		#endregion

		#region Members and child nodes

		[ExcludeFromCodeCoverage]
		protected override int IntKind => kind;

		[ExcludeFromCodeCoverage]
		protected override string SetKind(int value, bool getText)
		{
			kind = (ushort)value;
			// The text comes from PunctuatorExt, so an unknown kind throws
			// InvalidOperationException.
			if (getText) return PunctuatorExt.ToText((Punctuator)kind);
			return null;
		}
		#endregion

		#region Structural equality generated code
		[ExcludeFromCodeCoverage]
		public override bool SEquals(IAst other)
		{
			NzsPunctuator node = other as NzsPunctuator;
			// Punctuators compare by kind only. A NzsComma and a plain comma punctuator compare
			// as equal.
			return node != null
				&& node.kind == this.kind
				;
		}
		#endregion

		#region Serialization
		/// <summary>
		/// Manages serialization and deserialization of <see cref="NzsPunctuator"/>.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Serializer<NzsPunctuator>
		{
			public override long Key => uniqueKey;

			protected override NzsPunctuator CreateObject(SerializerContext ctx)
			{
				return new NzsPunctuator();
			}
		}
		#endregion
	}
}
