/*
 * An immutable-style syntax node (its own field is readonly) that wraps a MERGE statement as a set
 * query, adding the optional ORDER BY, result offset and fetch-first clauses that the base class
 * holds. Nodes come from the validating internal constructors, the error-node constructors used by
 * NodeFactory, the serializer, or the nested Builder. Copy, Replace and the Builder produce new
 * nodes through TSqlEmit.Instance instead of changing an existing one. GetSlot, Replace and the
 * serializer all use one child order: merge statement, order by, result offset, fetch first.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlMergeSetQuery : SqlSetQuery
	{
		public const string NodeName = "MergeSetQuery";
		/// <summary>
		/// Set by the static constructor from TSqlLanguageServices.InitToken; each instance
		/// constructor reads it and throws the value away.
		/// </summary>
		private static readonly Nil InitToken;

		private static NodeFactory factory;
		/// <summary>
		/// The serializer's Key; `new` hides a base member with the same name.
		/// </summary>
		private new const long uniqueKey = 639276723842517651L;

		/// <summary>
		/// The required child, slot 0 in GetSlot and the first child the serializer writes.
		/// </summary>
		[Zenletia.Common.AST.Compound.First]
		public readonly SqlMergeStatement MergeStatement;

		

		/// <summary>
		/// MemberValidation either returns true or throws, so the ternary never passes null on; the
		/// trailing 0 only selects the protected, non-validating overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlMergeSetQuery(SqlMergeStatement mergeStatement, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause)
			: this(MemberValidation(mergeStatement) ? mergeStatement : null, orderBy, resultOffset, fetchFirstClause, 0)
		{
			
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlMergeStatement mergeStatement)
		{
			string msg;
			// The message argument doubles as the parameter name reported by
			// ArgumentNullException.
			if(mergeStatement == null)
				msg = "MergeStatement";
			else
				msg = null;
			if(msg != null) throw new ArgumentNullException(msg, "TSqlMergeSetQuery must not contain null members.");
			return true;
		}

		/// <summary>
		/// Does no null check, which lets the serializer build nodes straight from stream data; the
		/// int parameter only tells this overload apart from the internal one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlMergeSetQuery(SqlMergeStatement mergeStatement, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, int __filler)
			: base(orderBy, resultOffset, fetchFirstClause, 0)
		{
			_ = InitToken;
			MergeStatement = mergeStatement;
		}
	
		/// <summary>
		/// Same validation as the first constructor, but the source location goes to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlMergeSetQuery(SqlMergeStatement mergeStatement, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(mergeStatement) ? mergeStatement : null, orderBy, resultOffset, fetchFirstClause)
		{
			
		}

	
		[ExcludeFromCodeCoverage]
		protected TSqlMergeSetQuery(ref LocationInfo locationInfo, SqlMergeStatement mergeStatement, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause)
			: base(ref locationInfo, orderBy, resultOffset, fetchFirstClause)
		{
			_ = InitToken;
			MergeStatement = mergeStatement;
		}

	
		/// <summary>
		/// Error-node path: the merge statement stays null and only the location and error flag
		/// reach the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TSqlMergeSetQuery(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		
	
		/// <summary>
		/// Used by NodeFactory to build an error node from raw text; no members are set.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlMergeSetQuery(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Always marks the node as an error; NodeFactory uses it for located error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TSqlMergeSetQuery(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlMergeSetQuery(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType => TSqlConstants.MergeSetQuery;
		

		/// <summary>
		/// Indexes 0 to 3 match SlotCount; the three optional members fill the slot through their
		/// Option, and any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			return index switch {
				0 => slot.Fill(MergeStatement),
				1 => OrderBy.Fill(ref slot),
				2 => ResultOffset.Fill(ref slot),
				3 => FetchFirstClause.Fill(ref slot),
				_ => throw new ArgumentException("Index out of bounds")
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		/// <summary>
		/// Creates the NodeFactory on first access and reuses it afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TSqlMergeSetQuery, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Passing null for the merge statement makes Copy keep the current one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected sealed override SqlSetQuery CopySetQuery(Option<SqlOrderBy>? orderBy, Option<SqlResultOffsetClause>? resultOffset, Option<SqlFetchFirstClause>? fetchFirstClause,
			ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(null, orderBy, resultOffset, fetchFirstClause, trackerTokenSource);
		}

		/// <summary>
		/// A null argument keeps the current member, while a supplied Option replaces it even when
		/// that Option is empty. For example, Copy(orderBy: an empty Option) gives a copy without
		/// ORDER BY. The merge statement cannot be cleared this way, because null means keep.
		/// TrackCopy then links the new node to this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlMergeSetQuery Copy(SqlMergeStatement mergeStatement = null, Option<SqlOrderBy>? orderBy = null, Option<SqlResultOffsetClause>? resultOffset = null, Option<SqlFetchFirstClause>? fetchFirstClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var outNode = TSqlEmit.Instance.CreateMergeSetQuery(mergeStatement ?? MergeStatement, orderBy.HasValue ? orderBy.Value : OrderBy, resultOffset.HasValue ? resultOffset.Value : ResultOffset, fetchFirstClause.HasValue ? fetchFirstClause.Value : FetchFirstClause);
			base.TrackCopy(outNode, trackerTokenSource);
			return outNode;
		}

		/// <summary>
		/// Runs the context over every child in slot order and emits a new node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateMergeSetQuery(ctx.Apply(MergeStatement), ctx.Apply(OrderBy), ctx.Apply(ResultOffset), ctx.Apply(FetchFirstClause));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => TSqlLanguageServices.Instance;

		static TSqlMergeSetQuery()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}
		
		/// <summary>
		/// Supplies error nodes and builders for the public Factory property.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlMergeSetQuery, Builder>
		{
			protected override TSqlMergeSetQuery CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlMergeSetQuery(ref location);
			}

			protected override TSqlMergeSetQuery CreateErrorNode (Sequence<PlainAtom> text)
			{
				return new TSqlMergeSetQuery(text);
			}

			public override Builder CreateBuilder(TSqlMergeSetQuery node)
			{
				return new Builder(node);
			}
		}
   
		[ExcludeFromCodeCoverage]
		[Export(typeof (ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<TSqlMergeSetQuery>
		{
			public override long Key => uniqueKey;
			
			/// <summary>
			/// The write order must match the read order in CreateObject, or members would be read
			/// into the wrong positions.
			/// </summary>
			protected override void WriteChildren(TSqlMergeSetQuery node, SerializerContext ctx)
			{
				ctx.Write(node.MergeStatement);
				node.OrderBy.Serialize(ctx);
				node.ResultOffset.Serialize(ctx);
				node.FetchFirstClause.Serialize(ctx);
			}

			protected override TSqlMergeSetQuery CreateObject(SerializerContext ctx)
			{
				// Goes through the non-validating constructor, so a null merge statement in the
				// stream is not rejected here.
				return new TSqlMergeSetQuery((SqlMergeStatement) ctx.Read(), Option<SqlOrderBy>.Read(ctx), Option<SqlResultOffsetClause>.Read(ctx), Option<SqlFetchFirstClause>.Read(ctx), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TSqlMergeSetQuery>
		{

			/// <summary>
			/// Each Member holds either a plain value or a child builder; BuildImpl prefers the
			/// builder's result when one is set.
			/// </summary>
			private Member<SqlMergeStatement> mergeStatement;

			private Member<SqlOrderBy> orderBy;

			private Member<SqlResultOffsetClause> resultOffset;

			private Member<SqlFetchFirstClause> fetchFirstClause;

			/// <summary>
			/// Optional members are copied only when present, so absent clauses stay unset in the
			/// builder.
			/// </summary>
			public Builder(TSqlMergeSetQuery origin = null) : base(origin)
			{
				if (origin != null)
				{
					mergeStatement.Value = origin.MergeStatement;
					if(origin.OrderBy.HasValue)
						orderBy.Value = origin.OrderBy.Value;
					if(origin.ResultOffset.HasValue)
						resultOffset.Value = origin.ResultOffset.Value;
					if(origin.FetchFirstClause.HasValue)
						fetchFirstClause.Value = origin.FetchFirstClause.Value;
				}
			}

			public override int TypeId => TSqlConstants.MergeSetQuery;

			public SqlMergeStatement MergeStatement { 
				get => mergeStatement.Value;
				// Only the required member rejects null; the optional setters below accept null to
				// clear a clause.
				set => mergeStatement.SetValue(value ?? throw new ArgumentNullException("value", "MergeStatement value can't be null."), this);
			}

		
			/// <summary>
			/// Returns a child builder stored in the member through the given factory, so later
			/// edits go into that builder and not into a plain value.
			/// </summary>
			public TBuilder GetMergeStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlMergeStatement
			where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref mergeStatement);

			public SqlMergeStatement.Builder GetMergeStatementBuilder() => GetMergeStatementBuilder(SqlMergeStatement.Factory);

			public void SetMergeStatementBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlMergeStatement => mergeStatement.SetBuilder((IAstBuilder<SqlMergeStatement>)builder, this);

			/// <summary>
			/// A proxy that reads and writes this builder's field by reference.
			/// </summary>
			public MemberProxy<SqlMergeStatement> GetMergeStatementSlot() => CreateMemberProxy(this, b => ref b.mergeStatement);
			

			public SqlOrderBy OrderBy { 
				get => orderBy.Value;
				set => orderBy.SetValue(value, this);
			}

		
			public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlOrderBy
			where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref orderBy);

			public SqlOrderBy.Builder GetOrderByBuilder() => GetOrderByBuilder(SqlOrderBy.Factory);

			public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlOrderBy => orderBy.SetBuilder((IAstBuilder<SqlOrderBy>)builder, this);

			public MemberProxy<SqlOrderBy> GetOrderBySlot() => CreateMemberProxy(this, b => ref b.orderBy);
			

			public SqlResultOffsetClause ResultOffset { 
				get => resultOffset.Value;
				set => resultOffset.SetValue(value, this);
			}

		
			public TBuilder GetResultOffsetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlResultOffsetClause
			where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref resultOffset);

			public void SetResultOffsetBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlResultOffsetClause => resultOffset.SetBuilder((IAstBuilder<SqlResultOffsetClause>)builder, this);

			public MemberProxy<SqlResultOffsetClause> GetResultOffsetSlot() => CreateMemberProxy(this, b => ref b.resultOffset);
			

			public SqlFetchFirstClause FetchFirstClause { 
				get => fetchFirstClause.Value;
				set => fetchFirstClause.SetValue(value, this);
			}

		
			public TBuilder GetFetchFirstClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlFetchFirstClause
			where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref fetchFirstClause);

			public SqlFetchFirstClause.Builder GetFetchFirstClauseBuilder() => GetFetchFirstClauseBuilder(SqlFetchFirstClause.Factory);

			public void SetFetchFirstClauseBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : SqlFetchFirstClause => fetchFirstClause.SetBuilder((IAstBuilder<SqlFetchFirstClause>)builder, this);

			public MemberProxy<SqlFetchFirstClause> GetFetchFirstClauseSlot() => CreateMemberProxy(this, b => ref b.fetchFirstClause);
			
			/// <summary>
			/// With an origin, each optional member is wrapped by Option.New into a non-null
			/// Option, so Copy replaces all three clauses rather than keeping the origin's. Each
			/// value comes from the child builder's Build() when one exists, otherwise from the
			/// stored value.
			/// </summary>
			protected override TSqlMergeSetQuery BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(
					mergeStatement.GetValue(), 
					(Option<SqlOrderBy>?)Option.New(((IBuilder<SqlOrderBy>)orderBy.Builder)?.Build() ?? orderBy.Value), 
					(Option<SqlResultOffsetClause>?)Option.New(((IBuilder<SqlResultOffsetClause>)resultOffset.Builder)?.Build() ?? resultOffset.Value), 
					(Option<SqlFetchFirstClause>?)Option.New(((IBuilder<SqlFetchFirstClause>)fetchFirstClause.Builder)?.Build() ?? fetchFirstClause.Value), 
					CopyTrackerToken
				);
				
				// Without an origin, a fresh node is emitted. An ArgumentNullException from
				// emission, for example when no merge statement was set, is turned into the
				// builder's missing-member exception.
				try {
					return TSqlEmit.Instance.MergeSetQuery(
						mergeStatement.GetValue(), 
						((IBuilder<SqlOrderBy>)orderBy.Builder)?.Build() ?? orderBy.Value, 
						((IBuilder<SqlResultOffsetClause>)resultOffset.Builder)?.Build() ?? resultOffset.Value, 
						((IBuilder<SqlFetchFirstClause>)fetchFirstClause.Builder)?.Build() ?? fetchFirstClause.Value
					);
				} catch (ArgumentNullException ax) {
					throw GetMissingMemberException(ax);
				}
			}
		}
	}
}
