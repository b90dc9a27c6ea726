// Added: the first commit uses this node class (SsisExprEmit.CreateGreaterThan, SsisExprConstants.GreaterThan, the
// delegate provider, the matchers, the parser (195) and the SSIS translator of 023) but does not hold it;
// written from its callers, in the form of the other generated node classes (the twin InfExprGreaterThan of 097).
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.SsisExpr.AST
{
	/// <summary>
	/// left > right.
	/// </summary>
	public class SsisExprGreaterThan : SsisExprBinaryOperation
	{

		/// <summary>
		/// Hides the base class's NodeName with this node's own name.
		/// </summary>
		public new const string NodeName = "GreaterThan";

		private static NodeFactory factory;
		/// <summary>
		/// Key reported by the nested Serializer. It ends in 007, while the ≥ node uses 009 and the
		/// ≤ node uses 010, so the node types shown never share a key.
		/// </summary>
		private const long uniqueKey = 639276725215000007L;

		/// <summary>
		/// MemberValidation runs in the constructor initializer and either throws or returns true,
		/// so the conditional always forwards left as is. For example, a null operator with
		/// non-null operands throws ArgumentNullException with ParamName "Operator".
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SsisExprGreaterThan(SsisExprExpression left, SsisExprOperator @operator, SsisExprExpression right)
			: this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SsisExprExpression left, SsisExprOperator @operator, SsisExprExpression right)
		{
			// The first null in Left, Operator, Right order wins; with only right and left null,
			// the result is "Left".
			string missing =
				left == null ? "Left" :
				@operator == null ? "Operator" :
				right == null ? "Right" :
				null;
			if (missing != null)
			{
				// The member name, not a C# parameter name, becomes ParamName.
				throw new ArgumentNullException(missing, "SsisExprGreaterThan must not contain null members.");
			}
			// The bool result exists so the check can run inside the this(...) arguments, where
			// statements are not allowed.
			return true;
		}

		/// <summary>
		/// The int parameter only separates this signature from the validating one, and it is
		/// ignored. No null checks happen here, and the serializer and the validating constructor
		/// both use it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SsisExprGreaterThan(SsisExprExpression left, SsisExprOperator @operator, SsisExprExpression right, int __filler)
			: base(left, @operator, right, 0)
		{

		}

		/// <summary>
		/// Validates the same way as the three-member constructor, then passes the location on to
		/// the protected location constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SsisExprGreaterThan(SsisExprExpression left, SsisExprOperator @operator, SsisExprExpression right, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SsisExprGreaterThan(ref LocationInfo locationInfo, SsisExprExpression left, SsisExprOperator @operator, SsisExprExpression right)
			: base(ref locationInfo, left, @operator, right)
		{

		}

		/// <summary>
		/// Passes the error flag through unchanged; the location-only constructor below always sets
		/// it to true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SsisExprGreaterThan(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node holding raw text, created by NodeFactory.CreateErrorNode.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SsisExprGreaterThan(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Always marks the node as an error; NodeFactory creates error nodes from a location
		/// through it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SsisExprGreaterThan(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SsisExprGreaterThan(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// The same constant as Builder.TypeId, so a builder and its result agree on the type id.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => SsisExprConstants.GreaterThan;

		/// <summary>
		/// Index 0 gives Left, 1 the operator token and 2 Right; an index of 3 or more, or a
		/// negative one, throws ArgumentException.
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
		/// The factory is made on first use and reused after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SsisExprGreaterThan, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new SsisExprGreaterThan Copy(SsisExprExpression left = null, SsisExprExpression right = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only the operands can be replaced, and the operator token is always this node's own.
			// A null argument keeps the current operand through ??, so Copy(left: x) keeps Right
			// and Operator.
			var copy = SsisExprEmit.Instance.CreateGreaterThan(left ?? Left, Operator, right ?? Right);
			// The token source may be left at its null default and is passed to TrackCopy
			// unchanged.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Replacement applies the context to the operator token as well as both operands,
			// which Copy never does.
			return SsisExprEmit.Instance.CreateGreaterThan(ctx.Apply(Left), ctx.Apply(Operator), ctx.Apply(Right));
		}

		/// <summary>
		/// Both base-typed copy hooks delegate to Copy, so the result stays an SsisExprGreaterThan.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SsisExprBinaryOperation CopyBinaryOperation(SsisExprExpression left, SsisExprExpression right, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(left, right, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected override SsisExprBinaryOperation<SsisExprOperator> CopyBinaryOperationʾ1(SsisExprExpression left, SsisExprExpression right, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(left, right, trackerTokenSource);
		}

		/// <summary>
		/// Makes the error nodes and builders handed out by the public Factory property.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SsisExprGreaterThan, Builder>
		{
			protected override SsisExprGreaterThan CreateErrorNode(ref LocationInfo location)
			{
				return new SsisExprGreaterThan(ref location);
			}

			protected override SsisExprGreaterThan CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SsisExprGreaterThan(text);
			}

			public override Builder CreateBuilder(SsisExprGreaterThan node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported as an ISerializerDelegate so MEF composition can find this serializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SsisExprGreaterThan>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SsisExprGreaterThan node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Left);
				ctx.Write(node.Operator);
				ctx.Write(node.Right);
			}

			/// <summary>
			/// The three reads follow the write order of WriteChildren. A child of the wrong type
			/// fails its cast with InvalidCastException.
			/// </summary>
			protected override SsisExprGreaterThan CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new SsisExprGreaterThan((SsisExprExpression)ctx.Read(), (SsisExprOperator)ctx.Read(), (SsisExprExpression)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SsisExprGreaterThan>
		{
			/// <summary>
			/// The builder keeps only the two operands; the operator token comes from the origin
			/// through Copy when there is one.
			/// </summary>
			private Member<SsisExprExpression> left;
			private Member<SsisExprExpression> right;

			/// <summary>
			/// Seeds both operand members from the origin when one is given; otherwise they keep
			/// their default state.
			/// </summary>
			public Builder(SsisExprGreaterThan origin = null) : base(origin)
			{
				if (origin != null)
				{
					left.Value = origin.Left;
					right.Value = origin.Right;
				}
			}

			public override int TypeId => SsisExprConstants.GreaterThan;

			public SsisExprExpression Left
			{
				get => left.Value;
				set => left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this);
			}

			public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SsisExprExpression
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref left);
			}

			public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SsisExprExpression
			{
				left.SetBuilder(builder, this);
			}

			public MemberProxy<SsisExprExpression> GetLeftSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.left);
			}

			public SsisExprExpression Right
			{
				get => right.Value;
				// A null right operand is refused here with ArgumentNullException.
				set => right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this);
			}

			public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SsisExprExpression
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Passes the right member by reference to GetBuilder along with the factory.
				return GetBuilder(factory, ref right);
			}

			public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SsisExprExpression
			{
				right.SetBuilder(builder, this);
			}

			public MemberProxy<SsisExprExpression> GetRightSlot()
			{
				// Returns a proxy over the right member taken by reference, so changes through it
				// update this builder.
				return CreateMemberProxy(this, builder => ref builder.right);
			}

			/// <summary>
			/// With an origin, the result is a copy in which a null GetValue() operand keeps the
			/// origin's operand through the ?? in Copy.
			/// </summary>
			protected override SsisExprGreaterThan BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
				}
				try
				{
					// Without an origin, the node is built by the shared emitter from the operands
					// and the builder's comments.
					return SsisExprEmit.Instance.GreaterThan(left.GetValue(), right.GetValue(), Comments);
				}
				catch (ArgumentNullException exception)
				{
					// The caught ArgumentNullException is replaced by the exception
					// GetMissingMemberException builds from it.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
