// Added: the first commit uses this node class (DsBasicExprEmit.CreateBinaryExpr, DsBasicExprConstants.BinaryExpr, the
// delegate provider, the matchers, the parser (073) and the DataStage translator of 023) but does not hold
// it; written from its callers, in the form of the other generated node classes (DsBasicExprKeywordBinaryExpr).
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.Ds.DsBasicExpr.AST
{
	/// <summary>
	/// left op right with an operator token (+, -, *, /, :, =, <>, <, >, AND, OR ...).
	/// </summary>
	public class DsBasicExprBinaryExpr : DsBasicExprExpression
	{
		/// <summary>
		/// Nodes made by the validating constructors never hold a null Left, Operator or Right,
		/// while the error constructors below leave all three null.
		/// </summary>
		public readonly DsBasicExprExpression Left;
		public readonly DsBasicExprOperator Operator;
		public readonly DsBasicExprExpression Right;

		public const string NodeName = "BinaryExpr";

		private static NodeFactory factory;
		/// <summary>
		/// The Serializer reports this constant as its Key, so the serialized form of this node
		/// kind is tied to this value.
		/// </summary>
		private const long uniqueKey = 639276725183000002L;

		/// <summary>
		/// MemberValidation runs inside the constructor-initializer argument list, so a null member
		/// throws before any base constructor runs. The ternary always yields left, because
		/// MemberValidation either returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DsBasicExprBinaryExpr(DsBasicExprExpression left, DsBasicExprOperator @operator, DsBasicExprExpression right)
			: this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(DsBasicExprExpression left, DsBasicExprOperator @operator, DsBasicExprExpression right)
		{
			// The first null wins. For example, a null left and a null right name only "Left", and
			// right is not reported until left is supplied.
			string missing =
				left == null ? "Left" :
				@operator == null ? "Operator" :
				right == null ? "Right" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "DsBasicExprBinaryExpr must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int only separates this overload from the validating one. Members are stored
		/// without checks, so callers such as CreateObject must supply complete data.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DsBasicExprBinaryExpr(DsBasicExprExpression left, DsBasicExprOperator @operator, DsBasicExprExpression right, int __filler)
			: base(0)
		{
			Left = left;
			Operator = @operator;
			Right = right;
		}

		/// <summary>
		/// Same validation as the constructor above, but the node also keeps the given source
		/// location and is built as a non-error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal DsBasicExprBinaryExpr(DsBasicExprExpression left, DsBasicExprOperator @operator, DsBasicExprExpression right, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right)
		{
		}

		[ExcludeFromCodeCoverage]
		protected DsBasicExprBinaryExpr(ref LocationInfo locationInfo, DsBasicExprExpression left, DsBasicExprOperator @operator, DsBasicExprExpression right)
			: base(ref locationInfo, false)
		{
			Left = left;
			Operator = @operator;
			Right = right;
		}

		/// <summary>
		/// Passes isError through without setting any member, so Left, Operator and Right stay
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected DsBasicExprBinaryExpr(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal DsBasicExprBinaryExpr(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Always builds an error node, with all three members null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal DsBasicExprBinaryExpr(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected DsBasicExprBinaryExpr(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => DsBasicExprConstants.BinaryExpr;

		/// <summary>
		/// Index 0 is Left, 1 is Operator and 2 is Right. Index 3 or any negative index throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 3.
			switch (index)
			{
				case 0:
					return slot.Fill(Left);
				case 1:
					return slot.Fill(Operator);
				case 2:
					return slot.Fill(Right);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		/// <summary>
		/// The factory is created on the first read and reused after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<DsBasicExprBinaryExpr, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public DsBasicExprBinaryExpr Copy(DsBasicExprExpression left = null, DsBasicExprExpression right = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Operator cannot be changed through Copy, so the copy always has this node's
			// operator. A null argument keeps the current child, so Copy(right: x) yields Left,
			// Operator, x, and no child can be removed this way.
			var copy = DsBasicExprEmit.Instance.CreateBinaryExpr(left ?? Left, Operator, right ?? Right);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, Replace passes Operator through the context as well, so a replacement
			// can change the operator too.
			return DsBasicExprEmit.Instance.CreateBinaryExpr(ctx.Apply(Left), ctx.Apply(Operator), ctx.Apply(Right));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<DsBasicExprBinaryExpr, Builder>
		{
			protected override DsBasicExprBinaryExpr CreateErrorNode(ref LocationInfo location)
			{
				return new DsBasicExprBinaryExpr(ref location);
			}

			protected override DsBasicExprBinaryExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new DsBasicExprBinaryExpr(text);
			}

			public override Builder CreateBuilder(DsBasicExprBinaryExpr node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<DsBasicExprBinaryExpr>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(DsBasicExprBinaryExpr node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Left);
				// Operator is written between the two operands, matching slot index 1.
				ctx.Write(node.Operator);
				ctx.Write(node.Right);
			}

			/// <summary>
			/// The reads are cast in Left, Operator, Right order. A stream written in any other
			/// order fails the casts with an InvalidCastException.
			/// </summary>
			protected override DsBasicExprBinaryExpr CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new DsBasicExprBinaryExpr((DsBasicExprExpression)ctx.Read(), (DsBasicExprOperator)ctx.Read(), (DsBasicExprExpression)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<DsBasicExprBinaryExpr>
		{
			/// <summary>
			/// The builder keeps only the two operands, so it has no way to set or change the
			/// operator.
			/// </summary>
			private Member<DsBasicExprExpression> left;
			private Member<DsBasicExprExpression> right;

			/// <summary>
			/// Seeding from origin lets a builder edit one operand of an existing node while
			/// keeping the other.
			/// </summary>
			public Builder(DsBasicExprBinaryExpr origin = null) : base(origin)
			{
				if (origin != null)
				{
					left.Value = origin.Left;
					right.Value = origin.Right;
				}
			}

			public override int TypeId => DsBasicExprConstants.BinaryExpr;

			public DsBasicExprExpression Left
			{
				get => left.Value;
				// Null is rejected here, so an operand can be replaced through this setter but
				// never cleared.
				set => left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this);
			}

			public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : DsBasicExprExpression
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref left);
			}

			public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DsBasicExprExpression
			{
				left.SetBuilder(builder, this);
			}

			public MemberProxy<DsBasicExprExpression> GetLeftSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.left);
			}

			public DsBasicExprExpression Right
			{
				get => right.Value;
				set => right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this);
			}

			public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : DsBasicExprExpression
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref right);
			}

			public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DsBasicExprExpression
			{
				right.SetBuilder(builder, this);
			}

			public MemberProxy<DsBasicExprExpression> GetRightSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.right);
			}

			protected override DsBasicExprBinaryExpr BuildImpl()
			{
				// With an origin, the build goes through Copy, so the result keeps the origin's
				// Operator along with the current left and right values.
				if (Origin != null)
				{
					return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
				}
				try
				{
					// Without an origin, the node is built from the two operands and the builder's
					// Comments.
					return DsBasicExprEmit.Instance.BinaryExpr(left.GetValue(), right.GetValue(), Comments);
				}
				catch (ArgumentNullException exception)
				{
					// An ArgumentNullException from a missing member is rethrown as the builder's
					// missing-member exception.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
