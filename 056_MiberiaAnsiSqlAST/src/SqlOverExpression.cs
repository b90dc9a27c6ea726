/*
 * Represents an SQL OVER clause as a syntax-tree node that holds the OVER keyword and the
 * expression after it, in that order, as two child slots. The internal constructors check both
 * members for null and then hand off to protected constructors that only assign the fields. The
 * error-node constructors leave both members null. The fields are readonly, so Copy and Replace
 * build new nodes through SqlEmit, and the nested Builder edits only Expr. The serializer writes
 * Over and then Expr, and reads them back in that same order.
 */
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
	[Category("Query", true, false)]
	[GrammarElement("OVER", true, false)]
	public class SqlOverExpression : SqlCompound, ISqlPostFunction, ISqlPostArgument, ISqlOverWindowClause
	{
		/// <summary>
		/// OVER
		/// </summary>
		public readonly SqlKeyword Over;
		public readonly SqlExpr Expr;

		public const string NodeName = "OverExpression";

		private static NodeFactory factory;

		private const long uniqueKey = 639276723485773001L;

		[ExcludeFromCodeCoverage]
		internal SqlOverExpression(SqlKeyword over, SqlExpr expr)
			: this(MemberValidation(over, expr) ? over : null, expr, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword over, SqlExpr expr)
		{
			// Over is checked first, so when both members are null the exception names "Over".
			string nullMemberName = (over == null) ? "Over" : ((expr == null) ? "Expr" : null);
			if (nullMemberName != null)
			{
				throw new ArgumentNullException(nullMemberName, "SqlOverExpression must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int parameter only tells this overload apart from the internal two-argument
		/// one. It skips the null check, and the serializer calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlOverExpression(SqlKeyword over, SqlExpr expr, int __filler)
			: base(0)
		{
			Over = over;
			Expr = expr;
		}

		[ExcludeFromCodeCoverage]
		internal SqlOverExpression(SqlKeyword over, SqlExpr expr, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(over, expr) ? over : null, expr)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlOverExpression(ref LocationInfo locationInfo, SqlKeyword over, SqlExpr expr)
			: base(ref locationInfo, false)
		{
			Over = over;
			Expr = expr;
		}

		/// <summary>
		/// Builds a node with the given error flag and no members, so Over and Expr stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlOverExpression(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlOverExpression(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlOverExpression(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlOverExpression(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.OverExpression;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(Over);
			}
			if (index == 1)
			{
				return slot.Fill(Expr);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<SqlOverExpression, Builder> Factory
		{
			get
			{
				// The factory is made on first access and kept in the static field.
				if (factory != null)
				{
					return factory;
				}
				return factory = new NodeFactory();
			}
		}

		[ExcludeFromCodeCoverage]
		public SqlOverExpression Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Over always comes from this node. Only Expr can be swapped, and a null argument
			// keeps the current Expr.
			SqlOverExpression sqlOverExpression = SqlEmit.Instance.CreateOverExpression(Over, expr ?? Expr);
			TrackCopy(sqlOverExpression, trackerTokenSource);
			return sqlOverExpression;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both children go through the replacer context before a new node is built from the
			// results.
			return SqlEmit.Instance.CreateOverExpression(ctx.Apply(Over), ctx.Apply(Expr));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlOverExpression, Builder>
		{
			protected override SqlOverExpression CreateErrorNode(ref LocationInfo location)
			{
				return new SqlOverExpression(ref location);
			}

			protected override SqlOverExpression CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlOverExpression(text);
			}

			public override Builder CreateBuilder(SqlOverExpression node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlOverExpression>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SqlOverExpression node, SerializerContext ctx)
			{
				ctx.Write(node.Over);
				ctx.Write(node.Expr);
			}

			protected override SqlOverExpression CreateObject(SerializerContext ctx)
			{
				// The reads must follow the order used in WriteChildren: Over first, then Expr.
				return new SqlOverExpression((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlOverExpression>
		{
			private Member<SqlExpr> expr;

			public Builder(SqlOverExpression origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// The builder tracks only Expr, and Over is never set through it.
					expr.Value = origin.Expr;
				}
			}

			public override int TypeId => SqlConstants.OverExpression;

			public SqlExpr Expr
			{
				get
				{
					return expr.Value;
				}
				set
				{
					// A null value is rejected here, at assignment, not later at build time.
					expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), (BaseBuilder)this);
				}
			}

			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return (this as IBaseBuilder).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
			}

			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				expr.SetBuilder(builder, (BaseBuilder)this);
			}

			public MemberProxy<SqlExpr> GetExprSlot()
			{
				// The proxy is bound to the expr field by reference, so writing through it changes
				// this builder's member.
				return CreateMemberProxy(this, (Builder obj) => ref obj.expr);
			}

			protected override SqlOverExpression BuildImpl()
			{
				// When there is an origin, the build copies it, keeping the origin's Over and
				// putting in the current Expr.
				if (base.Origin != null)
				{
					return base.Origin.Copy(expr.GetValue(), base.CopyTrackerToken);
				}
				try
				{
					// When there is no origin, a missing Expr shows up as an
					// ArgumentNullException, which is rethrown as the builder's missing-member
					// exception.
					return SqlEmit.Instance.OverExpression(expr.GetValue(), base.Comments);
				}
				catch (ArgumentNullException inner)
				{
					throw base.GetMissingMemberException(inner);
				}
			}
		}
	}
}
