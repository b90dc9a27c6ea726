/*
 * Defines a query-hint node made of a Use keyword, a Hint keyword and a parenthesized expression,
 * and gives it validation, slot access, copying, replacement, serialization and a builder. The
 * internal constructors run MemberValidation before they chain to a protected constructor that
 * stores the three children. The serializer calls the unvalidated filler constructor instead.
 * GetSlot, WriteChildren and CreateObject all use the order Use, Hint, Expr, and these must stay
 * aligned. The Builder exposes only Expr: Copy keeps the origin's Use and Hint, and without an
 * origin only Expr and the comments are passed to TSqlEmit.UseHintName.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using AstAnsiSql = global::Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlUseHintName : TSqlQueryHint
	{
		public  readonly SqlKeyword Use;

		public  readonly TSqlKeyword Hint;

		public  readonly SqlParenthesizedExpr Expr;


		public const string NodeName = "UseHintName";

		/// <summary>
		/// Returned by Serializer.Key to tag this node type among the exported serializer
		/// delegates.
		/// </summary>
		private const long uniqueKey = 639276723842341740L;

		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always passes use
		/// through. It is there so the null check runs before the chained constructor stores
		/// anything.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlUseHintName (SqlKeyword use, TSqlKeyword hint, SqlParenthesizedExpr expr)
			: this(MemberValidation(use, hint, expr) ? use : null, hint, expr, 0)
		{
		}

		/// <summary>
		/// Checks in the order Use, Hint, Expr and reports only the first null. For example, a
		/// non-null use with a null hint throws with parameter name "Hint", even if expr is also
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation (SqlKeyword use, TSqlKeyword hint, SqlParenthesizedExpr expr)
		{
			string paramName = (use == null ) ? "Use" : (hint == null ) ? "Hint" : (expr == null ) ? "Expr" : null;
			if (paramName != null)
				throw new ArgumentNullException(paramName, "TSqlUseHintName must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores the children without checking them. The int argument only tells this overload
		/// apart from the validating one, and the serializer passes 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlUseHintName(SqlKeyword use, TSqlKeyword hint, SqlParenthesizedExpr expr, int __filler)
			: base(0)
		{
			Use = use;
			Hint = hint;
			Expr = expr;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlUseHintName(SqlKeyword use, TSqlKeyword hint, SqlParenthesizedExpr expr, ref LocationInfo locationInfo)
		: this (ref locationInfo, (MemberValidation(use, hint, expr) ? use : null), hint, expr)
		{
		}

		/// <summary>
		/// Stores the children on a node that carries the given location and is not marked as an
		/// error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlUseHintName(ref LocationInfo locationInfo, SqlKeyword use, TSqlKeyword hint, SqlParenthesizedExpr expr)
		: base (ref locationInfo, false)
		{
			Use = use;
			Hint = hint;
			Expr = expr;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlUseHintName(ref LocationInfo locationInfo, bool isError)
		: base (ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlUseHintName(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// The location-only form always marks the node as an error (isError true). NodeFactory
		/// uses it to create error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlUseHintName(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlUseHintName(PlainAtom node)
		: base (node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override  int AstType { get { return TSqlConstants.UseHintName; } }

		/// <summary>
		/// Indexes 0, 1 and 2 map to Use, Hint and Expr. Any other index throws, which keeps this
		/// in step with SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override  int GetSlot (int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Use);
				case 1: return slot.Fill(Hint);
				case 2: return slot.Fill(Expr);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override  int SlotCount { get { return 3; } }

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TSqlUseHintName, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Builds a new node through TSqlEmit with this node's Use and Hint and either the given
		/// expression or the current Expr. A null argument keeps the current Expr, so Expr cannot
		/// be cleared this way. TrackCopy then records the copy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlUseHintName Copy (SqlParenthesizedExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = TSqlEmit.Instance.CreateUseHintName(Use, Hint, (expr??Expr));
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Applies ctx to each child and builds a fresh node from the results, so this node itself
		/// is not changed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override  Compound Replace (ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateUseHintName(ctx.Apply(Use), ctx.Apply(Hint), ctx.Apply(Expr));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlUseHintName, Builder>
		{
			protected override  TSqlUseHintName CreateErrorNode (ref LocationInfo location)
			{
				return new TSqlUseHintName(ref location);
			}

			protected override  TSqlUseHintName CreateErrorNode (Sequence<PlainAtom> text)
			{
				return new TSqlUseHintName (text);
			}

			public override  Builder CreateBuilder (TSqlUseHintName node)
			{
				return new Builder (node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlUseHintName>
		{
			public override  long Key { get { return uniqueKey; } }

			protected override  void WriteChildren (TSqlUseHintName node, SerializerContext ctx)
			{
				ctx.Write(node.Use);
				ctx.Write(node.Hint);
				ctx.Write(node.Expr);
			}

			protected override  TSqlUseHintName CreateObject (SerializerContext ctx)
			{
				// Reads must follow the order used by WriteChildren. A different stream order
				// would make these casts fail.
				return new TSqlUseHintName ((SqlKeyword)ctx.Read(),(TSqlKeyword)ctx.Read(),(SqlParenthesizedExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlUseHintName>
		{
			static MemberAccessor<SqlParenthesizedExpr, Builder> exprAccessor;

			Member<SqlParenthesizedExpr> expr;

			/// <summary>
			/// Seeding from origin copies its Expr, so a builder that is left unchanged rebuilds
			/// the same expression.
			/// </summary>
			public Builder (TSqlUseHintName origin = null) : base (origin)
			{
				if (origin != null)
				{
					expr.Value = origin.Expr;
				}
			}

			public override  int TypeId { get { return TSqlConstants.UseHintName; } }

			public SqlParenthesizedExpr Expr
			{
				get
				{
					return expr.Value;
				}

				set
				{
					// Rejects null before storing the value, so Expr can only be replaced and
					// never cleared through this setter.
					expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
				}
			}
			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlParenthesizedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref expr);
			}

			public SqlParenthesizedExpr.Builder GetExprBuilder()
			{
				return GetExprBuilder(SqlParenthesizedExpr.Factory);
			}

			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParenthesizedExpr
			{
				expr.SetBuilder(builder, this);
			}

			public MemberProxy<SqlParenthesizedExpr> GetExprSlot()
			{
				// The accessor is cached in a static field on first use and shared by every
				// Builder instance.
				return CreateMemberProxy(
					this,
					exprAccessor ?? (exprAccessor = new MemberAccessor<SqlParenthesizedExpr, Builder>(builder => ref builder.expr))
				);
			}

			/// <summary>
			/// With an origin, the node is copied, and the result of a nested Expr builder, if one
			/// was set, wins over the stored value. Without an origin, an ArgumentNullException
			/// from TSqlEmit (for example, when Expr was never set) is rethrown as a missing-member
			/// exception.
			/// </summary>
			protected override  TSqlUseHintName BuildImpl ()
			{
				if (Origin != null)
				return Origin.Copy(expr: (((IBuilder<SqlParenthesizedExpr>)expr.Builder)?.Build() ?? expr.Value), CopyTrackerToken);
				try
				{
					return TSqlEmit.Instance.UseHintName(((IBuilder<SqlParenthesizedExpr>)expr.Builder)?.Build() ?? expr.Value, this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}

		}
	}

}
