// Added: HvsOperator of the Hive script AST, used by the first commit (176's own nodes, language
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
    /// Operator atom. Its kind is stored as a ushort, and two operators are equal when their kinds
    /// are equal.
    /// </summary>
    public class HvsOperator : HvsAtom, IUnfixedAtom
    {
		private ushort kind;

		#region Version control constants
		private const long uniqueKey = 639276723799000105L;
		#endregion

		#region Metadata initializers
		/// <summary>
		/// Metadata for this node is constructed from the existing <paramref name="md"/> list.
		/// </summary>
		/// <param name="kind"> The kind of the new operator. </param>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal HvsOperator(Operator kind, ref EmitMetadata md)
			: base(kind.ToString(), (int)kind, ref md)
		{ }
		/// <summary>
		/// A new metadata list(<see cref="AtomMetadata"/>) will be created for this node.
		/// </summary>
		/// <param name="kind"> The kind of the new operator. </param>
		/// <param name="md"> The existing metadata from the emitter. </param>
		internal HvsOperator(Operator kind, ref AtomMetadata md)
			: base(EnumValues.GetText(kind), (int)kind, ref md)
		{ }

		#endregion
		#region Generic constructors
		/// <summary> Initializes a new <see cref="HvsOperator"/> instance. </summary>
		private HvsOperator() { }

		/// <summary> Builds a new <see cref="HvsOperator"/> from the specified <see cref="Operator"/>. </summary>
		/// <param name="operator"> The value to convert. </param>
		/// <returns> A new <see cref="HvsOperator"/>. </returns>
		public static implicit operator HvsOperator(Operator @operator)
			=> HvsEmit.Instance.Operator(@operator);
		#endregion

		#region Type generated code
		[ExcludeFromCodeCoverage]
		protected override int AstType => HvsConstants.Operator;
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
			HvsOperator node = other as HvsOperator;
			return node != null
				&& node.kind == this.kind
				;
		}
		#endregion

		#region Serialization
		/// <summary>
		/// Manages serialization and deserialization of <see cref="HvsOperator"/>.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		private class Serializer : Serializer<HvsOperator>
		{
			public override long Key => uniqueKey;

			protected override HvsOperator CreateObject(SerializerContext ctx)
			{
				// Creates an empty operator for deserialization. The base serializer must restore
				// its kind afterwards.
				return new HvsOperator();
			}
		}
		#endregion
	}
}
