/*
 * Represents an Oracle SELECT query node. It extends the ANSI SqlSelect with an optional FOR
 * UPDATE clause, which it keeps in its own read-only field; the base class holds the keyword,
 * body, ORDER BY, offset and FETCH FIRST parts. The internal constructors check the two required
 * members and then chain to protected constructors, which forward to the base and set the extra
 * field. Generic traversal sees six slots in a fixed order, and the nested Serializer writes and
 * reads children in that same order. Copy, Replace and the nested Builder each make a new node
 * through OraEmit.Instance instead of changing an existing one.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;


using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Ora.Sql.Ast
{
		[CategoryAttribute("Query", true, false)]
	[GrammarElementAttribute("SELECT", true, false)]
	public partial class OraSelect : SqlSelect
	{
		/// <summary>
		/// Set only by the constructors that take a forUpdateClause argument. The error-node, text
		/// and PlainAtom constructors leave it unassigned.
		/// </summary>
		[After("FetchFirstClause")]
		public readonly Option<SqlForUpdate> ForUpdateClause;
		public const string NodeName = "Select";

		/// <summary>
		/// Every constructor reads this field with a discard. That guarantees the static
		/// initializer, which reads OraLanguageServices.InitToken, has run before any instance
		/// exists.
		/// </summary>
		private static readonly Nil InitToken = OraLanguageServices.InitToken ;

		/// <summary>
		/// MemberValidation runs inside the chained argument list, so a null required member throws
		/// before the base constructor sees it. Its true result only lets select pass through
		/// unchanged. The trailing 0 selects the protected overload below instead of this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraSelect(SqlKeyword select, SqlSelectBody selectBody, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, Option<SqlForUpdate> forUpdateClause) : this(MemberValidation(select, selectBody) ? select : null, selectBody, orderBy, resultOffset, fetchFirstClause, forUpdateClause,0)
		{
		}

		/// <summary>
		/// Only the two required members are checked, select first, so only the first null is
		/// reported. For example, if both are null, the ArgumentNullException names "Select"
		/// (NodeName), not "SelectBody". The optional clauses are not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword select, SqlSelectBody selectBody)
		{
			string member;
			if(select == null)
				member = NodeName;
			else if(selectBody == null)
				member = "SelectBody";
			else
				member = null;
			if(member != null)
				throw new ArgumentNullException(member, "OraSelect must not contain null members.");
			return true;
		}

		/// <summary>
		/// The value of __filler is ignored. It only gives this overload a signature distinct from
		/// the internal one. This path does no null checks, and Serializer.CreateObject calls it
		/// directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraSelect(SqlKeyword select, SqlSelectBody selectBody, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, Option<SqlForUpdate> forUpdateClause, int __filler) : base(select, selectBody, orderBy, resultOffset, fetchFirstClause, 0)
		{
			_ = InitToken;
			this.ForUpdateClause = forUpdateClause;
		}

		/// <summary>
		/// Applies the same validation as the constructor without a location, then forwards to the
		/// protected overload that records locationInfo.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraSelect(SqlKeyword select, SqlSelectBody selectBody, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, Option<SqlForUpdate> forUpdateClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(select, selectBody) ? select : null, selectBody, orderBy, resultOffset, fetchFirstClause, forUpdateClause)
		{
		}

		/// <summary>
		/// Does no validation of its own; only the internal overload above checks the required
		/// members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraSelect(ref LocationInfo locationInfo, SqlKeyword select, SqlSelectBody selectBody, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, Option<SqlForUpdate> forUpdateClause) : base(ref locationInfo, select, selectBody, orderBy, resultOffset, fetchFirstClause)
		{
			_ = InitToken;
			this.ForUpdateClause = forUpdateClause;
		}

		/// <summary>
		/// Builds an error node from a location and an explicit error flag; no child members are
		/// assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraSelect(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
			_ = InitToken;
		}

		/// <summary>
		/// NodeFactory.CreateErrorNode uses this to build an error node from raw text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraSelect(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Always passes isError as true, so every node built this way is an error node;
		/// NodeFactory.CreateErrorNode(ref location) uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraSelect(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraSelect(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Same id that Builder.TypeId returns, so nodes and their builders report one type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.Select;} }

		/// <summary>
		/// Slot indices 0 to 5 follow member order. The two required members fill the slot
		/// directly, and the four optional ones fill it through their Option. Any index outside 0
		/// to 5 throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(Select);

				case 1:
					return slot.Fill(SelectBody);

				case 2:
					return OrderBy.Fill(ref slot);

				case 3:
					return ResultOffset.Fill(ref slot);

				case 4:
					return FetchFirstClause.Fill(ref slot);

				case 5:
					return ForUpdateClause.Fill(ref slot);

				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases handled in GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 6; } }
		/// <summary>
		/// Created on the first read of Factory and reused for later reads.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<OraSelect, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Lets base-level code change only the three set-query clauses. Copy receives null for
		/// selectBody and forUpdateClause, so both keep their current values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override SqlSetQuery CopySetQuery(Option<SqlOrderBy>? orderBy, Option<SqlResultOffsetClause>? resultOffset, Option<SqlFetchFirstClause>? fetchFirstClause, ICopyTrackerTokenSource trackerTokenSource)
		{
			var orderBy2 = orderBy;
			var resultOffset2 = resultOffset;
			var fetchFirstClause2 = fetchFirstClause;
			var trackerTokenSource2 = trackerTokenSource;
			return Copy(orderBy: orderBy2, resultOffset: resultOffset2, fetchFirstClause: fetchFirstClause2, trackerTokenSource: trackerTokenSource2);
		}

		/// <summary>
		/// A null nullable argument means "keep the current value". A supplied Option replaces the
		/// member even when that Option holds no value, which is how an optional clause is cleared.
		/// For example, Copy(orderBy: x) replaces ORDER BY and keeps the other five members. The
		/// Select keyword always comes from this node, and a null selectBody keeps the existing
		/// body.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraSelect Copy(SqlSelectBody selectBody = null, Option<SqlOrderBy>? orderBy = null, Option<SqlResultOffsetClause>? resultOffset = null, Option<SqlFetchFirstClause>? fetchFirstClause = null, Option<SqlForUpdate>? forUpdateClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraSelect result = OraEmit.Instance.CreateSelect(
				this.Select,
				selectBody ?? this.SelectBody,
				orderBy.HasValue ? orderBy.Value : this.OrderBy,
				resultOffset.HasValue ? resultOffset.Value : this.ResultOffset,
				fetchFirstClause.HasValue ? fetchFirstClause.Value : this.FetchFirstClause,
				forUpdateClause.HasValue ? forUpdateClause.Value : this.ForUpdateClause
			);
			// Links the new node to this one through the optional token source before it is
			// returned.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Unlike Copy, this passes all six members, including the Select keyword, through the
		/// replacer context and does not call TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateSelect(
				ctx.Apply<SqlKeyword>(this.Select),
				ctx.Apply<SqlSelectBody>(this.SelectBody),
				ctx.Apply<SqlOrderBy>(this.OrderBy),
				ctx.Apply<SqlResultOffsetClause>(this.ResultOffset),
				ctx.Apply<SqlFetchFirstClause>(this.FetchFirstClause),
				ctx.Apply<SqlForUpdate>(this.ForUpdateClause)
			);
		}

		/// <summary>
		/// Supplies the error nodes and the Builder instances that the shared Factory hands out.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraSelect, Builder>
		{
			protected override OraSelect CreateErrorNode(ref LocationInfo location)
			{
				return new OraSelect(ref location);
			}

			protected override OraSelect CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraSelect(text);
			}

			public override Builder CreateBuilder(OraSelect node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// MEF exports this as an ISerializerDelegate. Key identifies this node type in serialized
		/// data and must stay stable for data that has already been written.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraSelect>
		{
			public override long Key { get { return uniqueKey; } }
			/// <summary>
			/// The new modifier hides the base member of the same name, so Key returns this type's
			/// own value.
			/// </summary>
			private new const long uniqueKey = 639276723780747328L;

			protected override void WriteChildren(OraSelect node, SerializerContext ctx)
			{
				// Written in slot order, the order CreateObject reads them back.
				ctx.Write<SqlKeyword>(node.Select);
				ctx.Write<SqlSelectBody>(node.SelectBody);
				node.OrderBy.Serialize(ctx);
				node.ResultOffset.Serialize(ctx);
				node.FetchFirstClause.Serialize(ctx);
				node.ForUpdateClause.Serialize(ctx);
			}

			/// <summary>
			/// Reads children in the order WriteChildren wrote them. It builds the node through the
			/// filler constructor, so MemberValidation does not run here.
			/// </summary>
			protected override OraSelect CreateObject(SerializerContext ctx)
			{
				return new OraSelect(
					(SqlKeyword)ctx.Read(),
					(SqlSelectBody)ctx.Read(),
					Option<SqlOrderBy>.Read(ctx),
					Option<SqlResultOffsetClause>.Read(ctx),
					Option<SqlFetchFirstClause>.Read(ctx),
					Option<SqlForUpdate>.Read(ctx),
					0
				);
			}
		}

		[ExcludeFromCodeCoverage]
		public new partial class Builder : global::Zenletia.Common.AST.CompoundBuilder<OraSelect>
		{
			/// <summary>
			/// Matches OraSelect.AstType.
			/// </summary>
			public override int TypeId { get { return OraConstants.Select;} }
			/// <summary>
			/// Each member field holds either a plain value or a child builder. BuildImpl prefers
			/// the builder's result when one is set.
			/// </summary>
			private BaseBuilder.Member<SqlSelectBody> selectBody;

			public SqlSelectBody SelectBody
			{
				get { return selectBody.Value; }
				// The only setter that rejects null, because a select body is required; the
				// optional members' setters accept null.
				set { selectBody.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SelectBody value can't be null."), this); }
			}

			/// <summary>
			/// Gets or creates a child builder of the requested type through the factory, working
			/// on the selectBody field by reference so the builder is stored in this Builder.
			/// </summary>
			public TBuilder GetSelectBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlSelectBody
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlSelectBody, TNode, TBuilder>(factory, ref this.selectBody);
			}
			public SqlSelectBody.Builder GetSelectBodyBuilder()
			{
				return GetSelectBodyBuilder(SqlSelectBody.Factory);
			}
			public void SetSelectBodyBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: SqlSelectBody
			{
				this.selectBody.SetBuilder(builder, this);
			}
			public MemberProxy<SqlSelectBody> GetSelectBodySlot()
			{
				// The ref-returning lambda gives the proxy direct access to this builder's field,
				// so writes through the proxy change the field itself.
				return CreateMemberProxy(this, builder => ref builder.selectBody);
			}
			private BaseBuilder.Member<SqlOrderBy> orderBy;

			public SqlOrderBy OrderBy
			{
				get { return orderBy.Value; }
				set { orderBy.SetValue(value, this); }
			}

			public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlOrderBy
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlOrderBy, TNode, TBuilder>(factory, ref this.orderBy);
			}
			public SqlOrderBy.Builder GetOrderByBuilder()
			{
				return GetOrderByBuilder(SqlOrderBy.Factory);
			}
			public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: SqlOrderBy
			{
				this.orderBy.SetBuilder(builder, this);
			}
			public MemberProxy<SqlOrderBy> GetOrderBySlot()
			{
				return CreateMemberProxy(this, builder => ref builder.orderBy);
			}
			private BaseBuilder.Member<SqlResultOffsetClause> resultOffset;

			public SqlResultOffsetClause ResultOffset
			{
				get { return resultOffset.Value; }
				set { resultOffset.SetValue(value, this); }
			}

			/// <summary>
			/// Unlike the other members, ResultOffset has no parameterless overload, so callers
			/// must always pass a factory.
			/// </summary>
			public TBuilder GetResultOffsetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlResultOffsetClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlResultOffsetClause, TNode, TBuilder>(factory, ref this.resultOffset);
			}
			public void SetResultOffsetBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: SqlResultOffsetClause
			{
				this.resultOffset.SetBuilder(builder, this);
			}
			public MemberProxy<SqlResultOffsetClause> GetResultOffsetSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.resultOffset);
			}
			private BaseBuilder.Member<SqlFetchFirstClause> fetchFirstClause;

			public SqlFetchFirstClause FetchFirstClause
			{
				get { return fetchFirstClause.Value; }
				set { fetchFirstClause.SetValue(value, this); }
			}

			public TBuilder GetFetchFirstClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlFetchFirstClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlFetchFirstClause, TNode, TBuilder>(factory, ref this.fetchFirstClause);
			}
			public SqlFetchFirstClause.Builder GetFetchFirstClauseBuilder()
			{
				return GetFetchFirstClauseBuilder(SqlFetchFirstClause.Factory);
			}
			public void SetFetchFirstClauseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: SqlFetchFirstClause
			{
				this.fetchFirstClause.SetBuilder(builder, this);
			}
			public MemberProxy<SqlFetchFirstClause> GetFetchFirstClauseSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.fetchFirstClause);
			}
			/// <summary>
			/// Holds the Oracle-specific clause that the ANSI base builder does not know about.
			/// </summary>
			private BaseBuilder.Member<SqlForUpdate> forUpdateClause;

			public SqlForUpdate ForUpdateClause
			{
				get { return forUpdateClause.Value; }
				set { forUpdateClause.SetValue(value, this); }
			}

			public TBuilder GetForUpdateClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlForUpdate
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlForUpdate, TNode, TBuilder>(factory, ref this.forUpdateClause);
			}
			public void SetForUpdateClauseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: SqlForUpdate
			{
				this.forUpdateClause.SetBuilder(builder, this);
			}
			public MemberProxy<SqlForUpdate> GetForUpdateClauseSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.forUpdateClause);
			}

			/// <summary>
			/// There are two paths. If Origin is set, this Builder was made from an existing node,
			/// so the result is Origin.Copy. Each member comes from its child builder's Build()
			/// when one exists and from the stored value otherwise, and the Select keyword comes
			/// from Origin. Because every optional value is wrapped with Option.New, Copy replaces
			/// all five members instead of keeping Origin's values.
			/// </summary>
			[ExcludeFromCodeCoverage]
			protected override OraSelect BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						selectBody: ((IBuilder<SqlSelectBody>)selectBody.Builder)?.Build() ?? selectBody.Value,
						orderBy: Option.New(((IBuilder<SqlOrderBy>)orderBy.Builder)?.Build() ?? orderBy.Value),
						resultOffset: Option.New(((IBuilder<SqlResultOffsetClause>)resultOffset.Builder)?.Build() ?? resultOffset.Value),
						fetchFirstClause: Option.New(((IBuilder<SqlFetchFirstClause>)fetchFirstClause.Builder)?.Build() ?? fetchFirstClause.Value),
						forUpdateClause: Option.New(((IBuilder<SqlForUpdate>)forUpdateClause.Builder)?.Build() ?? forUpdateClause.Value),
						trackerTokenSource: CopyTrackerToken
					);
				}
				// With no Origin, the node is built from scratch with the collected Comments. Any
				// ArgumentNullException thrown while building is rethrown as the exception from
				// GetMissingMemberException.
				try
				{
					return OraEmit.Instance.Select(
						((IBuilder<SqlSelectBody>)selectBody.Builder)?.Build() ?? selectBody.Value,
						((IBuilder<SqlOrderBy>)orderBy.Builder)?.Build() ?? orderBy.Value,
						((IBuilder<SqlResultOffsetClause>)resultOffset.Builder)?.Build() ?? resultOffset.Value,
						((IBuilder<SqlFetchFirstClause>)fetchFirstClause.Builder)?.Build() ?? fetchFirstClause.Value,
						((IBuilder<SqlForUpdate>)forUpdateClause.Builder)?.Build() ?? forUpdateClause.Value,
						Comments
					);
				}
				catch (ArgumentNullException argNull)
				{
					throw GetMissingMemberException(argNull);
				}
			}
		}

		/// <summary>
		/// Ties this node to the Oracle language services instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
	}
}
