/*
 * Defines the PostgreSQL form of the second half of a BETWEEN predicate, which adds an optional
 * SYMMETRIC keyword to the ANSI node it extends. The node has six children in a fixed order: Not,
 * Between, Symmetric, Expr, And, Expr2. GetSlot, Replace, the serializer and the Builder all walk
 * them in that order. Nodes are built through PgEmit, either directly, through Copy, or through
 * Builder.BuildImpl. NodeFactory creates error nodes and builders, and Serializer writes and reads
 * the children as records tagged with uniqueKey.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

#pragma warning disable 169,282


namespace Miberia.Pg.Sql.Ast
{
	public class PgBetweenPredicatePart2 : SqlBetweenPredicatePart2
	{
		/// <summary>
		/// Optional keyword, attributed as following Between; it is empty when the predicate has no
		/// SYMMETRIC.
		/// </summary>
		[After("Between")]
		public readonly Option<SqlKeyword> Symmetric;
		public const string NodeName = "BetweenPredicatePart2";
		
		private static readonly Zenletia.Common.Nil InitToken;
		
		private static NodeFactory factory;
		
		#region Foundational
		/// <summary>
		/// Returned as Serializer.Key, so records carrying this value are read back as this node
		/// type.
		/// </summary>
		private const long uniqueKey = 639276723732157944L;
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword between, SqlExpr expr, SqlKeyword @and, SqlExpr expr2)
		{
			string missing =
				between == null ? "Between" :
				expr == null ? "Expr" :
				@and == null ? "And" :
				expr2 == null ? "Expr2" :
				null;
				
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "PgBetweenPredicatePart2 must not contain null members.");
			}
			
			return true;
		}
		
		[ExcludeFromCodeCoverage]
		internal PgBetweenPredicatePart2(Option<SqlNotKeywordBase> @not, SqlKeyword between, Option<SqlKeyword> symmetric, SqlExpr expr, SqlKeyword @and, SqlExpr expr2) : this(MemberValidation(between, expr, @and, expr2) ? @not : default, between, symmetric, expr, @and, expr2, 0) { }

		[ExcludeFromCodeCoverage]
		internal PgBetweenPredicatePart2(Option<SqlNotKeywordBase> @not, SqlKeyword between, Option<SqlKeyword> symmetric, SqlExpr expr, SqlKeyword @and, SqlExpr expr2, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(between, expr, @and, expr2) ? @not : default, between, symmetric, expr, @and, expr2) { }

		[ExcludeFromCodeCoverage]
		protected PgBetweenPredicatePart2(Option<SqlNotKeywordBase> @not, SqlKeyword between, Option<SqlKeyword> symmetric, SqlExpr expr, SqlKeyword @and, SqlExpr expr2, int __filler) : 
				base(@not, between, expr, @and, expr2, 0)
		{
			var _ = InitToken;
			Symmetric = symmetric;
		}
		
		[ExcludeFromCodeCoverage]
		protected PgBetweenPredicatePart2(ref LocationInfo locationInfo, Option<SqlNotKeywordBase> @not, SqlKeyword between, Option<SqlKeyword> symmetric, SqlExpr expr, SqlKeyword @and, SqlExpr expr2) : 
				base(ref locationInfo, @not, between, expr, @and, expr2)
		{
			var _ = InitToken;
			Symmetric = symmetric;
		}
		
		[ExcludeFromCodeCoverage]
		protected PgBetweenPredicatePart2(ref LocationInfo locationInfo, bool isError) : 
				base(ref locationInfo, isError)
		{
			var _ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal PgBetweenPredicatePart2(Sequence<PlainAtom> text) : 
				base(text)
		{
			var _ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected internal PgBetweenPredicatePart2(ref LocationInfo locationInfo) : 
				base(ref locationInfo, true)
		{
			var _ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected PgBetweenPredicatePart2(PlainAtom node) : 
				base(node)
		{
			var _ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			// Same value as Builder.TypeId, so the builder and the node it produces report one
			// type.
			get => PgConstants.BetweenPredicatePart2;
		}
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slots follow source order; Symmetric sits at index 2 between Between and Expr, so
			// any index above 5 or below 0 throws. SlotCount must stay equal to the number of
			// cases.
			switch (index)
			{
				case 0: return Not.Fill(ref slot);
				case 1: return slot.Fill(Between);
				case 2: return Symmetric.Fill(ref slot);
				case 3: return slot.Fill(Expr);
				case 4: return slot.Fill(And);
				case 5: return slot.Fill(Expr2);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get => 6;
		}
		
		[ExcludeFromCodeCoverage]
		public static Factory<PgBetweenPredicatePart2, Builder> Factory
		{
			// Created on first access and then cached in the static field.
			get => factory ?? (factory = new NodeFactory());
		}
		
		[ExcludeFromCodeCoverage]
		public PgBetweenPredicatePart2 Copy(
			Option<SqlNotKeywordBase>? @not = null, 
			bool? symmetric = null, 
			SqlExpr expr = null, 
			SqlExpr expr2 = null, 
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = PgEmit.Instance.CreateBetweenPredicatePart2(
				@not.HasValue ? @not.Value : Not,
				Between,
				symmetric.HasValue ? symmetric.Value ? (Zenletia.Common.AST.Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Symmetric : (Zenletia.Common.AST.Option<SqlKeyword>)Zenletia.Common.AST.Option.Empty : Symmetric, 
				expr ?? Expr,
				And,
				expr2 ?? Expr2);
			TrackCopy(result, trackerTokenSource);
			
			return result;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Passes each of the six children through the context in slot order and builds a fresh
			// node from the results.
			return PgEmit.Instance.CreateBetweenPredicatePart2(
				ctx.Apply(Not), 
				ctx.Apply(Between), 
				ctx.Apply(Symmetric), 
				ctx.Apply(Expr), 
				ctx.Apply(And), 
				ctx.Apply(Expr2));
		}
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get => PgLanguageServices.Instance;
		}
		
		#endregion
		#region Static constructor
		
		static PgBetweenPredicatePart2()
		{
			// Reading this member makes sure PgLanguageServices is initialized before any node of
			// this type is constructed.
			InitToken = PgLanguageServices.InitToken;
		}
		
		#endregion
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgBetweenPredicatePart2, Builder>
		{
			protected override PgBetweenPredicatePart2 CreateErrorNode(ref LocationInfo location)
			{
				return new PgBetweenPredicatePart2(ref location);
			}
			
			protected override PgBetweenPredicatePart2 CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgBetweenPredicatePart2(text);
			}
			
			public override Builder CreateBuilder(PgBetweenPredicatePart2 node)
			{
				return new Builder(node);
			}
		}
		
		#region Serialization
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgBetweenPredicatePart2>
		{
			public override long Key
			{
				get => uniqueKey;
			}
			
			protected override void WriteChildren(PgBetweenPredicatePart2 node, SerializerContext ctx)
			{
				// Writes children in slot order; CreateObject must read them back in exactly this
				// order.
				node.Not.Serialize(ctx);
				ctx.Write(node.Between);
				node.Symmetric.Serialize(ctx);
				ctx.Write(node.Expr);
				ctx.Write(node.And);
				ctx.Write(node.Expr2);
			}
			
			protected override PgBetweenPredicatePart2 CreateObject(SerializerContext ctx)
			{
				return new PgBetweenPredicatePart2(
					Option<SqlNotKeywordBase>.Read(ctx),
					(SqlKeyword) ctx.Read(),
					Option<SqlKeyword>.Read(ctx),
					(SqlExpr) ctx.Read(),
					(SqlKeyword) ctx.Read(),
					(SqlExpr) ctx.Read(),
					0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgBetweenPredicatePart2>
		{
			private BaseBuilder.Member<SqlNotKeywordBase> @not;
			private bool? symmetric;
			private BaseBuilder.Member<SqlExpr> expr;
			private BaseBuilder.Member<SqlExpr> expr2;
			
			public Builder(PgBetweenPredicatePart2 origin = null) : base(origin)
			{
				if (origin is object)
				{
					if ((origin.Not).HasValue)
					{
						@not.Value = (origin.Not).Value;
					}
					if (origin.Symmetric.HasValue)
					{
						// Stores true when the origin has SYMMETRIC. Otherwise the value stays
						// null, which Copy treats as "keep the origin's value".
						symmetric = origin.Symmetric.HasValue;
					}
					expr.Value = origin.Expr;
					expr2.Value = origin.Expr2;
				}
			}
			
			public override int TypeId
			{
				get => PgConstants.BetweenPredicatePart2;
			}
			
			public SqlNotKeywordBase Not
			{
				get => @not.Value;
				// No null check here, because Not is optional; Expr and Expr2 reject null instead.
				set => @not.SetValue(value, this);
			}
			
			public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlNotKeywordBase where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				// Returns a nested builder for Not created by the given factory and kept in the
				// member, so later edits flow into BuildImpl.
				return ((BaseBuilder.IBaseBuilder) this).GetBuilder<SqlNotKeywordBase, TNode, TBuilder>(factory, ref @not);
			}
			
			public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNotKeywordBase
			{
				@not.SetBuilder((IAstBuilder<SqlNotKeywordBase>) builder, this);
			}
			
			public MemberProxy<SqlNotKeywordBase> GetNotSlot()
			{
				return CreateMemberProxy<Builder, SqlNotKeywordBase>(this,
                         (builder) => ref builder.@not);
			}
			
			public bool? Symmetric
			{
				get => symmetric;
				set
				{
					symmetric = value;
					// The plain field has no member helper, so the builder must be marked modified
					// explicitly.
					SetModified();
				}
			}
			
			public SqlExpr Expr
			{
				get => expr.Value;
				set => expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this);
			}
			
			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder) this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
			}
			
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				expr.SetBuilder((IAstBuilder<SqlExpr>) builder, this);
			}
			
			public MemberProxy<SqlExpr> GetExprSlot()
			{
				return CreateMemberProxy<Builder, SqlExpr>(this,
                         (builder) => ref builder.expr);
			}
			
			public SqlExpr Expr2
			{
				get => expr2.Value;
				set => expr2.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr2 value can't be null."), this);
			}
			
			public TBuilder GetExpr2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder) this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr2);
			}
			
			public void SetExpr2Builder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				expr2.SetBuilder((IAstBuilder<SqlExpr>) builder, this);
			}
			
			public MemberProxy<SqlExpr> GetExpr2Slot()
			{
				return CreateMemberProxy<Builder, SqlExpr>(this,
                         (builder) => ref builder.expr2);
			}

			protected override PgBetweenPredicatePart2 BuildImpl()
			{
				if (Origin is object)
				{
					// With an origin, a nested Not builder takes precedence over a stored Not
					// value, and the tracker token links the copy to its origin.
					return Origin.Copy(
							Zenletia.Common.AST.Option.New<SqlNotKeywordBase>(((IBuilder<SqlNotKeywordBase>) @not.Builder)?.Build() ?? @not.Value), 
							symmetric, 
							expr.GetValue(), 
							expr2.GetValue(), 
							CopyTrackerToken);
				}
				else
				{
					try
					{
						// Without an origin, PgEmit takes Expr and Expr2 first, then Not,
						// Symmetric and any comments on the builder.
						return PgEmit.Instance.BetweenPredicatePart2(
								expr.GetValue(), 
								expr2.GetValue(), 
								((IBuilder<SqlNotKeywordBase>) @not.Builder)?.Build() ?? @not.Value, 
								symmetric, 
								Comments);
					}
					catch (ArgumentNullException e)
					{
						// Turns a null-argument failure, such as an Expr that was never set, into
						// the builder's missing-member exception.
						throw GetMissingMemberException(e);
					}
				}
			}
		}
		#endregion
	}
}
