/*
 * Represents one SQL predicate node made of an expression followed by the keywords Is, an optional
 * Not, A and Set, and it keeps these five children in a fixed order. The internal constructors
 * check that every required child is non-null, while the protected ones assign fields without
 * checking. GetSlot, Replace, the Serializer and Copy all walk the children in that same order.
 * Copy and Replace build new nodes through SqlEmit.Instance. Builder is the mutable counterpart,
 * which lets only Expr and Not be changed before BuildImpl produces an immutable node.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
	public class SqlSetExpression : SqlPredicate
	{
		
		public readonly SqlExpr Expr;
		
		public readonly SqlKeyword Is;
		
		/// <summary>
		/// An empty Option means the Not keyword is absent, so MemberValidation does not check it.
		/// </summary>
		public readonly Option<SqlNotKeywordBase> Not;
		
		public readonly SqlKeyword A;
		
		public readonly SqlKeyword Set;
		
		public const string NodeName = "SetExpression";
		
		private static SqlSetExpression.NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key so that serialized data can be matched back to this node
		/// type.
		/// </summary>
		private const Int64 uniqueKey = 639276723486144935L;
		
		protected internal override Precedence Precedence
		{
			get { return Precedence.Atomic; }
		}
		
		[ExcludeFromCodeCoverage]
		internal SqlSetExpression(SqlExpr expr, SqlKeyword @is, Option<SqlNotKeywordBase> @not, SqlKeyword a, SqlKeyword @set) : 
				this(MemberValidation(expr, @is, a, @set)? expr : null, @is, @not, a, @set, 0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr expr, SqlKeyword @is, SqlKeyword a, SqlKeyword @set)
		{
			// Only the first null child in the order expr, Is, A, Set is reported. For example, a
			// null A with a non-null expr and Is yields the parameter name "A".
			var nullMember =
				expr == null? SqlExpr.NodeName :
				@is == null? "Is":
				a == null? "A":
				@set == null? "Set":
				null;
				
			if (nullMember != null)
				throw new ArgumentNullException(nullMember, "SqlSetExpression must not contain null members.");
			
			return true;
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlSetExpression(SqlExpr expr, SqlKeyword @is, Option<SqlNotKeywordBase> @not, SqlKeyword a, SqlKeyword @set, int __filler) : base(0)
		{
			Expr = expr;
			Is = @is;
			Not = @not;
			A = a;
			Set = @set;
			
		}
		
		[ExcludeFromCodeCoverage]
		internal SqlSetExpression(SqlExpr expr, SqlKeyword @is, Option<SqlNotKeywordBase> @not, SqlKeyword a, SqlKeyword @set, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expr, @is, a, @set)? expr : null, @is, @not, a, @set)
		{
		}
		
		/// <summary>
		/// The base constructor is given false here, so the node is not marked as an error node,
		/// unlike the location-only constructor that passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlSetExpression(ref LocationInfo locationInfo, SqlExpr expr, SqlKeyword @is, Option<SqlNotKeywordBase> @not, SqlKeyword a, SqlKeyword @set) : base(ref locationInfo, false)
		{
			Expr = expr;
			Is = @is;
			Not = @not;
			A = a;
			Set = @set;
			
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlSetExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal SqlSetExpression(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal SqlSetExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlSetExpression(PlainAtom node) : base(node)
		{
		}
		
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SqlConstants.SetExpression; }
		}
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The case order 0 to 4 must stay aligned with SlotCount, WriteChildren, CreateObject
			// and Replace.
			switch(index)
			{
				case 0: return slot.Fill(Expr);
				case 1: return slot.Fill(Is);
				// Not fills the slot through its Option, which lets it handle the case where no
				// keyword is present.
				case 2: return Not.Fill(ref slot);
				case 3: return slot.Fill(A);
				case 4: return slot.Fill(Set);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }
		
		[ExcludeFromCodeCoverage]
		public static Factory<SqlSetExpression, Builder> Factory
		{
			// The factory is created on the first access and then reused.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public SqlSetExpression Copy(SqlExpr expr = null, Nullable<Option<SqlNotKeywordBase>> not = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = SqlEmit.Instance.CreateSetExpression( 
					expr ?? Expr,
					Is,
					not ?? Not,
					A,
					Set);

			// Records the link between this node and its copy, using the token source if one is
			// supplied.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, including the fixed keywords, goes through ctx.Apply, so a replacer can
			// swap any of them.
			return SqlEmit.Instance.CreateSetExpression( 
					ctx.Apply<SqlExpr>(Expr),
					ctx.Apply<SqlKeyword>(Is),
					ctx.Apply<SqlNotKeywordBase>(Not),
					ctx.Apply<SqlKeyword>(A),
					ctx.Apply<SqlKeyword>(Set));
		}
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlSetExpression, Builder>
		{
			
			protected override SqlSetExpression CreateErrorNode(ref LocationInfo location)
			{
				return new SqlSetExpression(ref location);
			}
			
			protected override SqlSetExpression CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlSetExpression(text);
			}
			
			public override Builder CreateBuilder(SqlSetExpression node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SqlSetExpression>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren( SqlSetExpression node, SerializerContext ctx)
			{
				// The write order here must match the read order in CreateObject, or children
				// would be cast to the wrong types.
				ctx.Write(node.Expr);
				ctx.Write(node.Is);
				node.Not.Serialize(ctx);
				ctx.Write(node.A);
				ctx.Write(node.Set);
			}
				
			protected override SqlSetExpression CreateObject(SerializerContext ctx)
			{
				// Uses the non-validating constructor, so deserialized children are not checked
				// for null.
				return new SqlSetExpression(
					(SqlExpr)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					Option<SqlNotKeywordBase>.Read(ctx),
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					0);
			}

		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlSetExpression>
		{
			/// <summary>
			/// Only these two children can be edited. The keywords come from Origin through Copy or
			/// from SqlEmit when no Origin exists.
			/// </summary>
			private BaseBuilder.Member<SqlExpr> expr;
			private BaseBuilder.Member<SqlNotKeywordBase> not;
		
			public Builder(SqlSetExpression origin = null) : base(origin)
			{
				// A builder created without an origin starts with both members empty.
				if (origin == null)
					return;
				
				expr.Value = origin.Expr;
				
				// Not is copied only when the origin has the keyword, so the builder's Not stays
				// null otherwise.
				if (origin.Not.HasValue)
					not.Value = origin.Not.Value;
			}
			
			public override int TypeId
			{
				get { return SqlConstants.SetExpression; }
			}
		
			public SqlExpr Expr 
			{
				get { return expr.Value; }
				set 
				{ 
					expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); 
				}
			}
			
			public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlExpr where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
			}
			
			public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				expr.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlExpr> GetExprSlot()
			{
				// The accessor delegate is stored in a static field on the first call and shared
				// by all builders after that.
				return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, exprSlot ?? (exprSlot = GetExprMember));
			}
			
			
			private static BaseBuilder.MemberAccessor<SqlExpr, Builder> exprSlot;

			private static ref BaseBuilder.Member<SqlExpr> GetExprMember(Builder builder) 
			{
				return ref builder.expr;
			}
		
			public SqlNotKeywordBase Not 
			{
				get { return not.Value; }
				set 
				{ 
					// Unlike Expr, a null value is accepted here and means no Not keyword.
					not.SetValue(value, this); 
				}
			}
			
			public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlNotKeywordBase where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlNotKeywordBase, TNode, TBuilder>(factory, ref not);
			}
			
			public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNotKeywordBase
			{
				not.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlNotKeywordBase> GetNotSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, SqlNotKeywordBase>(this, notSlot ?? (notSlot = GetNotMember));
			}
			
			
			private static BaseBuilder.MemberAccessor<SqlNotKeywordBase, Builder> notSlot;

			private static ref BaseBuilder.Member<SqlNotKeywordBase> GetNotMember(Builder builder) 
			{
				return ref builder.not;
			}
			
			protected override SqlSetExpression BuildImpl() 
			{
				// With an Origin, the result is a Copy, so the Is, A and Set keywords are carried
				// over. A pending child builder for Not takes precedence over a directly set
				// value.
				if (Origin != null)
				{
					return Origin.Copy( 
						expr: expr.GetValue(),
						not: Option.New(not.Builder?.Build() ?? not.Value),
						trackerTokenSource: CopyTrackerToken);
				}
				
				try
				{
					return SqlEmit.Instance.SetExpression( 
						expr.GetValue(),
						not.Builder?.Build() ?? not.Value,
						Comments);
				}
				catch(ArgumentNullException ex)
				{
					// An ArgumentNullException raised during emission is turned into the builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
