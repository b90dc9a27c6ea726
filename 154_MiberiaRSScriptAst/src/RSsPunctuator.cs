// Added: RSsPunctuator of the Redshift script AST is used by the first commit (154's RSsEmit, 145's RSsParser,
// 204 RSToSnow) but not held by it; written from those callers on the pattern of its twin in the PostgreSQL
// script AST (048, itself written on the pattern of 174's Ansi script AST and the generated twins of
// 103_MiberiaCalScriptAst and 176_MiberiaHvScriptAst).
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.RS.Script.Ast
{
    /// <summary>
    /// Punctuator atom. Its kind holds the character code, for example 59 for a semicolon, and that
    /// code fits in a ushort.
    /// </summary>
    public class RSsPunctuator : RSsAtom
    {
		private ushort kind;

		#region Metadata initializers
		/// <summary>
		/// Metadata for this node is constructed from the existing <paramref name="md"/> list.
		/// </summary>
		/// <param name="kind"> The kind of the punctuator to create. </param>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal RSsPunctuator(Punctuator kind, ref EmitMetadata md)
			: base((int)kind, ref md)
		{ }
		/// <summary>
		/// A new metadata list(<see cref="AtomMetadata"/>) will be created for this node.
		/// </summary>
		/// <param name="kind"> The kind of the punctuator to create. </param>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal RSsPunctuator(Punctuator kind, ref AtomMetadata md)
			: base(kind.ToText(), ref md)
		{ }
		/// <summary>
		/// A new metadata list(<see cref="AtomMetadata"/>) will be created for this node.
		/// </summary>
		/// <param name="text"> The text of the new atom. </param>
		/// <param name="kind"> The kind of the punctuator to create. </param>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal RSsPunctuator(string text, Punctuator kind, ref AtomMetadata md)
			: base(text, (int)kind, ref md)
		{ }
		/// <summary>As above, for metadata passed by value (124's RSsParser).</summary>
		internal RSsPunctuator(string text, Punctuator kind, AtomMetadata md)
			: this(text, kind, ref md)
		{ }

		#endregion
		#region Version control constants
		/// <summary>
		/// Serialization key. Changing it breaks reading of data already serialized with this key.
		/// </summary>
		private const long uniqueKey = 639276917637435154L;
		#endregion

		#region Generic constructors
		/// <summary>
		/// Initializes a new instance
		/// </summary>
		protected RSsPunctuator() { }

		/// <summary> Builds a new <see cref="RSsPunctuator"/> from the specified <see cref="Punctuator"/>. </summary>
		/// <param name="punctuator"> The value to convert. </param>
		/// <returns> A new <see cref="RSsPunctuator"/>. </returns>
		public static implicit operator RSsPunctuator(Punctuator punctuator)
			=> RSsEmit.Instance.Punctuator(punctuator);
		#endregion

		#region Type generated code
		[ExcludeFromCodeCoverage]
		protected override int AstType => RSsConstants.Punctuator;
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
			RSsPunctuator node = other as RSsPunctuator;
			// Punctuators compare by kind only. A RSsComma and a plain comma punctuator compare
			// as equal.
			return node != null
				&& node.kind == this.kind
				;
		}
		#endregion

		#region Serialization
		/// <summary>
		/// Manages serialization and deserialization of <see cref="RSsPunctuator"/>.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Serializer<RSsPunctuator>
		{
			public override long Key => uniqueKey;

			protected override RSsPunctuator CreateObject(SerializerContext ctx)
			{
				return new RSsPunctuator();
			}
		}
		#endregion
	}
}
