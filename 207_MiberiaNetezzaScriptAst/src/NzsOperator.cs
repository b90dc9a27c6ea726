// Added: NzsOperator of the Netezza script AST is used by the first commit (207's own language services,
// delegate provider, matcher processor and template reader, 116 NzToSnow) but not held by it; written from
// those callers on the pattern of its generated twin PgsOperator of 048_MiberiaPgScriptAst.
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
    /// Operator atom. Its kind is stored as a ushort, and two operators are equal when their kinds
    /// are equal.
    /// </summary>
    public class NzsOperator : NzsAtom, IUnfixedAtom
    {
		private ushort kind;

		#region Version control constants
		private const long uniqueKey = 639277017483419589L;
		#endregion

		#region Metadata initializers
		/// <summary>
		/// Metadata for this node is constructed from the existing <paramref name="md"/> list.
		/// </summary>
		/// <param name="kind"> The kind of the new operator. </param>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal NzsOperator(Operator kind, ref EmitMetadata md)
			: base(kind.ToString(), (int)kind, ref md)
		{ }
		/// <summary>
		/// A new metadata list(<see cref="AtomMetadata"/>) will be created for this node.
		/// </summary>
		/// <param name="kind"> The kind of the new operator. </param>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal NzsOperator(Operator kind, ref AtomMetadata md)
			: base(EnumValues.GetText(kind), (int)kind, ref md)
		{ }

		#endregion
		#region Generic constructors
		/// <summary> Initializes a new <see cref="NzsOperator"/> instance. </summary>
		private NzsOperator() { }

		/// <summary> Builds a new <see cref="NzsOperator"/> from the specified <see cref="Operator"/>. </summary>
		/// <param name="operator"> The value to convert. </param>
		/// <returns> A new <see cref="NzsOperator"/>. </returns>
		public static implicit operator NzsOperator(Operator @operator)
			=> NzsEmit.Instance.Operator(@operator);
		#endregion

		#region Type generated code
		[ExcludeFromCodeCoverage]
		protected override int AstType => NzsConstants.Operator;
		#endregion
		#region Kind generated code
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => nodeIndex;
		static readonly int nodeIndex = Atom.GetNodeIndex();
		#endregion
		#region Kind member
		[ExcludeFromCodeCoverage]
		public Operator Kind => (Operator)kind;
		#endregion

		#region Members and child nodes

		[ExcludeFromCodeCoverage]
		protected override int IntKind => kind;

		[ExcludeFromCodeCoverage]
		protected override string SetKind(int value, bool getText)
		{
			// The value is truncated to 16 bits. Values of Operator outside its declared members
			// are cast without any check.
			kind = (ushort)value;
			// The text comes from the OperatorExt table. While that table is empty, asking for
			// text throws IndexOutOfRangeException.
			if (getText) return OperatorExt.ToText((Operator)kind);
			return null;
		}
		#endregion

		#region Structural equality generated code
		[ExcludeFromCodeCoverage]
		public override bool SEquals(IAst other)
		{
			NzsOperator node = other as NzsOperator;
			return node != null
				&& node.kind == this.kind
				;
		}
		#endregion

		#region Serialization
		/// <summary>
		/// Manages serialization and deserialization of <see cref="NzsOperator"/>.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		private class Serializer : Serializer<NzsOperator>
		{
			public override long Key => uniqueKey;

			protected override NzsOperator CreateObject(SerializerContext ctx)
			{
				// Creates an empty operator for deserialization. The base serializer must restore
				// its kind afterwards.
				return new NzsOperator();
			}
		}
		#endregion
	}
}
