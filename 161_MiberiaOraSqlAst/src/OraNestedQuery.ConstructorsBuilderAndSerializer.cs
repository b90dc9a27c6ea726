/*
 * Defines the Oracle nested-query AST node: an inner query in parentheses with optional ORDER BY,
 * result offset and fetch-first clauses taken from SqlSetQuery. Nodes are built through validating
 * constructors, copied or rewritten through OraEmit, walked as six ordered slots, and written and
 * read back by a serializer exported through MEF. The mutable Builder is seeded from an existing
 * node and produces a new node either by copying that origin or through OraEmit. Slot order,
 * serializer write order and constructor parameter order all follow the same sequence: Lpar,
 * Select, Rpar, OrderBy, ResultOffset, FetchFirstClause.
 */
using Miberia.AnsiSql.AST;
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using AST = Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraNestedQuery : SqlSetQuery, ISqlNestedQuery
    {
    	[First] public readonly SqlPunctuator Lpar;
    	[After("Lpar")] public readonly ISqlQuery Select;
    	[After("Select")] public readonly SqlPunctuator Rpar;

        public const string NodeName = "NestedQuery";

    #pragma warning disable
    	/// <summary>
    	/// Each constructor reads this field, so every instance construction refers to the value
    	/// the static constructor copies from OraLanguageServices.
    	/// </summary>
    	private static readonly Nil InitToken;
    	static OraNestedQuery()
    	{
    	    InitToken = OraLanguageServices.InitToken;
    	}
    #pragma warning restore

		#region Language support

    	/// <summary>
    	/// Created lazily on the first read of Factory and reused afterwards.
    	/// </summary>
    	static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<OraNestedQuery,OraNestedQuery.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraNestedQuery,OraNestedQuery.Builder>
		{
			/// <summary>
			/// Error nodes come from a source location or from raw text; builders are seeded from
			/// an existing node.
			/// </summary>
			protected override OraNestedQuery CreateErrorNode(ref LocationInfo location)
			{
				return new OraNestedQuery(ref location);
			}
			protected override OraNestedQuery CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraNestedQuery(text);
			}
			public override OraNestedQuery.Builder CreateBuilder(OraNestedQuery node)
			{
				return new OraNestedQuery.Builder(node);
			}

		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return OraLanguageServices.Instance; }
		}
		#endregion

		#region Constructors
        /// <summary>
        /// The member check runs inside the constructor initializer, so a null member throws before
        /// the base constructor runs. MemberValidation returns true or throws, so the conditional
        /// always passes lpar on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraNestedQuery(SqlPunctuator lpar, ISqlQuery select, SqlPunctuator rpar
            , Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause)
			:this(MemberValidation(lpar, select, rpar)? lpar:null,select,rpar,orderBy,resultOffset,fetchFirstClause, 0)
		{

        }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlPunctuator lpar, ISqlQuery select, SqlPunctuator rpar)
        {
            // Members are checked in slot order and only the first null one is named: with lpar
            // set but select and rpar both null, the exception names "Select".
            string id = null;
        	if (lpar is null) id = "Lpar";
        	else if (select is null) id = "Select";
        	else if (rpar is null) id = "Rpar";
        	
            if (id != null)
        	{
        		throw new ArgumentNullException(id, "OraNestedQuery must not contain null members.");
				}
			return true;
        }
        /// <summary>
        /// The unused int parameter only separates this unchecked overload from the validating
        /// internal one with the same leading parameters; the serializer calls it directly, so
        /// deserialized members are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraNestedQuery(SqlPunctuator lpar, ISqlQuery select, SqlPunctuator rpar
            , Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, int __filler):base(orderBy,resultOffset,fetchFirstClause, 0)
        {
        	_ = InitToken;
        	Lpar = lpar;
        	Select = select;
        	Rpar = rpar;
        }

        /// <summary>
        /// Same validation as above, but forwards to the overload whose LocationInfo comes first,
        /// which keeps the two signatures distinct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraNestedQuery(SqlPunctuator lpar, ISqlQuery select, SqlPunctuator rpar
            , Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, ref LocationInfo locationInfo)
			:this(ref locationInfo,MemberValidation(lpar,select,rpar)?lpar:null,select,rpar,orderBy,resultOffset,fetchFirstClause)
		{}
        [ExcludeFromCodeCoverage]
        protected OraNestedQuery(ref LocationInfo locationInfo, SqlPunctuator lpar, ISqlQuery select, SqlPunctuator rpar
            , Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause)
			:base(ref locationInfo, orderBy, resultOffset, fetchFirstClause)
        {
        	_ = InitToken;
        	Lpar = lpar;
        	Select = select;
        	Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected OraNestedQuery(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

		[ExcludeFromCodeCoverage]
		protected internal OraNestedQuery(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Error-node constructor: passes true as the error flag to the base and leaves all members
		/// unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraNestedQuery(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraNestedQuery(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}
		#endregion

		#region Visitor support

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return AST.OraConstants.NestedQuery; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes 0 to 5 follow declaration order. The three optional clauses fill the slot
			// through their Option, and SlotCount must stay equal to the number of cases here.
			switch(index)
			{
				case 0: /* Lpar */  return slot.Fill(Lpar);
				case 1: /* Select */  return slot.Fill(Select);
				case 2: /* Rpar */  return slot.Fill(Rpar);
				case 3: /* OrderBy */  { var @o3 = OrderBy; return @o3.Fill(ref slot); }
				case 4: /* ResultOffset */  { var @o4 = ResultOffset; return @o4.Fill(ref slot); }
				case 5: /* FetchFirstClause */  { var @o5 = FetchFirstClause; return @o5.Fill(ref slot); }
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 6; } }
        
        #endregion

		#region Copy support
		/// <summary>
		/// A base-level copy passes null for select, which Copy reads as keeping the current
		/// Select.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlSetQuery CopySetQuery(Nullable<Option<SqlOrderBy>> orderBy, Nullable<Option<SqlResultOffsetClause>> resultOffset, Nullable<Option<SqlFetchFirstClause>> fetchFirstClause
			, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(null, orderBy, resultOffset, fetchFirstClause, trackerTokenSource);
		}
		/// <summary>
		/// A null argument keeps the current member. For the optional clauses, Nullable wrapping
		/// separates "not given" (null) from an explicit empty Option, so Copy(orderBy: an empty
		/// Option) drops ORDER BY while keeping the other members. Lpar and Rpar are always reused,
		/// and TrackCopy records the new node against this one using the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraNestedQuery Copy(ISqlQuery select = null ,Nullable<Option<SqlOrderBy>> orderBy = null,Nullable<Option<SqlResultOffsetClause>> resultOffset = null,Nullable<Option<SqlFetchFirstClause>> fetchFirstClause = null
			, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateNestedQuery(Lpar, select??Select, Rpar, orderBy.HasValue? orderBy.Value:OrderBy, resultOffset.HasValue? resultOffset.Value:ResultOffset, fetchFirstClause.HasValue? fetchFirstClause.Value:FetchFirstClause);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The replacer context is applied to all six members and a new node is built from the
			// results.
			return OraEmit.Instance.CreateNestedQuery(ctx.Apply(Lpar), ctx.Apply(Select), ctx.Apply(Rpar), ctx.Apply(OrderBy), ctx.Apply(ResultOffset), ctx.Apply(FetchFirstClause));
		}
		#endregion

		#region Serialization
		/// <summary>
		/// Exported as an ISerializerDelegate for MEF discovery and identified by Key. CreateObject
		/// must read the children in exactly the order WriteChildren writes them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraNestedQuery>
		{
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(OraNestedQuery node, SerializerContext ctx)
			{
				ctx.Write(node.Lpar);
				ctx.Write(node.Select);
				ctx.Write(node.Rpar);
				{var tmp = node.OrderBy;
				tmp.Serialize(ctx);}
				{var tmp = node.ResultOffset;
				tmp.Serialize(ctx);}
				{var tmp = node.FetchFirstClause;
				tmp.Serialize(ctx);}
			}

			/// <summary>
			/// The three punctuator and query reads are cast in slot order, then each Option reads
			/// its own presence from the stream.
			/// </summary>
			protected override OraNestedQuery CreateObject(SerializerContext ctx)
			{
				return new OraNestedQuery((SqlPunctuator)ctx.Read(), (ISqlQuery)ctx.Read(), (SqlPunctuator)ctx.Read(), Option<SqlOrderBy>.Read(ctx), Option<SqlResultOffsetClause>.Read(ctx), Option<SqlFetchFirstClause>.Read(ctx), 0);
			}

		}
		/// <summary>
		/// Returned by Serializer.Key.
		/// </summary>
		private const long uniqueKey = 639276723780693815L;
		#endregion

		#region Builder
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
		public class Builder : CompoundBuilder<OraNestedQuery>
		{
			/// <summary>
			/// Seeds Select and only those optional clauses that are present on the origin; the
			/// builder keeps no parentheses of its own, because Copy reuses the origin's and
			/// OraEmit.NestedQuery receives none.
			/// </summary>
			public Builder(OraNestedQuery origin = null):base(origin)
			{
			if (!(origin is null)) {
				    select.Value = origin.Select;
					if (origin.OrderBy.HasValue)
					    orderBy.Value = origin.OrderBy.Value;
					if (origin.ResultOffset.HasValue)
					    resultOffset.Value = origin.ResultOffset.Value;
					if (origin.FetchFirstClause.HasValue)
					    fetchFirstClause.Value = origin.FetchFirstClause.Value;
				}
			}

			public override int TypeId { get { return OraConstants.NestedQuery; } }

			/// <summary>
			/// For each optional clause, a nested builder's Build result takes precedence over the
			/// stored Value. With an origin, every clause is passed as an explicit Option, so the
			/// builder's state replaces the origin's clauses instead of keeping them. Without one,
			/// OraEmit creates the node, and an ArgumentNullException, for example when no Select
			/// was set, is turned into a missing-member exception.
			/// </summary>
			protected override OraNestedQuery BuildImpl()
			{
                if (!(Origin is null))
                    return Origin.Copy(select.GetValue(),new Nullable<Option<SqlOrderBy>>(Option.New(((IBuilder<SqlOrderBy>)orderBy.Builder)?.Build() ?? orderBy.Value)),new Nullable<Option<SqlResultOffsetClause>>(Option.New(((IBuilder<SqlResultOffsetClause>)resultOffset.Builder)?.Build() ?? resultOffset.Value)),new Nullable<Option<SqlFetchFirstClause>>(Option.New(((IBuilder<SqlFetchFirstClause>)fetchFirstClause.Builder)?.Build() ?? fetchFirstClause.Value)), CopyTrackerToken);
				try {
				    return OraEmit.Instance.NestedQuery(select.GetValue(), ((IBuilder<SqlOrderBy>)orderBy.Builder)?.Build() ?? orderBy.Value, ((IBuilder<SqlResultOffsetClause>)resultOffset.Builder)?.Build() ?? resultOffset.Value, ((IBuilder<SqlFetchFirstClause>)fetchFirstClause.Builder)?.Build() ?? fetchFirstClause.Value, Comments);
				} catch(ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
			Member<Miberia.AnsiSql.AST.ISqlQuery> select;
			public Miberia.AnsiSql.AST.ISqlQuery Select
			{
				get { return this.select.Value; }
				// Select is required, so null is rejected here, while the optional clause setters
				// below accept null.
				set { this.select.SetValue(value??throw new System.ArgumentNullException("value", "Select value can't be null."), this); }
			}

			/// <summary>
			/// Returns the nested builder held in the select member, using the factory for its
			/// creation, so edits to it are picked up by BuildImpl.
			/// </summary>
			public TBuilder GetSelectBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : class, Miberia.AnsiSql.AST.ISqlQuery
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.ISqlQuery, TNode, TBuilder>(factory, ref this.select);
			}

			public void SetSelectBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : class, Miberia.AnsiSql.AST.ISqlQuery
			{
				this.select.SetBuilder(builder, this);
			}

			public MemberProxy<Miberia.AnsiSql.AST.ISqlQuery> GetSelectSlot()
			{
				// The by-ref lambda gives the proxy access to this builder's own member field, not
				// to a copy of it.
				return CreateMemberProxy<OraNestedQuery.Builder, Miberia.AnsiSql.AST.ISqlQuery>(this, b => ref b.select);
			}
			Member<Miberia.AnsiSql.AST.SqlOrderBy> orderBy;
			public Miberia.AnsiSql.AST.SqlOrderBy OrderBy
			{
				get { return this.orderBy.Value; }
				set { this.orderBy.SetValue(value, this); }
			}

			public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.AnsiSql.AST.SqlOrderBy
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlOrderBy, TNode, TBuilder>(factory, ref this.orderBy);
			}
			/// <summary>
			/// Uses SqlOrderBy's default factory.
			/// </summary>
			public Miberia.AnsiSql.AST.SqlOrderBy.Builder GetOrderByBuilder() { return this.GetOrderByBuilder(Miberia.AnsiSql.AST.SqlOrderBy.Factory); }

			public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Miberia.AnsiSql.AST.SqlOrderBy
			{
				this.orderBy.SetBuilder(builder, this);
			}

			public MemberProxy<Miberia.AnsiSql.AST.SqlOrderBy> GetOrderBySlot()
			{
				return CreateMemberProxy<OraNestedQuery.Builder, Miberia.AnsiSql.AST.SqlOrderBy>(this, b => ref b.orderBy);
			}
			Member<Miberia.AnsiSql.AST.SqlResultOffsetClause> resultOffset;
			public Miberia.AnsiSql.AST.SqlResultOffsetClause ResultOffset
			{
				get { return this.resultOffset.Value; }
				set { this.resultOffset.SetValue(value, this); }
			}

			public TBuilder GetResultOffsetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.AnsiSql.AST.SqlResultOffsetClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlResultOffsetClause, TNode, TBuilder>(factory, ref this.resultOffset);
			}

			public void SetResultOffsetBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Miberia.AnsiSql.AST.SqlResultOffsetClause
			{
				this.resultOffset.SetBuilder(builder, this);
			}

			public MemberProxy<Miberia.AnsiSql.AST.SqlResultOffsetClause> GetResultOffsetSlot()
			{
				return CreateMemberProxy<OraNestedQuery.Builder, Miberia.AnsiSql.AST.SqlResultOffsetClause>(this, b => ref b.resultOffset);
			}
			Member<Miberia.AnsiSql.AST.SqlFetchFirstClause> fetchFirstClause;
			public Miberia.AnsiSql.AST.SqlFetchFirstClause FetchFirstClause
			{
				get { return this.fetchFirstClause.Value; }
				set { this.fetchFirstClause.SetValue(value, this); }
			}

			public TBuilder GetFetchFirstClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Miberia.AnsiSql.AST.SqlFetchFirstClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlFetchFirstClause, TNode, TBuilder>(factory, ref this.fetchFirstClause);
			}
			/// <summary>
			/// Uses SqlFetchFirstClause's default factory.
			/// </summary>
			public Miberia.AnsiSql.AST.SqlFetchFirstClause.Builder GetFetchFirstClauseBuilder() { return this.GetFetchFirstClauseBuilder(Miberia.AnsiSql.AST.SqlFetchFirstClause.Factory); }

			public void SetFetchFirstClauseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Miberia.AnsiSql.AST.SqlFetchFirstClause
			{
				this.fetchFirstClause.SetBuilder(builder, this);
			}

			public MemberProxy<Miberia.AnsiSql.AST.SqlFetchFirstClause> GetFetchFirstClauseSlot()
			{
				return CreateMemberProxy<OraNestedQuery.Builder, Miberia.AnsiSql.AST.SqlFetchFirstClause>(this, b => ref b.fetchFirstClause);
			}
        }
        #endregion
    }
}
