/*
 * Models a less-than comparison with an optional quantifier alias, printed as "<" followed by the
 * alias. The internal constructors null-check Left, Operator and Right, then chain to protected
 * constructors that pass everything to the base. Copy and Replace rebuild the node through
 * SqlEmit.Instance.CreateLt, and NodeFactory supplies error nodes and builders. The Serializer
 * writes the four children in slot order and reads them back in that order, and the Builder edits
 * Left, Alias and Right before copying its origin or calling SqlEmit.Instance.Lt.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
namespace Miberia.AnsiSql.AST
{

	[Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("Operator", true, false)]
	public class SqlLt : SqlComparisonOperation, IDynamicGrammarElement
	{
		public const string NodeName = "Lt";

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned by Serializer.Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723486096365L;

        public SqlOperator LessThan => Operator;

        public string GetGrammarElement(IElementsContext elementsContext)
        {
            // With an alias the result is "< " followed by the alias's grammar text; without one
            // it is just "<".
            var alias = Alias.HasValue ? " " + Alias.Value.GetGrammarElement(elementsContext) : string.Empty;
            return $"<{alias}";
        }

		/// <summary>
		/// The null check runs inside the this(...) arguments, before the base constructor. It
		/// either throws or returns true, so left is forwarded unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlLt(SqlExpr left, SqlOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right)
			: this(MemberValidation(left, @operator, right) ? left : null, @operator, alias, right, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlExpr right)
		{
			// Only the first null member in the order Left, Operator, Right is named; if Left and
			// Right are both null, the exception names "Left".
			string missingMember = left is null ? "Left"
				: @operator is null ? "Operator"
				: right is null ? "Right"
				: null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "SqlLt must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Skips validation. __filler exists only to separate this signature from the internal
		/// four-argument constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlLt(SqlExpr left, SqlOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right, int __filler)
			: base(left, @operator, alias, right, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		internal SqlLt(SqlExpr left, SqlOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, alias, right)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlLt(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, Option<SqlQuantifierAlias> alias, SqlExpr right)
			: base(ref locationInfo, left, @operator, alias, right)
		{
		}

		/// <summary>
		/// These constructors build error nodes from location or raw text; the
		/// parameterless-location one always sets isError to true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlLt(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlLt(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlLt(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlLt(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.Lt;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slots are 0 Left, 1 Operator, 2 Alias, 3 Right, and SlotCount must stay 4 to match.
			// Alias fills its slot through its own Fill method.
			switch (index)
			{
				case 0:
					return slot.Fill((ICompound)Left);
				case 1:
					return slot.Fill((Atom)Operator);
				case 2:
					return Alias.Fill(ref slot);
				case 3:
					return slot.Fill((ICompound)Right);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		[ExcludeFromCodeCoverage]
		public static Factory<SqlLt, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Each copy hook forwards to Copy. Passing a null alias keeps the node's current alias,
		/// because Copy falls back with alias ?? Alias.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlComparisonOperation CopyComparisonOperation(SqlExpr left, Option<SqlQuantifierAlias>? alias, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(left, alias, right, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected override SqlEvaluationOperation CopyEvaluationOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(left, null, right, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		protected override SqlBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(left, null, right, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public SqlLt Copy(SqlExpr left = null, Option<SqlQuantifierAlias>? alias = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Any null argument keeps this node's value, and Operator is always reused. For
			// example, Copy(left: x) replaces only Left.
			var copy = SqlEmit.Instance.CreateLt(left ?? Left, Operator, alias ?? Alias, right ?? Right);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Replace also sends Operator through ctx, so a replacer can swap the operator token,
			// which Copy cannot do.
			return SqlEmit.Instance.CreateLt(ctx.Apply<SqlExpr>(Left), ctx.Apply<SqlOperator>(Operator), ctx.Apply<SqlQuantifierAlias>(Alias), ctx.Apply<SqlExpr>(Right));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlLt, Builder>
		{
			protected override SqlLt CreateErrorNode(ref LocationInfo location)
			{
				return new SqlLt(ref location);
			}

			protected override SqlLt CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlLt(text);
			}

			public override Builder CreateBuilder(SqlLt node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlLt>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The read order in CreateObject depends on this sequence: Left, Operator, Alias,
			/// Right.
			/// </summary>
			protected override void WriteChildren(SqlLt node, SerializerContext ctx)
			{
				ctx.Write<SqlExpr>(node.Left);
				ctx.Write<SqlOperator>(node.Operator);
				node.Alias.Serialize(ctx);
				ctx.Write<SqlExpr>(node.Right);
			}

			protected override SqlLt CreateObject(SerializerContext ctx)
			{
				// Arguments are read left to right, matching WriteChildren. The filler 0 selects
				// the unchecked protected constructor.
				return new SqlLt((SqlExpr)ctx.Read(), (SqlOperator)ctx.Read(), Option<SqlQuantifierAlias>.Read(ctx), (SqlExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlLt>
		{
			/// <summary>
			/// The operator token is not held here; when the node is built it is taken from the
			/// origin.
			/// </summary>
			private BaseBuilder.Member<SqlExpr> left;
			private SqlQuantifierAlias alias;
			private BaseBuilder.Member<SqlExpr> right;

			public Builder(SqlLt origin = null)
				: base(origin)
			{
				// Copies the origin's members. An origin with no alias leaves alias null.
				if (origin is not null)
				{
					left.Value = origin.Left;
					if (origin.Alias.HasValue)
					{
						alias = origin.Alias.Value;
					}
					right.Value = origin.Right;
				}
			}

			public override int TypeId => SqlConstants.Lt;

			public SqlExpr Left
			{
				get => left.Value;
				set => left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this);
			}

			public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref left);
			}

			public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				left.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
			}

			public MemberProxy<SqlExpr> GetLeftSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.left);
			}

			public SqlQuantifierAlias Alias
			{
				get => alias;
				set
				{
					// alias is a plain field, so the setter calls SetModified explicitly.
					alias = value;
					SetModified();
				}
			}

			public SqlExpr Right
			{
				get => right.Value;
				set => right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this);
			}

			public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref right);
			}

			public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr
			{
				right.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
			}

			public MemberProxy<SqlExpr> GetRightSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.right);
			}

			protected override SqlLt BuildImpl()
			{
				// With an origin, the build goes through Copy, which keeps its Operator token and
				// tracks the copy. Otherwise SqlEmit.Instance.Lt builds a new node with Comments,
				// and an ArgumentNullException for a missing member is turned into
				// GetMissingMemberException's exception.
				if (Origin is not null)
				{
					return Origin.Copy(left.GetValue(), (Option<SqlQuantifierAlias>)alias, right.GetValue(), CopyTrackerToken);
				}
				try
				{
					return SqlEmit.Instance.Lt(left.GetValue(), right.GetValue(), alias, Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
