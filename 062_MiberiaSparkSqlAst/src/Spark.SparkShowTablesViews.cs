/*
 * Represents a statement as an immutable syntax-tree node: a keyword, a tables-or-views keyword,
 * an optional from-in-schema clause and an optional like-name-or-regex filter. The two keywords
 * are required, and the public constructors null-check them. The optional parts are carried as
 * Option values and are not checked. Every constructor touches the static InitToken. Children are
 * exposed through GetSlot, written and read by the serializer in the same order, and rebuilt by
 * Copy, Replace and the nested Builder through SparkEmit.
 */
namespace Miberia.Spark.Sql.Ast
{
	using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using System.Collections.Immutable;	
	using System.ComponentModel.Design;
	using AnsiSql.AST;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	using Miberia.Assessment.AssessmentMode.Attributes;
	
	[CategoryAttribute("Statement", true, false)]
	[GrammarElementAttribute("SHOW", true, false)]
	public class SparkShowTablesViews : AnsiSql.AST.SqlStat, ISparkAst
	{
		public readonly AnsiSql.AST.SqlKeyword Show;
		public readonly SparkTablesViewsKeyword TablesView;
		/// <summary>
		/// These two members are Option values that may hold nothing, and MemberValidation does not
		/// look at them.
		/// </summary>
		public readonly Option<SparkFromInSchema> FromInSchema;
		public readonly Option<SparkLikeSqlNameOrRegex> SqlNameOrRegex;
	
		public const string NodeName = "ShowTablesViews";
		/// <summary>
		/// Copied from SparkLanguageServices when this class's static fields are initialized.
		/// Reading it in every constructor ensures that initialization, and so the read of
		/// SparkLanguageServices.InitToken, has happened before any instance exists.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = SparkLanguageServices.InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723765264171L;
	
		[ExcludeFromCodeCoverage]
		internal SparkShowTablesViews(AnsiSql.AST.SqlKeyword show, SparkTablesViewsKeyword tablesView, Option<SparkFromInSchema> fromInSchema, Option<SparkLikeSqlNameOrRegex> sqlNameOrRegex)
		: this(MemberValidation(show, tablesView) ? show : null, tablesView, fromInSchema, sqlNameOrRegex, 0)
		{
		}
	
		/// <summary>
		/// Only the two keywords are checked, Show first, so the first null one is named; with both
		/// null, for example, the exception names Show.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(AnsiSql.AST.SqlKeyword show, SparkTablesViewsKeyword tablesView)
		{
			var paramName = show is null ? "Show" :
			tablesView is null ? "TablesView" :
            null;
			if (paramName != null)
				throw new ArgumentNullException(paramName, "SparkShowTablesViews must not contain null members.");
	
			return true;
		}
	
		/// <summary>
		/// This unchecked constructor is reached after validation and from the serializer; the int
		/// parameter exists only to separate this overload's signature.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkShowTablesViews(AnsiSql.AST.SqlKeyword show, SparkTablesViewsKeyword tablesView, Option<SparkFromInSchema> fromInSchema, Option<SparkLikeSqlNameOrRegex> sqlNameOrRegex, int __filler)
		: base(0)
		{
			// GC.KeepAlive does nothing with the value itself; it is the field access that forces
			// the static initialization described on InitToken.
			GC.KeepAlive(InitToken);
			Show = show;
			TablesView = tablesView;
			FromInSchema = fromInSchema;
			SqlNameOrRegex = sqlNameOrRegex;
		}
	
		[ExcludeFromCodeCoverage]
		internal SparkShowTablesViews(AnsiSql.AST.SqlKeyword show, SparkTablesViewsKeyword tablesView, Option<SparkFromInSchema> fromInSchema, Option<SparkLikeSqlNameOrRegex> sqlNameOrRegex, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(show, tablesView) ? show : null, tablesView, fromInSchema, sqlNameOrRegex) { }
	
		[ExcludeFromCodeCoverage]
		protected SparkShowTablesViews(ref LocationInfo locationInfo, AnsiSql.AST.SqlKeyword show, SparkTablesViewsKeyword tablesView, Option<SparkFromInSchema> fromInSchema, Option<SparkLikeSqlNameOrRegex> sqlNameOrRegex)
		: base(ref locationInfo, false)
		{
			GC.KeepAlive(InitToken);
			Show = show;
			TablesView = tablesView;
			FromInSchema = fromInSchema;
			SqlNameOrRegex = sqlNameOrRegex;
		}
	
		[ExcludeFromCodeCoverage]
		protected SparkShowTablesViews(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
			GC.KeepAlive(InitToken);
		}
	
		[ExcludeFromCodeCoverage]
		protected internal SparkShowTablesViews(Sequence<PlainAtom> text)
		: base(text)
		{
			GC.KeepAlive(InitToken);
		}
	
		/// <summary>
		/// Builds an error node for a location: it passes true as the error flag and leaves all
		/// four members at their defaults, so readers of an error node must expect null Show and
		/// TablesView.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkShowTablesViews(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
			GC.KeepAlive(InitToken);
		}
	
		[ExcludeFromCodeCoverage]
		protected SparkShowTablesViews(PlainAtom node)
		: base(node)
		{
			GC.KeepAlive(InitToken);
		}
	
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SparkConstants.ShowTablesViews; } }
	
		/// <summary>
		/// Positions 0 and 1 hold the keywords, while 2 and 3 let each Option fill the slot itself;
		/// any index beyond 3 throws, matching SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
			case 0: return slot.Fill(Show);
			case 1: return slot.Fill(TablesView);
			case 2: return FromInSchema.Fill(ref slot);
			case 3: return SqlNameOrRegex.Fill(ref slot);
			default: throw new ArgumentException("Index out of bounds");
			}
		}
	
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }
	
		[ExcludeFromCodeCoverage]
		public static Factory<SparkShowTablesViews, SparkShowTablesViews.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
	
		/// <summary>
		/// The nullable Option parameters separate keep from clear. Null keeps this node's clause,
		/// while an Option with no value replaces it with none. A null tablesView likewise keeps
		/// TablesView, and Show is always reused from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SparkShowTablesViews Copy(SparkTablesViewsKeyword tablesView = null, Option<SparkFromInSchema>? fromInSchema = null, Option<SparkLikeSqlNameOrRegex>? sqlNameOrRegex = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = SparkEmit.Instance.CreateShowTablesViews(Show, tablesView ?? TablesView, fromInSchema ?? FromInSchema, sqlNameOrRegex ?? SqlNameOrRegex);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
	
		/// <summary>
		/// Each member, including both optional clauses, is passed through the replacer context
		/// before SparkEmit creates the new statement.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SparkEmit.Instance.CreateShowTablesViews(ctx.Apply<AnsiSql.AST.SqlKeyword>(Show), ctx.Apply<SparkTablesViewsKeyword>(TablesView), ctx.Apply<SparkFromInSchema>(FromInSchema), ctx.Apply<SparkLikeSqlNameOrRegex>(SqlNameOrRegex));
		}
	
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return SparkLanguageServices.Instance; } }
	
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkShowTablesViews, SparkShowTablesViews.Builder>
		{
		
			protected override SparkShowTablesViews CreateErrorNode(ref LocationInfo location)
			{
				return new SparkShowTablesViews(ref location);
			}
		
			protected override SparkShowTablesViews CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkShowTablesViews(text);
			}
		
			public override SparkShowTablesViews.Builder CreateBuilder(SparkShowTablesViews node)
			{
				return new SparkShowTablesViews.Builder(node);
			}
		}
	
		/// <summary>
		/// CreateObject reads members in the same order WriteChildren writes them: two keywords,
		/// then the two Options, each through its own Read or Serialize.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SparkShowTablesViews>
		{
			public override long Key { get { return uniqueKey; } }
	
			protected override void WriteChildren(SparkShowTablesViews node, SerializerContext ctx)
			{
				ctx.Write(node.Show);
				ctx.Write(node.TablesView);
				node.FromInSchema.Serialize(ctx);
				node.SqlNameOrRegex.Serialize(ctx);
			}
	
			protected override SparkShowTablesViews CreateObject(SerializerContext ctx)
			{
				return new SparkShowTablesViews((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (SparkTablesViewsKeyword)ctx.Read(), Option<SparkFromInSchema>.Read(ctx), Option<SparkLikeSqlNameOrRegex>.Read(ctx), 0);
			}
		}
	
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkShowTablesViews>
		{
			/// <summary>
			/// Creates a new instance of the <see cref="SparkShowTablesViews.Builder"/> class.
			/// </summary>
			public Builder(SparkShowTablesViews origin = null) : base(origin)
			{
				// Copies the keyword and only those optional clauses that hold a value, leaving
				// the others unset.
				if (origin != null)
				{
					this.tablesView = origin.TablesView;
					if (origin.FromInSchema.HasValue) { this.fromInSchema.Value = origin.FromInSchema.Value; }
					if (origin.SqlNameOrRegex.HasValue) { this.sqlNameOrRegex.Value = origin.SqlNameOrRegex.Value; }
				}
			}
	
			public override int TypeId { get { return SparkConstants.ShowTablesViews; } }
	
			private SparkTablesViewsKeyword tablesView;
			public SparkTablesViewsKeyword TablesView
			{
				get { return this.tablesView; }
				// Null is rejected only when there is no origin. With an origin, null is accepted
				// and BuildImpl passes it to Copy, which then falls back to the origin's
				// TablesView.
				set
				{
					if (this.Origin == null && value == null)
						throw new ArgumentNullException("value", "TablesView value can't be null.");
	
					this.tablesView = value;
					SetModified();
				}
			}
	
			/// <summary>
			/// Stores either a value or a child builder for the optional clause. SetValue and
			/// SetBuilder receive this builder as owner, and BuildImpl prefers the child builder's
			/// result over the stored value.
			/// </summary>
			private BaseBuilder.Member<SparkFromInSchema> fromInSchema;
			public SparkFromInSchema FromInSchema
			{
				get { return this.fromInSchema.Value; }
				set { fromInSchema.SetValue(value, this); }
			}
	
			public TBuilder GetFromInSchemaBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SparkFromInSchema where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref fromInSchema);
			}
			
			public void SetFromInSchemaBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SparkFromInSchema
			{
				fromInSchema.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// Returns a reference to this builder's own field, so the member proxy reads and
			/// writes the slot in place rather than a copy of it.
			/// </summary>
			private readonly static BaseBuilder.MemberAccessor<SparkFromInSchema, Builder> GetFromInSchemaSlotRef = b => ref b.fromInSchema;
			public MemberProxy<SparkFromInSchema> GetFromInSchemaSlot()
			{
				return CreateMemberProxy(this, GetFromInSchemaSlotRef);
			}
	
			private BaseBuilder.Member<SparkLikeSqlNameOrRegex> sqlNameOrRegex;
			public SparkLikeSqlNameOrRegex SqlNameOrRegex
			{
				get { return this.sqlNameOrRegex.Value; }
				set { sqlNameOrRegex.SetValue(value, this); }
			}
	
			public TBuilder GetSqlNameOrRegexBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SparkLikeSqlNameOrRegex where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref sqlNameOrRegex);
			}
			
			/// <summary>
			/// This convenience overload uses SparkLikeSqlNameOrRegex.Factory; the from-in-schema
			/// clause has only the factory-taking form.
			/// </summary>
			public SparkLikeSqlNameOrRegex.Builder GetSqlNameOrRegexBuilder()
			{
				return GetSqlNameOrRegexBuilder<SparkLikeSqlNameOrRegex, SparkLikeSqlNameOrRegex.Builder>(SparkLikeSqlNameOrRegex.Factory);
			}
			public void SetSqlNameOrRegexBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SparkLikeSqlNameOrRegex
			{
				sqlNameOrRegex.SetBuilder(builder, this);
			}
			
			private readonly static BaseBuilder.MemberAccessor<SparkLikeSqlNameOrRegex, Builder> GetSqlNameOrRegexSlotRef = b => ref b.sqlNameOrRegex;
			public MemberProxy<SparkLikeSqlNameOrRegex> GetSqlNameOrRegexSlot()
			{
				return CreateMemberProxy(this, GetSqlNameOrRegexSlotRef);
			}
	
			/// <summary>
			/// With an origin, each optional clause is wrapped by Option.New from the builder state
			/// and passed to Copy, so the builder, not the origin, decides the clauses while Show
			/// comes from the origin. Without one, SparkEmit creates the statement from TablesView,
			/// the clauses and comments. A null-argument failure there is rethrown as a
			/// missing-member error.
			/// </summary>
			protected override SparkShowTablesViews BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(this.tablesView, Option.New<SparkFromInSchema>(((IBuilder<SparkFromInSchema>)fromInSchema.Builder)?.Build() ?? fromInSchema.Value), Option.New<SparkLikeSqlNameOrRegex>(((IBuilder<SparkLikeSqlNameOrRegex>)sqlNameOrRegex.Builder)?.Build() ?? sqlNameOrRegex.Value), CopyTrackerToken);
	
				try
				{
					return SparkEmit.Instance.ShowTablesViews(this.tablesView, ((IBuilder<SparkFromInSchema>)fromInSchema.Builder)?.Build() ?? fromInSchema.Value, ((IBuilder<SparkLikeSqlNameOrRegex>)sqlNameOrRegex.Builder)?.Build() ?? sqlNameOrRegex.Value, Comments);
				}
				catch (ArgumentNullException ane)
				{
					throw GetMissingMemberException(ane);
				}
			}
		}
	}
}
