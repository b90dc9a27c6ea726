/*
 * Models a SHOW TABLES/VIEWS statement with a required Show keyword and a required tables-or-views
 * keyword, plus two optional parts: a from/in schema clause and a LIKE name-or-regex filter. The
 * internal constructors validate the two keywords and throw ArgumentNullException, checking Show
 * first; the optional parts are stored as Option values and are never checked. The four children
 * are exposed in fixed slot order, serialized in that same order, and rebuilt in Replace. Copy
 * always reuses this node's Show keyword, and Builder has no Show member at all.
 */
using System;

using Zenletia.Common.AST;
using static Zenletia.Common.AST.BaseBuilder;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
  [GrammarElement("SHOW")]
  [Category("Statement")]
  public class SparkShowTablesViews: SqlStat, ISparkAst
  {
    /// <summary>
    /// Show and TablesView are required by the validating constructors, while FromInSchema and
    /// SqlNameOrRegex are Options that may hold no value.
    /// </summary>
    public readonly SqlKeyword Show;

    public readonly SparkTablesViewsKeyword TablesView;

    public readonly Option<SparkFromInSchema> FromInSchema;

    public readonly Option<SparkLikeSqlNameOrRegex> SqlNameOrRegex;

    public const string NodeName = "ShowTablesViews";

    /// <summary>
    /// Copied from SparkLanguageServices.InitToken in the static constructor; each instance
    /// constructor reads it into a discard, so every construction path refers to that static state.
    /// </summary>
    private static readonly global::Zenletia.Common.Nil InitToken;

    static SparkShowTablesViews()
    {
      InitToken = SparkLanguageServices.InitToken;
    }

    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SparkShowTablesViews(SqlKeyword show, SparkTablesViewsKeyword tablesView, Option<SparkFromInSchema> fromInSchema, Option<SparkLikeSqlNameOrRegex> sqlNameOrRegex)
      : this(MemberValidation(show, tablesView) ? show : null, tablesView, fromInSchema, sqlNameOrRegex, 0) { }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword show, global::Snowflake.CodeModeling.Spark.Sql.AST.SparkTablesViewsKeyword tablesView)
    {
      // The checks run in order, so when both are null the exception names Show, not TablesView.
      string paramIfEmpty = (
       show == null ? "Show" :
       tablesView == null ? "TablesView" : null
      );
      if (paramIfEmpty != null)
      {
        throw new global::System.ArgumentNullException(paramIfEmpty, "SparkShowTablesViews must not contain null members.");
      }
      return true;
    }

    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkShowTablesViews(SqlKeyword show, SparkTablesViewsKeyword tablesView, Option<SparkFromInSchema> fromInSchema, Option<SparkLikeSqlNameOrRegex> sqlNameOrRegex, int __filler)
      : base(0)
    {
      _ = InitToken;
      Show = show;
      TablesView = tablesView;
      FromInSchema = fromInSchema;
      SqlNameOrRegex = sqlNameOrRegex;
    }

    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal SparkShowTablesViews(SqlKeyword show, SparkTablesViewsKeyword tablesView, Option<SparkFromInSchema> fromInSchema, Option<SparkLikeSqlNameOrRegex> sqlNameOrRegex, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(show, tablesView) ? show : null, tablesView, fromInSchema, sqlNameOrRegex) { }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkShowTablesViews(ref LocationInfo locationInfo, SqlKeyword show, SparkTablesViewsKeyword tablesView, Option<SparkFromInSchema> fromInSchema, Option<SparkLikeSqlNameOrRegex> sqlNameOrRegex)
      : base(ref locationInfo, false)
    {
      _ = InitToken;
      Show = show;
      TablesView = tablesView;
      FromInSchema = fromInSchema;
      SqlNameOrRegex = sqlNameOrRegex;
    }

    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkShowTablesViews(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SparkShowTablesViews(Sequence<PlainAtom> text)
      : base(text)
    {
      _ = InitToken;
    }

    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal SparkShowTablesViews(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkShowTablesViews(PlainAtom node)
      : base(node)
    {
      _ = InitToken;
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return SparkConstants.ShowTablesViews;
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(Show);
        case 1: return slot.Fill(TablesView);
        // Options fill the slot themselves through Option.Fill rather than slot.Fill, so
        // Option.Fill decides how an absent clause appears.
        case 2: return FromInSchema.Fill(ref slot);
        case 3: return SqlNameOrRegex.Fill(ref slot);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get
      {
        // Must match the cases in GetSlot, which covers indices 0 to 3.
        return 4;
      }
    }


    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SparkShowTablesViews>
    {
      public override long Key
      {
        get { return uniqueKey; }
      }

      protected override void WriteChildren(SparkShowTablesViews node, SerializerContext ctx)
      {
        // The write order must match CreateObject: Show, TablesView, then the two Options, which
        // serialize themselves and are read back by Option<T>.Read.
        ctx.Write(node.Show);
        ctx.Write(node.TablesView);
        node.FromInSchema.Serialize(ctx);
        node.SqlNameOrRegex.Serialize(ctx);
      }

      protected override SparkShowTablesViews CreateObject(SerializerContext ctx)
      {
        // Builds through the unvalidated filler constructor, so deserialized keywords are not
        // null-checked.
        return new SparkShowTablesViews(
          (SqlKeyword)ctx.Read(),
          (SparkTablesViewsKeyword)ctx.Read(),
          global::Zenletia.Common.AST.Option<SparkFromInSchema>.Read(ctx),
          global::Zenletia.Common.AST.Option<SparkLikeSqlNameOrRegex>.Read(ctx),
          0
        );
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private class Factory1144 : Factory<SparkShowTablesViews, Builder>
    {
      protected override SparkShowTablesViews CreateErrorNode(ref LocationInfo location)
      {
        return new SparkShowTablesViews(ref location);
      }

      protected override SparkShowTablesViews CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new SparkShowTablesViews(text);
      }

      public override Builder CreateBuilder(SparkShowTablesViews node)
      {
        return new Builder(node);
      }
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static Factory<SparkShowTablesViews, Builder> Factory
    {
      get
      {
        // Created lazily on first access and cached in the static field.
        return factory ?? (factory = new Factory1144());
      }
    }
    static Factory1144 factory;
    const long uniqueKey = 638471511691769810L;

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public SparkShowTablesViews Copy(SparkTablesViewsKeyword tablesView = null, Option<SparkFromInSchema>? fromInSchema = null, Option<SparkLikeSqlNameOrRegex>? sqlNameOrRegex = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // Each null argument keeps the current value, and Show always comes from this node. For the
      // Options, null means "keep", while any supplied Option value replaces the field, so a
      // clause can be removed by passing an Option that holds no value.
      var result =  SparkEmit.Instance.CreateShowTablesViews(Show, tablesView == null ? TablesView : tablesView, fromInSchema == null ? FromInSchema : fromInSchema.Value, sqlNameOrRegex == null ? SqlNameOrRegex : sqlNameOrRegex.Value);
      TrackCopy(result, trackerTokenSource);
      return result;
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Every child, including Show and both Options, passes through ctx.Apply, so unlike Copy
      // this path can change the Show keyword.
      return SparkEmit.Instance.CreateShowTablesViews(
        ctx.Apply(Show),
        ctx.Apply(TablesView),
        ctx.Apply(FromInSchema),
        ctx.Apply(SqlNameOrRegex)
      );
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get
      {
        return SparkLanguageServices.Instance;
      }
    }

    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SparkShowTablesViews>
    {
      /// <summary>
      /// Show is not copied because the builder has no Show member. The Option members are copied
      /// only when present, and they are assigned through Value directly rather than through the
      /// SetValue(value, this) used by the setters.
      /// </summary>
      public Builder(SparkShowTablesViews origin = null)
        : base(origin)
      {
        if (origin != null)
        {
          tablesView = origin.TablesView;
          if(origin.FromInSchema.HasValue)
          {
            fromInSchema.Value = origin.FromInSchema.Value;
          }
          if(origin.SqlNameOrRegex.HasValue)
          {
            sqlNameOrRegex.Value = origin.SqlNameOrRegex.Value;
          }
        }
      }

      public override int TypeId
      {
        get
        {
          return SparkConstants.ShowTablesViews;
        }
      }

      SparkTablesViewsKeyword tablesView;
      public SparkTablesViewsKeyword TablesView
      {
        get
        {
          return tablesView;
        }
        set
        {
          // Null is rejected only when there is no origin; with an origin, a null makes Copy in
          // BuildImpl keep the origin's TablesView.
          if (Origin == null && value == null)
          {
            throw new ArgumentNullException("value", "TablesView value can't be null.");
          }
          tablesView = value;
          SetModified();
        }
      }


      Member<SparkFromInSchema> fromInSchema;
      public SparkFromInSchema FromInSchema
      {
        get
        {
          // Returns only the stored value; when a nested builder is also set, BuildImpl prefers
          // the builder's output over this value.
          return fromInSchema.Value;
        }
        set
        {
          fromInSchema.SetValue(value, this);
        }
      }
      public TBuilder GetFromInSchemaBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SparkFromInSchema
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        // The member is passed by reference, so GetBuilder works on this builder's own slot rather
        // than on a copy.
        return GetBuilder(factory, ref fromInSchema);
      }
      public void SetFromInSchemaBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SparkFromInSchema
      {
        fromInSchema.SetBuilder(builder, this);
      }
      public MemberProxy<SparkFromInSchema> GetFromInSchemaSlot()
      {
        // The ref-returning lambda lets the proxy reach this builder's fromInSchema field in
        // place.
        return CreateMemberProxy(this, member => ref member.fromInSchema);
      }

      Member<SparkLikeSqlNameOrRegex> sqlNameOrRegex;
      public SparkLikeSqlNameOrRegex SqlNameOrRegex
      {
        get
        {
          return sqlNameOrRegex.Value;
        }
        set
        {
          sqlNameOrRegex.SetValue(value, this);
        }
      }
      public TBuilder GetSqlNameOrRegexBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SparkLikeSqlNameOrRegex
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref sqlNameOrRegex);
      }
      public SparkLikeSqlNameOrRegex.Builder GetSqlNameOrRegexBuilder()
      {
        // A convenience overload that uses SparkLikeSqlNameOrRegex's own factory; FromInSchema has
        // no such overload, so a factory must be passed in for it.
        return GetSqlNameOrRegexBuilder(SparkLikeSqlNameOrRegex.Factory);
      }
      public void SetSqlNameOrRegexBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SparkLikeSqlNameOrRegex
      {
        sqlNameOrRegex.SetBuilder(builder, this);
      }
      public MemberProxy<SparkLikeSqlNameOrRegex> GetSqlNameOrRegexSlot()
      {
        return CreateMemberProxy(this, member => ref member.sqlNameOrRegex);
      }

      protected override SparkShowTablesViews BuildImpl()
      {
        // With an origin, the result is a Copy: a null tablesView keeps the origin's value, and
        // each Option comes from its nested builder when one is set, otherwise from the stored
        // value.
        if (Origin != null)
          return Origin.Copy(
                  tablesView,
                  fromInSchema.Builder != null ? fromInSchema.Builder.Build() : fromInSchema.Value,
                  sqlNameOrRegex.Builder != null ? sqlNameOrRegex.Builder.Build() : sqlNameOrRegex.Value, CopyTrackerToken);
        try {
          // Without an origin, no Show is passed and Comments are forwarded; the Copy path above
          // does not pass Comments.
          return SparkEmit.Instance.ShowTablesViews(tablesView,
            fromInSchema.Builder != null ? fromInSchema.Builder.Build() : fromInSchema.Value,
            sqlNameOrRegex.Builder != null ? sqlNameOrRegex.Builder.Build() : sqlNameOrRegex.Value, Comments);
        } catch(ArgumentNullException ex) {
          // An ArgumentNullException raised while emitting is converted by
          // GetMissingMemberException before being rethrown.
          throw GetMissingMemberException(ex);
        }
      }
    }

  }
}
