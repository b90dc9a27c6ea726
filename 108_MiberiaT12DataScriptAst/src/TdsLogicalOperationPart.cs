/*
 * Defines the immutable syntax-tree node for one step of a logical operation, an operator paired
 * with its right-hand expression, together with its factory, serializer and mutable builder. The
 * internal constructors reject a null operator or operand before storing them, while the
 * error-node constructors leave both unset. GetSlot exposes the two members in order, and the
 * serializer writes and reads them in that same order. The Builder keeps the operator as a plain
 * Operator kind rather than a TdsOperator node. On its copy path that kind is turned back into a
 * node through TdsEmit.Operator.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsLogicalOperationPart : TdsExpr
	{
		/// <summary>
		/// Operator node that sits between the preceding operand and Right.
		/// </summary>
		public readonly TdsOperator LogicalOperator;

		public readonly TdsExpr Right;

		public const string NodeName = "LogicalOperationPart";

		private static NodeFactory factory;

		/// <summary>
		/// Returned by Serializer.Key to tag serialized nodes of this type.
		/// </summary>
		private const long uniqueKey = 639276723738895071L;

		/// <summary>
		/// MemberValidation throws or returns true, so logicalOperator passes through unchanged
		/// once both members have been checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsLogicalOperationPart(TdsOperator logicalOperator, TdsExpr right)
			: this((MemberValidation(logicalOperator, right) ? logicalOperator : null), right, 0)
		{
		}

		/// <summary>
		/// Checks LogicalOperator before Right, so when both are null the exception names
		/// "LogicalOperator".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsOperator logicalOperator, TdsExpr right)
		{
			string text = ((logicalOperator == null) ? "LogicalOperator" : ((right == null) ? "Right" : null));
			if (text != null)
			{
				throw new ArgumentNullException(text, "TdsLogicalOperationPart must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Non-validating constructor that the serializer uses; the int argument only separates its
		/// signature from the internal one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsLogicalOperationPart(TdsOperator logicalOperator, TdsExpr right, int __filler)
			: base(0)
		{
			this.LogicalOperator = logicalOperator;
			this.Right = right;
		}

		/// <summary>
		/// Performs the same null check as the two-argument constructor and also records the source
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsLogicalOperationPart(TdsOperator logicalOperator, TdsExpr right, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(logicalOperator, right) ? logicalOperator : null), right)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsLogicalOperationPart(ref LocationInfo locationInfo, TdsOperator logicalOperator, TdsExpr right)
			: base(ref locationInfo, isError: false)
		{
			this.LogicalOperator = logicalOperator;
			this.Right = right;
		}

		/// <summary>
		/// Error-node constructors from here down assign neither member, so LogicalOperator and
		/// Right stay null on such nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsLogicalOperationPart(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsLogicalOperationPart(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsLogicalOperationPart(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsLogicalOperationPart(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdsConstants.LogicalOperationPart;

		/// <summary>
		/// Slot 0 yields the operator and slot 1 yields Right; any other index throws, which
		/// matches SlotCount of 2.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			return index switch
			{
				0 => slot.Fill(LogicalOperator), 
				1 => slot.Fill(Right), 
				_ => throw new ArgumentException("Index out of bounds"), 
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<TdsLogicalOperationPart, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// A null right keeps Right, and an operator without a value keeps the existing
		/// LogicalOperator node; a supplied kind always produces a new operator node. For example,
		/// Copy(right: x) reuses the same operator node, while Copy(kind) does not.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsLogicalOperationPart Copy(Operator? logicalOperator = default(Operator?), TdsExpr right = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsLogicalOperationPart tdsLogicalOperationPart = TdsEmit.Instance.CreateLogicalOperationPart(logicalOperator.HasValue ? TdsEmit.Instance.Operator(logicalOperator.Value) : LogicalOperator, right ?? Right);
			TrackCopy(tdsLogicalOperationPart, trackerTokenSource);
			return tdsLogicalOperationPart;
		}

		/// <summary>
		/// Applies the replacer context to both members and emits a new node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateLogicalOperationPart(ctx.Apply(LogicalOperator), ctx.Apply(Right));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsLogicalOperationPart, Builder>
		{
			protected override TdsLogicalOperationPart CreateErrorNode(ref LocationInfo location)
			{
				return new TdsLogicalOperationPart(ref location);
			}

			protected override TdsLogicalOperationPart CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsLogicalOperationPart(text);
			}

			public override Builder CreateBuilder(TdsLogicalOperationPart node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdsLogicalOperationPart>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The operator is written before Right, and CreateObject reads them back in that
			/// order.
			/// </summary>
			protected override void WriteChildren(TdsLogicalOperationPart node, SerializerContext ctx)
			{
				ctx.Write<TdsOperator>(node.LogicalOperator);
				ctx.Write<TdsExpr>(node.Right);
			}

			/// <summary>
			/// Arguments are evaluated left to right, so the first Read returns the operator and
			/// the second returns Right, with no null checks.
			/// </summary>
			protected override TdsLogicalOperationPart CreateObject(SerializerContext ctx)
			{
				return new TdsLogicalOperationPart((TdsOperator)ctx.Read(), (TdsExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsLogicalOperationPart>
		{
			/// <summary>
			/// Only the operator kind is kept; without an origin it starts at the default Operator
			/// value, and BuildImpl passes that value on unless the setter has been used.
			/// </summary>
			private Operator logicalOperator;

			private BaseBuilder.Member<TdsExpr> right;

			/// <summary>
			/// With an origin, the kind is read from the origin's operator node and Right starts as
			/// the origin's operand.
			/// </summary>
			public Builder(TdsLogicalOperationPart origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					logicalOperator = origin.LogicalOperator.Kind;
					right.Value = origin.Right;
				}
			}

			public override int TypeId => TdsConstants.LogicalOperationPart;

			public Operator LogicalOperator
			{
				get
				{
					return logicalOperator;
				}
				set
				{
					logicalOperator = value;
					SetModified();
				}
			}

			public TdsExpr Right
			{
				get
				{
					return right.Value;
				}
				set
				{
					right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this);
				}
			}

			public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsExpr, TNode, TBuilder>(factory, ref right);
			}

			public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsExpr
			{
				right.SetBuilder((IAstBuilder<TdsExpr>)builder, this);
			}

			public MemberProxy<TdsExpr> GetRightSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, TdsExpr>(this, builder => ref builder.right);
			}

			/// <summary>
			/// On the origin path, logicalOperator converts to an Operator? that has a value, so
			/// Copy always creates a new operator node even when the kind is unchanged. The fresh
			/// path also passes the builder's Comments, and an ArgumentNullException there becomes
			/// the missing-member exception.
			/// </summary>
			protected override TdsLogicalOperationPart BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(logicalOperator, right.GetValue(), CopyTrackerToken);
				}
				try
				{
					return TdsEmit.Instance.LogicalOperationPart(logicalOperator, right.GetValue(), Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
