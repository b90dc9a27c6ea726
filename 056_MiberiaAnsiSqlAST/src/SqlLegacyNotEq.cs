/*
 * Models a not-equal comparison whose operator is held as two tokens, the inherited Operator plus
 * a separate Equal, and prints as "!=" with an optional quantifier alias. The internal
 * constructors null-check every member and then chain to protected ones that store Equal. Copy and
 * Replace rebuild the node through SqlEmit.Instance.CreateLegacyNotEq. NodeFactory makes error
 * nodes and builders, and the Serializer writes and reads the five children in slot order. The
 * Builder edits Left, Alias and Right, then either copies its origin or asks
 * SqlEmit.Instance.LegacyNotEq for a new node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST.Interfaces;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST
{

	[Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("Operator", true, false)]
	public class SqlLegacyNotEq : SqlNotEq, ISqlLegacyOperation, IDynamicGrammarElement
	{
		/// <summary>
		/// Second operator token, kept beside the inherited Operator. It fills slot 2 and is
		/// serialized between Operator and Alias, so GetSlot, WriteChildren and CreateObject must
		/// keep the same position for it.
		/// </summary>
		[After("Operator")]
		public readonly SqlOperator Equal;

		public const string NodeName = "LegacyNotEq";

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned by Serializer.Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723486094958L;

		public SqlOperator NotSymbol => Operator;

		public string GetGrammarElement(IElementsContext elementsContext)
		{
			// With an alias the result is "!= " followed by the alias's grammar text; without one
			// it is just "!=".
			var alias = Alias.HasValue ? " " + Alias.Value.GetGrammarElement(elementsContext) : string.Empty;
			return $"!={alias}";
		}

		/// <summary>
		/// MemberValidation runs inside the this(...) argument list, so the null check happens
		/// before any base constructor runs. It either throws or returns true, so left passes
		/// through unchanged, and the trailing 0 picks the unchecked protected overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlLegacyNotEq(SqlExpr left, SqlOperator @operator, SqlOperator equal, Option<SqlQuantifierAlias> alias, SqlExpr right)
			: this(MemberValidation(left, @operator, equal, right) ? left : null, @operator, equal, alias, right, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr left, SqlOperator @operator, SqlOperator equal, SqlExpr right)
		{
			// Members are checked in the order Left, Operator, Equal, Right, and only the first
			// null is named: if Operator and Right are both null, the exception names "Operator".
			// Alias is an Option and is not checked.
			string missingMember = left is null ? "Left"
				: @operator is null ? "Operator"
				: equal is null ? "Equal"
				: right is null ? "Right"
				: null;
			if (missingMember != null)
			{
				throw new ArgumentNullException(missingMember, "SqlLegacyNotEq must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Does no validation. The Serializer calls it directly, and __filler only keeps its
		/// signature apart from the internal constructor that has the same leading parameters.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlLegacyNotEq(SqlExpr left, SqlOperator @operator, SqlOperator equal, Option<SqlQuantifierAlias> alias, SqlExpr right, int __filler)
			: base(left, @operator, alias, right, 0)
		{
			Equal = equal;
		}

		/// <summary>
		/// Same null check as the other internal constructor, but it also passes location info to
		/// the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlLegacyNotEq(SqlExpr left, SqlOperator @operator, SqlOperator equal, Option<SqlQuantifierAlias> alias, SqlExpr right, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(left, @operator, equal, right) ? left : null, @operator, equal, alias, right)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlLegacyNotEq(ref LocationInfo locationInfo, SqlExpr left, SqlOperator @operator, SqlOperator equal, Option<SqlQuantifierAlias> alias, SqlExpr right)
			: base(ref locationInfo, left, @operator, alias, right)
		{
			Equal = equal;
		}

		/// <summary>
		/// The error-node constructors from here down leave Equal unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlLegacyNotEq(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlLegacyNotEq(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Always marks the node as an error; NodeFactory.CreateErrorNode uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlLegacyNotEq(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlLegacyNotEq(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.LegacyNotEq;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slots are 0 Left, 1 Operator, 2 Equal, 3 Alias, 4 Right. SlotCount must stay 5 to
			// match, and any other index throws.
			switch (index)
			{
				case 0:
					return slot.Fill((ICompound)Left);
				case 1:
					return slot.Fill((Atom)Operator);
				case 2:
					return slot.Fill((Atom)Equal);
				case 3:
					return Alias.Fill(ref slot);
				case 4:
					return slot.Fill((ICompound)Right);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 5;

		[ExcludeFromCodeCoverage]
		public static Factory<SqlLegacyNotEq, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// All four inherited copy hooks route to Copy. The evaluation and binary hooks pass a null
		/// alias, which Copy turns into "keep the current alias".
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlNotEq CopyNotEq(SqlExpr left, Option<SqlQuantifierAlias>? alias, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(left, alias, right, trackerTokenSource);
		}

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
		public SqlLegacyNotEq Copy(SqlExpr left = null, Option<SqlQuantifierAlias>? alias = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Null arguments fall back to this node's values, and Operator and Equal always come
			// from this node. For example, Copy(right: x) keeps Left, Alias and both tokens and
			// replaces only Right.
			var copy = SqlEmit.Instance.CreateLegacyNotEq(left ?? Left, Operator, Equal, alias ?? Alias, right ?? Right);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, Replace passes all five members through ctx, including both operator
			// tokens.
			return SqlEmit.Instance.CreateLegacyNotEq(ctx.Apply<SqlExpr>(Left), ctx.Apply<SqlOperator>(Operator), ctx.Apply<SqlOperator>(Equal), ctx.Apply<SqlQuantifierAlias>(Alias), ctx.Apply<SqlExpr>(Right));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlLegacyNotEq, Builder>
		{
			protected override SqlLegacyNotEq CreateErrorNode(ref LocationInfo location)
			{
				return new SqlLegacyNotEq(ref location);
			}

			protected override SqlLegacyNotEq CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlLegacyNotEq(text);
			}

			public override Builder CreateBuilder(SqlLegacyNotEq node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlLegacyNotEq>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order must match the read order in CreateObject: Left, Operator, Equal,
			/// Alias, Right.
			/// </summary>
			protected override void WriteChildren(SqlLegacyNotEq node, SerializerContext ctx)
			{
				ctx.Write<SqlExpr>(node.Left);
				ctx.Write<SqlOperator>(node.Operator);
				ctx.Write<SqlOperator>(node.Equal);
				node.Alias.Serialize(ctx);
				ctx.Write<SqlExpr>(node.Right);
			}

			protected override SqlLegacyNotEq CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the reads happen in the written order.
				// The filler 0 picks the unchecked protected constructor.
				return new SqlLegacyNotEq((SqlExpr)ctx.Read(), (SqlOperator)ctx.Read(), (SqlOperator)ctx.Read(), Option<SqlQuantifierAlias>.Read(ctx), (SqlExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlLegacyNotEq>
		{
			/// <summary>
			/// Only Left, Alias and Right can be edited; both operator tokens come from the origin
			/// when the node is built.
			/// </summary>
			private BaseBuilder.Member<SqlExpr> left;
			private SqlQuantifierAlias alias;
			private BaseBuilder.Member<SqlExpr> right;

			public Builder(SqlLegacyNotEq origin = null)
				: base(origin)
			{
				// Without an origin the members start empty. An origin without an alias leaves
				// alias null.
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

			public override int TypeId => SqlConstants.LegacyNotEq;

			public SqlExpr Left
			{
				get => left.Value;
				// A null value is rejected here, before it reaches the member.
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

			/// <summary>
			/// alias is a plain field rather than a Member, so the setter has to call SetModified
			/// itself.
			/// </summary>
			public SqlQuantifierAlias Alias
			{
				get => alias;
				set
				{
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

			protected override SqlLegacyNotEq BuildImpl()
			{
				// With an origin, the build goes through Copy, which keeps the origin's Operator
				// and Equal tokens and tracks the copy with CopyTrackerToken. Without one, a new
				// node is emitted with the collected Comments, and a missing Left or Right shows
				// up as an ArgumentNullException that GetMissingMemberException rewraps.
				if (Origin is not null)
				{
					return Origin.Copy(left.GetValue(), (Option<SqlQuantifierAlias>)alias, right.GetValue(), CopyTrackerToken);
				}
				try
				{
					return SqlEmit.Instance.LegacyNotEq(left.GetValue(), right.GetValue(), alias, Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
