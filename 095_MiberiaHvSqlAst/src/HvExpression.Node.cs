// Added: the other half of the partial node class HvExpression (its first half, HvNodesTypes.cs, declares only
// its members); the first commit uses it (HvEmit.CreateExpression, HvConstants.Expression, the delegate provider, the
// matchers and the parser) but does not hold this half; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
	public partial class HvExpression
	{
		/// <summary>
		/// The node's only child. Constructors that validate never leave it null. The error-node
		/// constructors never assign it, so on those nodes it stays null.
		/// </summary>
		public readonly SqlExpr Expression;

		public const string NodeName = "Expression";

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key to identify this node type's serializer.
		/// </summary>
		private const long uniqueKey = 639276723799000032L;

		/// <summary>
		/// MemberValidation runs while the arguments to the chained constructor are evaluated. A
		/// null child therefore throws before any field is set. Validation only ever returns true,
		/// so the ternary always passes expression through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvExpression(SqlExpr expression)
			: this(MemberValidation(expression) ? expression : null, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr expression)
		{
			// The chained conditional yields the name of the first null member. With one member it
			// is either "Expression" or null.
			string missing =
				expression == null ? "Expression" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "HvExpression must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int argument only separates this overload from the validating one. It assigns
		/// without any check, which lets Serializer.CreateObject rebuild a node from whatever it
		/// reads.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvExpression(SqlExpr expression, int __filler)
			: base(0)
		{
			Expression = expression;
		}

		/// <summary>
		/// Same check as the plain validating constructor, but it also records a source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvExpression(SqlExpr expression, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(expression) ? expression : null)
		{
		}

		/// <summary>
		/// Putting locationInfo first separates this overload from the validating one. It passes
		/// isError false, so the node counts as well formed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvExpression(ref LocationInfo locationInfo, SqlExpr expression)
			: base(ref locationInfo, false)
		{
			Expression = expression;
		}

		/// <summary>
		/// Error constructors like this one leave Expression unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvExpression(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Used by NodeFactory to make an error node from raw text atoms.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal HvExpression(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node at a location; it passes isError true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal HvExpression(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvExpression(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// Holds the same value as Builder.TypeId, so nodes and builders of this type agree.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => HvConstants.Expression;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 1.
			switch (index)
			{
				case 0:
					// Slot 0 is the single child.
					return slot.Fill(Expression);
				default:
					// Any other index throws, including negative ones.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<HvExpression, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public HvExpression Copy(SqlExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current child, so Copy() builds a new node holding the
			// same Expression.
			var copy = HvEmit.Instance.CreateExpression(expression ?? Expression);
			// Links the copy to this node through the token source.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node with its child passed through the replacer.
			return HvEmit.Instance.CreateExpression(ctx.Apply(Expression));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvExpression, Builder>
		{
			protected override HvExpression CreateErrorNode(ref LocationInfo location)
			{
				return new HvExpression(ref location);
			}

			protected override HvExpression CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvExpression(text);
			}

			public override Builder CreateBuilder(HvExpression node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<HvExpression>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes the one child; CreateObject reads it back in the same position.
			/// </summary>
			protected override void WriteChildren(HvExpression node, SerializerContext ctx)
			{
				ctx.Write(node.Expression);
			}

			protected override HvExpression CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new HvExpression((SqlExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<HvExpression>
		{
			/// <summary>
			/// Holds either a finished child or a nested builder for it.
			/// </summary>
			private Member<SqlExpr> expression;

			public Builder(HvExpression origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Seeds the member from origin, so a builder made from an existing node starts
					// with that node's child.
					expression.Value = origin.Expression;
				}
			}

			public override int TypeId => HvConstants.Expression;

			public SqlExpr Expression
			{
				get => expression.Value;
				set => expression.SetValue(value ?? throw new ArgumentNullException("value", "Expression value can't be null."), this);
			}

			public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Hands out a builder for the child that works on the member by reference.
				return GetBuilder(factory, ref expression);
			}

			public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				expression.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExpr> GetExpressionSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.expression);
			}

			protected override HvExpression BuildImpl()
			{
				// With an origin, the build goes through Copy. A null from GetValue keeps the
				// origin's child because of Copy's null-coalescing.
				if (Origin != null)
				{
					return Origin.Copy(expression.GetValue(), CopyTrackerToken);
				}
				try
				{
					// Without an origin, a missing child surfaces as ArgumentNullException. The
					// catch turns it into the builder's missing-member exception.
					return HvEmit.Instance.Expression(expression.GetValue());
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
