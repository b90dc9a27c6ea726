// Added: HvsPunctuator of the Hive script AST, used by the first commit (176's own nodes, language
// services and delegate provider, 159's HvsParser, 208's DbxsParser, 064 HvToSnow) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and of its Pg twin (048).
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Hv.Script.Ast
{
    /// <summary>
    /// Punctuator atom. Its kind holds the character code, for example 59 for a semicolon, and that
    /// code fits in a ushort.
    /// </summary>
    public class HvsPunctuator : HvsAtom
    {
		private ushort kind;

		#region Metadata initializers
		/// <summary>
		/// Metadata for this node is constructed from the existing <paramref name="md"/> list.
		/// </summary>
		/// <param name="kind"> The kind of the punctuator to create. </param>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal HvsPunctuator(Punctuator kind, ref EmitMetadata md)
			: base((int)kind, ref md)
		{ }
		/// <summary>
		/// A new metadata list(<see cref="AtomMetadata"/>) will be created for this node.
		/// </summary>
		/// <param name="kind"> The kind of the punctuator to create. </param>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal HvsPunctuator(Punctuator kind, ref AtomMetadata md)
			: base(kind.ToText(), ref md)
		{ }
		/// <summary>
		/// A new metadata list(<see cref="AtomMetadata"/>) will be created for this node.
		/// </summary>
		/// <param name="text"> The text of the new atom. </param>
		/// <param name="kind"> The kind of the punctuator to create. </param>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal HvsPunctuator(string text, Punctuator kind, ref AtomMetadata md)
			: base(text, (int)kind, ref md)
		{ }
		/// <summary>As above, for metadata passed by value (124's HvsParser).</summary>
		internal HvsPunctuator(string text, Punctuator kind, AtomMetadata md)
			: this(text, kind, ref md)
		{ }

		#endregion
		#region Version control constants
		/// <summary>
		/// Serialization key. Changing it breaks reading of data already serialized with this key.
		/// </summary>
		private const long uniqueKey = 639276723799000106L;
		#endregion

		#region Generic constructors
		/// <summary>
		/// Initializes a new instance
		/// </summary>
		protected HvsPunctuator() { }

		/// <summary> Builds a new <see cref="HvsPunctuator"/> from the specified <see cref="Punctuator"/>. </summary>
		/// <param name="punctuator"> The value to convert. </param>
		/// <returns> A new <see cref="HvsPunctuator"/>. </returns>
		public static implicit operator HvsPunctuator(Punctuator punctuator)
			=> HvsEmit.Instance.Punctuator(punctuator);
		#endregion

		#region Type generated code
		[ExcludeFromCodeCoverage]
		protected override int AstType => HvsConstants.Punctuator;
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
			HvsPunctuator node = other as HvsPunctuator;
			// Punctuators compare by kind only. A HvsComma and a plain comma punctuator compare
			// as equal.
			return node != null
				&& node.kind == this.kind
				;
		}
		#endregion

		#region Serialization
		/// <summary>
		/// Manages serialization and deserialization of <see cref="HvsPunctuator"/>.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Serializer<HvsPunctuator>
		{
			public override long Key => uniqueKey;

			protected override HvsPunctuator CreateObject(SerializerContext ctx)
			{
				return new HvsPunctuator();
			}
		}
		#endregion
	}
}
