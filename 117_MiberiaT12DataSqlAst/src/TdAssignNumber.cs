/*
 * Defines the node that pairs an assignment operator with a numeric literal, with Assign in slot 0
 * and Number in slot 1. The internal constructors check both members for null, then chain to
 * protected constructors that store them. The error-node constructors leave both members unset.
 * The node factory creates error nodes and builders, while Copy, Replace and the builder produce
 * new nodes through TdEmit. The nested serializer writes and reads the two children in one fixed
 * order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using ComposableAttribute = System.ComponentModel.Composition.ExportAttribute;
namespace Miberia.T12Data.Sql.Ast {
	[ExcludeFromCodeCoverage]
	public partial class TdAssignNumber
	{
		private const long uniqueKey = 639276723623937346L;

		internal TdAssignNumber(SqlOperator assign, SqlLiteral number)
			: this(MemberValidation(assign, number) ? assign : null, number, 0)
		{ }

		/// <summary>
		/// Checks Assign, then Number, and throws ArgumentNullException naming the first null one.
		/// Returning true lets the call sit inside the constructor-chain ternary, which then always
		/// forwards assign.
		/// </summary>
		private static bool MemberValidation(SqlOperator assign, SqlLiteral number)
		{
			var parameterName = assign == null ? "Assign" :
			number == null ? "Number" :

				null;
			if (parameterName != null)
			{
				throw new ArgumentNullException(parameterName, "TdAssignNumber must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter is unused and only separates this unchecked constructor from the
		/// validating one with the same member types. The serializer calls it directly, so
		/// deserialized nodes skip the null check.
		/// </summary>
		protected TdAssignNumber(SqlOperator assign, SqlLiteral number, int __filler)
			: base(0)
		{
			Assign = assign;
			Number = number;
		}

		internal TdAssignNumber(SqlOperator assign, SqlLiteral number, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(assign, number) ? assign : null, number)
		{}
		protected TdAssignNumber(ref LocationInfo locationInfo, SqlOperator assign, SqlLiteral number)
			: base(ref locationInfo, false)
		{
			Assign = assign;
			Number = number;
		}

		protected TdAssignNumber(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		protected internal TdAssignNumber(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error-node constructor: it passes isError true to the base and leaves Assign and Number
		/// null.
		/// </summary>
		protected internal TdAssignNumber(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		protected TdAssignNumber(PlainAtom node)
			: base(node)
		{
		}

		protected override int AstType => TdConstants.AssignNumber;
    
		/// <summary>
		/// Maps a child index to its member in declaration order. Any index outside 0..1 throws,
		/// which matches SlotCount of 2.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index) {
				case 0: return slot.Fill(Assign);
				case 1: return slot.Fill(Number);
			}
			throw new ArgumentException("Index out of bounds");
		}

		protected override int SlotCount => 2;
		private static NodeFactory factory;
		/// <summary>
		/// The factory is created on first access and reused afterwards.
		/// </summary>
		public static Factory<TdAssignNumber, Builder> Factory => factory ?? (factory = new NodeFactory());

		private class NodeFactory : Factory<TdAssignNumber, Builder> {
			protected override TdAssignNumber CreateErrorNode(ref LocationInfo location)
			{
				return new TdAssignNumber(ref location);
			}
			protected override TdAssignNumber CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdAssignNumber(text);
			}

			public override Builder CreateBuilder(TdAssignNumber node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// Only Number can be overridden, and a null argument keeps the current Number. Assign is
		/// always carried over, and TrackCopy records the copy against trackerTokenSource.
		/// </summary>
		public TdAssignNumber Copy(
			SqlLiteral number = null,
			ICopyTrackerTokenSource trackerTokenSource = null) {
			var copy = TdEmit.Instance.CreateAssignNumber(
			Assign,
			number == null ? Number : number);

			TrackCopy(copy, trackerTokenSource);

			return copy;
		}

		/// <summary>
		/// Applies the replacer context to each child in slot order and builds a new node from the
		/// results.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateAssignNumber(
			ctx.Apply(Assign),
			ctx.Apply(Number));
		}

		[ExcludeFromCodeCoverage]
		[ComposableAttribute(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdAssignNumber>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// This write order must match CreateObject, which reads Assign first and then Number.
			/// </summary>
			protected override void WriteChildren(TdAssignNumber node, SerializerContext ctx) {
				ctx.Write(node.Assign);
				ctx.Write(node.Number);
			}

			protected override TdAssignNumber CreateObject(SerializerContext ctx) {
				return new TdAssignNumber(
				(SqlOperator)ctx.Read(),
				(SqlLiteral)ctx.Read(),
				0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdAssignNumber>
		{
			SqlLiteral number;

			public Builder(TdAssignNumber origin = null) 
			: base(origin)
			{
				if (origin != null) {
					number = origin.Number;
				}
			}

			public override int TypeId => TdConstants.AssignNumber;

			public SqlLiteral Number
			{
				get { return number; }
				set {
					// A null Number is rejected only for a new node. When there is an origin, null
					// is allowed, and BuildImpl's Copy then keeps the origin's Number.
					if (Origin == null && value == null) {
						throw new ArgumentNullException(nameof(value), "Number value can't be null.");
					}
					number = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, the build is a Copy carrying the copy-tracker token. Otherwise
			/// TdEmit creates a node from number and the collected Comments, and any
			/// ArgumentNullException it raises is rethrown through GetMissingMemberException.
			/// </summary>
			protected override TdAssignNumber BuildImpl()
			{
				if (Origin != null) {
					return Origin.Copy(
					number,
					CopyTrackerToken);
				}
				else {
					try {
						return TdEmit.Instance.AssignNumber(
						number,
						Comments);
					}
					catch (ArgumentNullException e) {
						throw GetMissingMemberException(e);
					}
				}
			}
		}
	}
}
