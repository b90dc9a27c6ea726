using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Cal.Script.Ast
{
    /// <summary>
    /// Punctuator atom. Its kind holds the character code, for example 59 for a semicolon, and that
    /// code fits in a ushort.
    /// </summary>
    public class CalsPunctuator : CalsAtom
    {
		private ushort kind;

		#region Metadata initializers
		/// <summary>
		/// Metadata for this node is constructed from the existing <paramref name="md"/> list.
		/// </summary>
		/// <param name="kind"> The kind of the punctuator to create. </param>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal CalsPunctuator(Punctuator kind, ref EmitMetadata md)
			: base((int)kind, ref md)
		{ }
		/// <summary>
		/// A new metadata list(<see cref="AtomMetadata"/>) will be created for this node.
		/// </summary>
		/// <param name="kind"> The kind of the punctuator to create. </param>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal CalsPunctuator(Punctuator kind, ref AtomMetadata md)
			: base(kind.ToText(), ref md)
		{ }
		/// <summary>
		/// A new metadata list(<see cref="AtomMetadata"/>) will be created for this node.
		/// </summary>
		/// <param name="text"> The text of the new atom. </param>
		/// <param name="kind"> The kind of the punctuator to create. </param>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal CalsPunctuator(string text, Punctuator kind, ref AtomMetadata md)
			: base(text, (int)kind, ref md)
		{ }

		#endregion
		#region Version control constants
		/// <summary>
		/// Serialization key. Changing it breaks reading of data already serialized with this key.
		/// </summary>
		private const long uniqueKey = 639276723835414954L;
		#endregion

		#region Generic constructors
		/// <summary>
		/// Initializes a new instance
		/// </summary>
		protected CalsPunctuator() { }

		/// <summary> Builds a new <see cref="CalsPunctuator"/> from the specified <see cref="Punctuator"/>. </summary>
		/// <param name="punctuator"> The value to convert. </param>
		/// <returns> A new <see cref="CalsPunctuator"/>. </returns>
		public static implicit operator CalsPunctuator(Punctuator punctuator)
			=> CalsEmit.Instance.Punctuator(punctuator);
		#endregion

		#region Type generated code
		[ExcludeFromCodeCoverage]
		protected override int AstType => CalsConstants.Punctuator;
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
			CalsPunctuator node = other as CalsPunctuator;
			// Punctuators compare by kind only. A CalsComma and a plain comma punctuator compare
			// as equal.
			return node != null
				&& node.kind == this.kind
				;
		}
		#endregion

		#region Serialization
		/// <summary>
		/// Manages serialization and deserialization of <see cref="CalsPunctuator"/>.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Serializer<CalsPunctuator>
		{
			public override long Key => uniqueKey;

			protected override CalsPunctuator CreateObject(SerializerContext ctx)
			{
				return new CalsPunctuator();
			}
		}
		#endregion
	}
}
