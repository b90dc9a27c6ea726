/*
 * Extends the base parenthesized select expression node with an OrderBy member and gives it slot
 * access, copying, rewriting, binary serialization and a builder. The opening punctuator, set
 * query and closing punctuator are passed to SqlSelectExpr and read back from it; only OrderBy is
 * stored here. The internal constructors reject null members before delegating, and the error
 * constructors leave OrderBy null. The builder holds Select and OrderBy as builder members, and
 * each can be set as a value or as a nested builder. BuildImpl either copies its origin or asks
 * PgEmit for a new node.
 */
#nullable disable

using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Pg.Sql.Ast
{
	///
	/// <summary>Represents the internal node <c>SelectExpr</c>.</summary>
	/// 
	public class PgSelectExpr : SqlSelectExpr
	{
		public const string NodeName = "SelectExpr";

		/// <summary>
		/// Read by every constructor. Because the static constructor copies
		/// PgLanguageServices.InitToken into it, that type is initialized before the first node is
		/// built.
		/// </summary>
		private static readonly Nil InitToken;

		static PgSelectExpr()
		{
			InitToken = PgLanguageServices.InitToken;
		}
		
		///
		/// <summary>
		/// Creates a PgSelectExpr node.
		/// </summary>
		/// 
		/// <exception cref="ArgumentNullException">Thrown when one of the specified members is null.</exception>
		/// 
		[ExcludeFromCodeCoverage]
		internal PgSelectExpr(SqlPunctuator lpar, ISqlSetQuery select, SqlPunctuator rpar, SqlOrderBy orderBy):
			this(MemberValidation(lpar, select, rpar, orderBy) ? lpar : null, select, rpar, orderBy, 0)
		{
		}

		/// <summary>
		/// Throws for the first null among Lpar, Select, Rpar and OrderBy, so OrderBy is mandatory
		/// on this path. The true result only feeds the constructor-initializer conditional.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlPunctuator lpar, ISqlSetQuery select, SqlPunctuator rpar, SqlOrderBy orderBy)
		{
			if(lpar == null) throw new ArgumentNullException("Lpar", "PgSelectExpr must not contain null members.");
			if(select == null) throw new ArgumentNullException("Select", "PgSelectExpr must not contain null members.");
			if(rpar == null) throw new ArgumentNullException("Rpar", "PgSelectExpr must not contain null members.");
			if(orderBy == null) throw new ArgumentNullException("OrderBy", "PgSelectExpr must not contain null members.");
			return true;
		}

		/// <summary>
		/// Does no validation. The first three members go to SqlSelectExpr and only OrderBy is
		/// assigned here. Both the serializer and the validating constructor use this constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgSelectExpr(SqlPunctuator lpar, ISqlSetQuery select, SqlPunctuator rpar, SqlOrderBy orderBy, int __filler):
			base(lpar, select, rpar, 0)
		{
			_ = InitToken;
			OrderBy = orderBy;
		}
		
		[ExcludeFromCodeCoverage]
		internal PgSelectExpr(SqlPunctuator lpar, ISqlSetQuery select, SqlPunctuator rpar, SqlOrderBy orderBy, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(lpar, select, rpar, orderBy) ? lpar : null, select, rpar, orderBy)
		{
		}
		
		/// <summary>
		/// Location-carrying variant: base receives the location together with the three inherited
		/// members.
		/// </summary>
		[ExcludeFromCodeCoverage]
	    protected PgSelectExpr(ref LocationInfo locationInfo, SqlPunctuator lpar, ISqlSetQuery select, SqlPunctuator rpar, SqlOrderBy orderBy) :
	        base(ref locationInfo, lpar, select, rpar)
	    {
	        _ = InitToken;
	        OrderBy = orderBy;
	    }
	
	    [ExcludeFromCodeCoverage]
	    protected PgSelectExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	    {
	        _ = InitToken;
	    }
	
	    [ExcludeFromCodeCoverage]
	    protected internal PgSelectExpr(Sequence<PlainAtom> text) : base(text)
	    {
	        _ = InitToken;
	    }
	
	    /// <summary>
	    /// Error node with isError true; OrderBy stays null.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected internal PgSelectExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	    {
	        _ = InitToken;
	    }
	
		[ExcludeFromCodeCoverage]
		protected PgSelectExpr(PlainAtom node) : base(node) { _ = InitToken; }
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.SelectExpr; } }
		
		/// <summary>
		/// Slots 0 to 2 are the inherited members and slot 3 is OrderBy. Any other index throws,
		/// matching SlotCount of 4.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Lpar);
				case 1: return slot.Fill(Select);
				case 2: return slot.Fill(Rpar);
				case 3: return slot.Fill(OrderBy);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }
		
		
		/// <summary>
		/// Built on the first read of Factory and reused afterwards. Its CreateErrorNode overloads
		/// use the error constructors, and CreateBuilder wraps a node in a Builder.
		/// </summary>
		private static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static Factory<PgSelectExpr, PgSelectExpr.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgSelectExpr, PgSelectExpr.Builder>
		{
			protected override PgSelectExpr CreateErrorNode(ref LocationInfo location)
			{
				return new PgSelectExpr(ref location);
			}

			protected override PgSelectExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgSelectExpr(text);
			}

			public override PgSelectExpr.Builder CreateBuilder(PgSelectExpr node)
			{
				return new PgSelectExpr.Builder(node);
			}
		}
		/// <summary>
		/// Null arguments, the defaults, keep the current Select and OrderBy, and Lpar and Rpar are
		/// taken from this node. For example, Copy(orderBy: o) keeps Select and replaces only
		/// OrderBy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgSelectExpr Copy
		(
			ISqlSetQuery select = default(ISqlSetQuery),
			SqlOrderBy orderBy = default(SqlOrderBy),
		    ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			var instance = PgEmit.Instance.CreateSelectExpr(this.Lpar, select ?? this.Select, this.Rpar, orderBy ?? this.OrderBy);
			TrackCopy(instance, trackerTokenSource);
			return instance;
		}
		
		/// <summary>
		/// Builds a new node from all four members after the replacer context has processed each
		/// one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return PgEmit.Instance.CreateSelectExpr(ctx.Apply(this.Lpar), ctx.Apply(this.Select), ctx.Apply(this.Rpar), ctx.Apply(this.OrderBy));
		}
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return PgLanguageServices.Instance; }
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PgSelectExpr>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// The order Lpar, Select, Rpar, OrderBy must match CreateObject. Each member goes
			/// through ctx.Write as a single object.
			/// </summary>
			protected override void WriteChildren(PgSelectExpr node, SerializerContext ctx)
			{
				ctx.Write(node.Lpar);
				ctx.Write(node.Select);
				ctx.Write(node.Rpar);
				ctx.Write(node.OrderBy);
			}

			protected override PgSelectExpr CreateObject(SerializerContext ctx)
			{
				// Reads the members back in write order and casts each one to its member type. The
				// filler constructor then skips the null check.
				var node = new PgSelectExpr((SqlPunctuator)ctx.Read(), (ISqlSetQuery)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlOrderBy)ctx.Read(), 0);
				return node;
			}
		}
		
		
		public readonly SqlOrderBy OrderBy;

		private const long uniqueKey = 639276723732212947L;

        ///
        /// <summary>
        /// Represents a simple builder for the node <c>PgSelectExpr</c>.
        /// </summary>
        /// 
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgSelectExpr>
		{
			/// <summary>
			/// Seeds Select and OrderBy from the origin; the builder does not hold Lpar and Rpar.
			/// </summary>
			public Builder(PgSelectExpr origin = null) : base(origin)
			{
				if(origin != null)
				{
					select.Value = origin.Select;
					orderBy.Value = origin.OrderBy;
				}
			}

			public override int TypeId
			{
				get { return PgConstants.SelectExpr; }
			}
			
			private BaseBuilder.Member<ISqlSetQuery> select;
			public ISqlSetQuery Select
			{
				get { return select.Value; }
				// Null is rejected, so this setter cannot clear Select.
				set { select.SetValue(value ?? throw new ArgumentNullException("value", "Select value can't be null."), this); }
			}
			/// <summary>
			/// Returns a nested builder for Select, obtained through GetBuilder with the given
			/// factory and the select member.
			/// </summary>
			public TBuilder GetSelectBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: class, ISqlSetQuery where TBuilder : BaseBuilder, IAstBuilder<TNode> 
			{
				return GetBuilder(factory, ref select);	
			}
			public void SetSelectBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: class, ISqlSetQuery
			{
				select.SetBuilder(builder, this);
			}
			public MemberProxy<ISqlSetQuery> GetSelectSlot()
			{
				// The ref-returning lambda lets the proxy reach this builder's select storage
				// directly.
				return CreateMemberProxy(this, m => ref m.select);
			}
			
			private BaseBuilder.Member<SqlOrderBy> orderBy;
			public SqlOrderBy OrderBy
			{
				get { return orderBy.Value; }
				set { orderBy.SetValue(value ?? throw new ArgumentNullException("value", "OrderBy value can't be null."), this); }
			}
			public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlOrderBy where TBuilder : BaseBuilder, IAstBuilder<TNode> 
			{
				return GetBuilder(factory, ref orderBy);	
			}
			/// <summary>
			/// Shortcut that passes SqlOrderBy.Factory, so the nested builder is a
			/// SqlOrderBy.Builder.
			/// </summary>
			public SqlOrderBy.Builder GetOrderByBuilder()
			{
				return GetOrderByBuilder(SqlOrderBy.Factory);	
			}
			public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlOrderBy
			{
				orderBy.SetBuilder(builder, this);
			}
			public MemberProxy<SqlOrderBy> GetOrderBySlot()
			{
				return CreateMemberProxy(this, m => ref m.orderBy);
			}

			/// <summary>
			/// Select comes from select.GetValue(). OrderBy prefers orderBy.Builder's output when a
			/// nested builder is attached and otherwise falls back to the stored value. With an
			/// origin, the result is a copy that keeps the origin's punctuators. Otherwise PgEmit
			/// builds a node from Select, OrderBy and the comments, and an ArgumentNullException
			/// becomes the builder's missing-member exception.
			/// </summary>
			protected override PgSelectExpr BuildImpl()
			{
		        if(Origin != null)
		        {
			        return Origin.Copy(
					    select.GetValue(),
					    orderBy.Builder?.Build() ?? this.orderBy.Value ,
				        this.CopyTrackerToken 
					);
		        }
		        else
					try { return PgEmit.Instance.SelectExpr(
					    select.GetValue(),
					    orderBy.Builder?.Build() ?? this.orderBy.Value ,
						this.Comments
					); } catch(ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
	}
}
