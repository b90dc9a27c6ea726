/*
 * Defines the DB2 form of a SELECT syntax-tree node, which adds an optional opening and closing
 * parenthesis around the ANSI select's keyword, body, ORDER BY, offset and fetch-first parts. The
 * node exposes seven child slots in one fixed order (Lpar, Select, SelectBody, OrderBy,
 * ResultOffset, FetchFirstClause, Rpar), and GetSlot, Replace, the serializer and CreateObject all
 * walk that same order. New nodes come from Db2Emit (through Copy, Replace and the Builder), from
 * the serializer, or from the factory's error paths. The Builder holds mutable members and
 * produces a node either by copying its origin or by emitting a fresh one. Extension methods at
 * the end find DB2-specific clauses inside a select body.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common;
using Miberia.AnsiSql.AST;
using System.Linq;
using Zenletia.Common.Tools;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2Select : SqlSelect
	{
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword select, SqlSelectBody selectBody)
		{
			// Picks the name of the first null required member, checking Select before SelectBody,
			// so if both are null the exception names "Select". It returns true so that it can sit
			// inside a constructor-chaining argument.
			string paramName = select is null ? "Select" : selectBody is null ? "SelectBody" : null;
			if (paramName is not null)
			{
				throw new ArgumentNullException(paramName, "Db2Select must not contain null members.");
			}
			
			return true;
		}
		
		public const string NodeName = "Select";
		
		#pragma warning disable CS0169, CS0414, CS0618
		/// <summary>
		/// Each constructor reads this field, which forces the static constructor to run first and
		/// so touches Db2LanguageServices before any node exists.
		/// </summary>
		private static readonly Nil InitToken;
		#pragma warning restore
		
		static Db2Select()
		{
			InitToken = Db2LanguageServices.InitToken;
		}
		
		
		/// <summary>
		/// Marked as the first part of the compound and wrapped in Option, so a select with no
		/// parenthesis simply has an empty value here.
		/// </summary>
		[Compound.First]
		public readonly Option<SqlPunctuator> Lpar;
		
		[Compound.Last]
		public readonly Option<SqlPunctuator> Rpar;
		
		[ExcludeFromCodeCoverage]
		internal Db2Select(Option<SqlPunctuator> lpar, SqlKeyword select, SqlSelectBody selectBody, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, Option<SqlPunctuator> rpar) : this(MemberValidation(select, selectBody) ? lpar : default, select, selectBody, orderBy, resultOffset, fetchFirstClause, rpar, 0) { }

		/// <summary>
		/// Same validation as above, but it chains to the overload that also records source
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2Select(Option<SqlPunctuator> lpar, SqlKeyword select, SqlSelectBody selectBody, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(select, selectBody) ? lpar : default, select, selectBody, orderBy, resultOffset, fetchFirstClause, rpar) { }

		/// <summary>
		/// __filler only tells this overload apart from the internal one with the same members; its
		/// value is unused. No MemberValidation runs here, so the serializer's CreateObject, which
		/// calls this overload, builds nodes without the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2Select(Option<SqlPunctuator> lpar, SqlKeyword select, SqlSelectBody selectBody, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, Option<SqlPunctuator> rpar, int __filler)
			: base(select, selectBody, orderBy, resultOffset, fetchFirstClause, 0)
		{
			_ = Db2Select.InitToken; // Enforce correct initialization
			
			
			Lpar = lpar;
			Rpar = rpar;
		}
		
		[ExcludeFromCodeCoverage]
		protected Db2Select(ref LocationInfo locationInfo, Option<SqlPunctuator> lpar, SqlKeyword select, SqlSelectBody selectBody, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause, Option<SqlPunctuator> rpar)
			: base(ref locationInfo, select, selectBody, orderBy, resultOffset, fetchFirstClause)
		{
			_ = Db2Select.InitToken; // Enforce correct initialization
			
			
			Lpar = lpar;
			Rpar = rpar;
		}
		
		/// <summary>
		/// Builds an error node at a location; isError is passed straight to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2Select(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = Db2Select.InitToken; // Enforce correct initialization
			
		}
		
		/// <summary>
		/// Builds a node from raw text atoms; NodeFactory uses it for text-based error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2Select(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = Db2Select.InitToken; // Enforce correct initialization
			
		}
		
		/// <summary>
		/// Called by NodeFactory.CreateErrorNode for a location, always with isError set to true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2Select(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) // Error node constructor
		{
			_ = Db2Select.InitToken; // Enforce correct initialization
		}
		
		[ExcludeFromCodeCoverage]
		protected Db2Select(PlainAtom node) // Bogus node constructor
			: base(node)
		{
			_ = Db2Select.InitToken; // Enforce correct initialization
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				// This type id is the same one the Builder reports as TypeId.
				return Db2Constants.Select;
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Maps a slot index to a child in source order; optional children fill the slot
			// through Option.Fill, required ones through slot.Fill. For example, index 3 returns
			// the ORDER BY option and index 6 the closing parenthesis.
			switch (index)
			{
				case 0:
				{
					return Lpar.Fill(ref slot);
				}
				
				case 1:
				{
					return slot.Fill(Select);
				}
				
				case 2:
				{
					return slot.Fill(SelectBody);
				}
				
				case 3:
				{
					Option<SqlOrderBy> ___tmp = OrderBy;
					return ___tmp.Fill(ref slot);
				}
				
				case 4:
				{
					Option<SqlResultOffsetClause> ___tmp = ResultOffset;
					return ___tmp.Fill(ref slot);
				}
				
				case 5:
				{
					Option<SqlFetchFirstClause> ___tmp = FetchFirstClause;
					return ___tmp.Fill(ref slot);
				}
				
				case 6:
				{
					return Rpar.Fill(ref slot);
				}
				
				default:
				{
					// Any index outside 0 to 6 lands here.
					throw new ArgumentException("Index out of bounds");
				}
				
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				// Must match the number of cases GetSlot handles, 0 through 6.
				return 7;
			}
		}
		
		/// <summary>
		/// Supplies the generic factory with error nodes built from a location or from text, and
		/// with builders that start from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2Select, Builder>
		{
			protected override Db2Select CreateErrorNode(ref LocationInfo location)
			{
				return new Db2Select(ref location);
			}
			
			protected override Db2Select CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2Select(text);
			}
			
			public override Builder CreateBuilder(Db2Select node)
			{
				return new Builder(node);
			}
		}
		
		
		[ExcludeFromCodeCoverage]
		public static Factory<Db2Select, Builder> Factory
		{
			get
			{
				// Created on first access and cached in the static field; two threads reaching
				// this at once could each create an instance, and the last write is kept.
				return (factory ?? (factory = new NodeFactory()));
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override SqlSetQuery CopySetQuery(Option<SqlOrderBy>? orderBy, Option<SqlResultOffsetClause>? resultOffset, Option<SqlFetchFirstClause>? fetchFirstClause, ICopyTrackerTokenSource trackerTokenSource)
		{
			Option<SqlOrderBy>? __orderBy = orderBy;
			Option<SqlResultOffsetClause>? __resultOffset = resultOffset;
			Option<SqlFetchFirstClause>? __fetchFirstClause = fetchFirstClause;
			ICopyTrackerTokenSource __trackerTokenSource = trackerTokenSource;
			
			// Passing null for lpar, selectBody and rpar makes Copy keep this node's values, so
			// only the three ordering and paging parts change.
			return this.Copy(null, null, __orderBy, __resultOffset, __fetchFirstClause, null, __trackerTokenSource);
		}
		[ExcludeFromCodeCoverage]
		public Db2Select Copy(bool? lpar = default, SqlSelectBody selectBody = null, Option<SqlOrderBy>? orderBy = default, Option<SqlResultOffsetClause>? resultOffset = default, Option<SqlFetchFirstClause>? fetchFirstClause = default, bool? rpar = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// For every parameter, null means keep the current value. For lpar and rpar, true puts
			// in a new punctuator and false leaves it empty. The Select keyword is always reused.
			// For example, Copy(lpar: false) returns a node with no opening parenthesis and every
			// other child shared. An Option holding no value clears an optional clause, while null
			// keeps it.
			var node = Db2Emit.Instance.CreateSelect(lpar.HasValue ? (lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar : Option.Empty) : Lpar, Select, selectBody ?? SelectBody, orderBy.HasValue ? orderBy.Value : OrderBy, resultOffset.HasValue ? resultOffset.Value : ResultOffset, fetchFirstClause.HasValue ? fetchFirstClause.Value : FetchFirstClause, rpar.HasValue ? (rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar : Option.Empty) : Rpar);
			
			
			// Records the link between this node and the new copy, using the given token source.
			TrackCopy(node, trackerTokenSource);
			
			return node;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> Db2Emit.Instance.CreateSelect(ctx.Apply(Lpar), ctx.Apply(Select), ctx.Apply(SelectBody), ctx.Apply(OrderBy), ctx.Apply(ResultOffset), ctx.Apply(FetchFirstClause), ctx.Apply(Rpar));
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				// Ties every DB2 select node to the DB2 language services instance.
				return Db2LanguageServices.Instance;
			}
		}
		
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<Db2Select>
		{
			public override long Key
			{
				get
				{
					// Identifies this node type in serialized data; it must stay the same for
					// stored data to read back.
					return Db2Select.uniqueKey;
				}
			}
			
			protected override void WriteChildren(Db2Select node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Written in the order CreateObject reads them back.
				node.Lpar.Serialize(ctx);
				// Select and SelectBody are required, so they are written directly, while the
				// optional parts write themselves through Option.Serialize.
				ctx.Write(node.Select);
				ctx.Write(node.SelectBody);
				node.OrderBy.Serialize(ctx);
				node.ResultOffset.Serialize(ctx);
				node.FetchFirstClause.Serialize(ctx);
				node.Rpar.Serialize(ctx);
			}

			protected override Db2Select CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the reads happen in the order
				// WriteChildren wrote them. The filler overload is used, so a null read for Select
				// or SelectBody is not rejected here.
				return new Db2Select(Option<SqlPunctuator>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlSelectBody)ctx.Read(), Option<SqlOrderBy>.Read(ctx), Option<SqlResultOffsetClause>.Read(ctx), Option<SqlFetchFirstClause>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2Select>
		{
			/// <summary>
			/// When built from an origin, the select body and any present optional clauses are
			/// copied into members. Lpar and rpar stay null, which Copy treats as keep the origin's
			/// parentheses.
			/// </summary>
			public Builder(Db2Select origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.selectBody.Value = origin.SelectBody;
					if (origin.OrderBy.HasValue) this.orderBy.Value = origin.OrderBy.Value;
					if (origin.ResultOffset.HasValue) this.resultOffset.Value = origin.ResultOffset.Value;
					if (origin.FetchFirstClause.HasValue) this.fetchFirstClause.Value = origin.FetchFirstClause.Value;
				}
			}

			public override int TypeId
			{
				get
				{
					return Db2Constants.Select;
				}
			}
			
			/// <summary>
			/// Null means leave the parenthesis as it is when copying an origin; true or false add
			/// or remove it. Rpar follows the same rule.
			/// </summary>
			private bool? lpar;
			
			public bool? Lpar
			{
				get
				{
					return lpar;
				}
				set
				{
					lpar = value;
					SetModified();
				}
			}
			
			private BaseBuilder.Member<SqlSelectBody> selectBody;
			
			public SqlSelectBody SelectBody
			{
				get
				{
					return this.selectBody.Value;
				}
				set
				{
					// SelectBody is required, so null is rejected here rather than at build time.
					this.selectBody.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "SelectBody value can't be null."), this);
				}
			}
			
			/// <summary>
			/// Returns a nested builder bound to the selectBody member; BuildImpl prefers that
			/// builder's result over the stored value.
			/// </summary>
			public TBuilder GetSelectBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlSelectBody
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<SqlSelectBody, TNode, TBuilder>(factory, ref this.selectBody);
			}
			
			public SqlSelectBody.Builder GetSelectBodyBuilder()
			{
				return GetSelectBodyBuilder(SqlSelectBody.Factory);
			}
			
			public void SetSelectBodyBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlSelectBody
			{
				this.selectBody.SetBuilder((IAstBuilder<SqlSelectBody>)builder, this);
			}
			
			public MemberProxy<SqlSelectBody> GetSelectBodySlot()
			{
				// The proxy reaches the member by reference, so changes through it reach this
				// builder's own field.
				return CreateMemberProxy(this, static builder => ref builder.selectBody);
			}
			
			private BaseBuilder.Member<SqlOrderBy> orderBy;
			
			public SqlOrderBy OrderBy
			{
				get
				{
					return this.orderBy.Value;
				}
				set
				{
					// Unlike SelectBody, null is accepted here because ORDER BY is optional.
					this.orderBy.SetValue(value, this);
				}
			}
			
			public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlOrderBy
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<SqlOrderBy, TNode, TBuilder>(factory, ref this.orderBy);
			}
			
			public SqlOrderBy.Builder GetOrderByBuilder()
			{
				return GetOrderByBuilder(SqlOrderBy.Factory);
			}
			
			public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlOrderBy
			{
				this.orderBy.SetBuilder((IAstBuilder<SqlOrderBy>)builder, this);
			}
			
			public MemberProxy<SqlOrderBy> GetOrderBySlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.orderBy);
			}
			
			private BaseBuilder.Member<SqlResultOffsetClause> resultOffset;
			
			public SqlResultOffsetClause ResultOffset
			{
				get
				{
					return this.resultOffset.Value;
				}
				set
				{
					this.resultOffset.SetValue(value, this);
				}
			}
			
			public TBuilder GetResultOffsetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlResultOffsetClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<SqlResultOffsetClause, TNode, TBuilder>(factory, ref this.resultOffset);
			}
			
			public void SetResultOffsetBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlResultOffsetClause
			{
				this.resultOffset.SetBuilder((IAstBuilder<SqlResultOffsetClause>)builder, this);
			}
			
			public MemberProxy<SqlResultOffsetClause> GetResultOffsetSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.resultOffset);
			}
			
			private BaseBuilder.Member<SqlFetchFirstClause> fetchFirstClause;
			
			public SqlFetchFirstClause FetchFirstClause
			{
				get
				{
					return this.fetchFirstClause.Value;
				}
				set
				{
					this.fetchFirstClause.SetValue(value, this);
				}
			}
			
			public TBuilder GetFetchFirstClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlFetchFirstClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<SqlFetchFirstClause, TNode, TBuilder>(factory, ref this.fetchFirstClause);
			}
			
			public SqlFetchFirstClause.Builder GetFetchFirstClauseBuilder()
			{
				return GetFetchFirstClauseBuilder(SqlFetchFirstClause.Factory);
			}
			
			public void SetFetchFirstClauseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlFetchFirstClause
			{
				this.fetchFirstClause.SetBuilder((IAstBuilder<SqlFetchFirstClause>)builder, this);
			}
			
			public MemberProxy<SqlFetchFirstClause> GetFetchFirstClauseSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.fetchFirstClause);
			}
			
			private bool? rpar;
			
			public bool? Rpar
			{
				get
				{
					return rpar;
				}
				set
				{
					rpar = value;
					SetModified();
				}
			}
			
			protected override Db2Select BuildImpl()
			{
				// With an origin, building goes through Copy, so unchanged children are shared and
				// the copy is tracked with CopyTrackerToken. The three optional clauses are
				// wrapped with Option.New, so their nullable arguments always have a value and the
				// builder's contents override the origin's.
				if (Origin is not null)
				{
					return Origin.Copy(lpar, this.selectBody.Builder?.Build() ?? this.selectBody.Value, Option.New(this.orderBy.Builder?.Build() ?? this.orderBy.Value), Option.New(this.resultOffset.Builder?.Build() ?? this.resultOffset.Value), Option.New(this.fetchFirstClause.Builder?.Build() ?? this.fetchFirstClause.Value), rpar, CopyTrackerToken);
				}
				
				// Without an origin, the node is emitted fresh along with any attached Comments.
				// An ArgumentNullException, for example from a select body that was never set,
				// becomes the base builder's missing-member exception.
				try
				{
					return Db2Emit.Instance.Select(lpar, this.selectBody.Builder?.Build() ?? this.selectBody.Value, this.orderBy.Builder?.Build() ?? this.orderBy.Value, this.resultOffset.Builder?.Build() ?? this.resultOffset.Value, this.fetchFirstClause.Builder?.Build() ?? this.fetchFirstClause.Value, rpar, Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		
		/// <summary>
		/// The serialization key that the Serializer returns.
		/// </summary>
		private const long uniqueKey = 639276723740744110L;
		
		/// <summary>
		/// Cache for the lazily created factory used by the Factory property.
		/// </summary>
		private static NodeFactory factory;
	}
	
	/// <summary>
	/// Each method scans the body's SelectBodyClauses for the first clause of one DB2 clause type.
	/// If there is none it returns null, and if there are several the first one wins. A null
	/// selectBody throws a NullReferenceException when its clauses are read.
	/// </summary>
	public static class Db2SelectBodyExtensions
	{
		/// <summary>
		/// Returns the ReadOnlyClause that is present in the selectBody or null it is not present.
		/// </summary>
		/// <param name="selectBody">Extended Node.</param>
		/// <returns>
		/// 	<para>
		/// 	Db2ReadOnlyClause if present in the selectBody param; otherwise, <c>null</c>.
		/// 	</para>
		/// </returns>
		public static Db2ReadOnlyClause ReadOnlyClause(this SqlSelectBody selectBody)
		{
			// The lambda filters by type, so the as cast only yields null when no clause matched.
			return (selectBody.SelectBodyClauses.FirstOrDefault(clause => (clause is Db2ReadOnlyClause)) as Db2ReadOnlyClause);
		}
		
		
		/// <summary>
		/// Returns the OptimizeClause that is present in the selectBody or null it is not
		/// present.
		/// </summary>
		/// <param name="selectBody">Extended Node.</param>
		/// <returns>
		/// 	<para>
		/// 	Db2OptimizeClause if present in the selectBody param; otherwise, <c>null</c>.
		/// 	</para>
		/// </returns>
		public static Db2OptimizeClause OptimizeClause(this SqlSelectBody selectBody)
		{
			// Same scan as ReadOnlyClause, matching optimize clauses.
			return (selectBody.SelectBodyClauses.FirstOrDefault(clause => (clause is Db2OptimizeClause)) as Db2OptimizeClause);
		}
		
		
		/// <summary>
		/// Returns the UpdateClause that is present in the selectBody or null it is not
		/// present.
		/// </summary>
		/// <param name="selectBody">Extended Node.</param>
		/// <returns>
		/// 	<para>
		/// 	Db2UpdateClause if present in the selectBody param; otherwise, <c>null</c>.
		/// 	</para>
		/// </returns>
		public static Db2UpdateClause UpdateClause(this SqlSelectBody selectBody)
		{
			// Same scan, matching update clauses.
			return (selectBody.SelectBodyClauses.FirstOrDefault(clause => (clause is Db2UpdateClause)) as Db2UpdateClause);
		}
		
		
		/// <summary>
		/// Returns the IsolationClause that is present in the selectBody or null it is not
		/// present.
		/// </summary>
		/// <param name="selectBody">Extended Node.</param>
		/// <returns>
		/// 	<para>
		/// 	Db2IsolationClause if present in the selectBody param; otherwise, <c>null</c>.
		/// 	</para>
		/// </returns>
		public static Db2IsolationClause IsolationClause(this SqlSelectBody selectBody)
		{
			// Same scan, matching isolation clauses.
			return (selectBody.SelectBodyClauses.FirstOrDefault(clause => (clause is Db2IsolationClause)) as Db2IsolationClause);
		}
		
	}
}
