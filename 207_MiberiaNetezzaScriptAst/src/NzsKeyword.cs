// Added: NzsKeyword of the Netezza script AST is used by the first commit (207's own language services,
// delegate provider, matcher processor and template reader, 116 NzToSnow) but not held by it; written from
// those callers on the pattern of its generated twin PgsKeyword of 048_MiberiaPgScriptAst.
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
    /// Keyword atom. Its kind is stored as a ushort, so Keyword values must fit in 0 to 65535.
    /// </summary>
    public class NzsKeyword : NzsAtom
    {
		private ushort kind;

		#region Version control constants
		/// <summary>
		/// Serialization key. Changing it breaks reading of data already serialized with this key.
		/// </summary>
		private const long uniqueKey = 639277017483419249L;
		#endregion

		#region Metadata initializers
		/// <summary>
		/// Metadata for this node is constructed from the existing <paramref name="md"/> list.
		/// </summary>
		/// <param name="kind"> The kind of the keyword to create. </param>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal NzsKeyword(Keyword kind, ref EmitMetadata md)
			: base((int)kind, ref md)
		{ }
		/// <summary>
		/// A new metadata list(<see cref="AtomMetadata"/>) will be created for this node.
		/// </summary>
		/// <param name="text"> The text of the new atom. </param>
		/// <param name="kind"> The kind of the keyword to create. </param>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal NzsKeyword(string text, Keyword kind, ref AtomMetadata md)
			: base(text, (int)kind, ref md)
		{ }
		/// <summary>As above, for metadata passed by value (124's NzsParser).</summary>
		internal NzsKeyword(string text, Keyword kind, AtomMetadata md)
			: this(text, kind, ref md)
		{ }
		#endregion

		#region Generic constructors
		/// <summary>
		/// Initializes a new instance
		/// </summary>
		protected NzsKeyword() { }

		/// <summary> Builds a new <see cref="NzsKeyword"/> from the specified <see cref="Keyword"/>. </summary>
		/// <param name="keyword"> The value to convert. </param>
		/// <returns> A new <see cref="NzsKeyword"/>. </returns>
		public static implicit operator NzsKeyword(Keyword keyword)
			=> NzsEmit.Instance.Keyword(keyword);
		#endregion

		#region Type generated code
		[ExcludeFromCodeCoverage]
		protected override int AstType => NzsConstants.Keyword;
		#endregion
		#region Kind generated code
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => nodeIndex;
		static readonly int nodeIndex = Atom.GetNodeIndex();
		#endregion
		#region Kind member
		[ExcludeFromCodeCoverage]
		public Keyword Kind => (Keyword)kind;
		#endregion

		#region Members and child nodes

		[ExcludeFromCodeCoverage]
		protected override int IntKind => kind;

		[ExcludeFromCodeCoverage]
		protected override string SetKind(int value, bool getText)
		{
			// The value is truncated to 16 bits, so a value above 65535 wraps around. For example,
			// 65536 becomes 0.
			kind = (ushort)value;
			// The text comes from KeywordExt. With its table empty, asking for text throws
			// IndexOutOfRangeException.
			if (getText) return KeywordExt.ToText((Keyword)kind);
			return null;
		}
		#endregion

		#region Structural equality generated code
		[ExcludeFromCodeCoverage]
		public override bool SEquals(IAst other)
		{
			NzsKeyword node = other as NzsKeyword;
			// Keywords compare by kind only. The same keyword spelled with different text is still
			// equal.
			return node != null
				&& node.kind == this.kind
				;
		}
		#endregion

		#region Serialization
		/// <summary>
		/// Manages serialization and deserialization of <see cref="NzsKeyword"/>.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		private class Serializer : Serializer<NzsKeyword>
		{
			public override long Key => uniqueKey;
			
			protected override NzsKeyword CreateObject(SerializerContext ctx)
			{
				// Creates an empty keyword for deserialization. The base serializer must restore
				// kind through SetKind afterwards.
				return new NzsKeyword();
			}
		}
		#endregion
	}
}
