/*
 * Represents a PostgreSQL DO statement as an immutable syntax node. It holds a required DO keyword
 * and routine body options, plus an optional language clause before and another after the body.
 * The internal constructors check that the required members are not null, then hand off to
 * protected constructors that only assign fields. GetSlot and SlotCount expose the four children
 * by position in that order. The nested Builder starts from an existing node or from nothing,
 * collects values or child builders per member, and BuildImpl turns them into a node either by
 * copying the origin or by emitting a new one through PgEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using CommonSqlAst = Miberia.AnsiSql.AST;
using CommonSqlServerAst = Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System;

namespace Miberia.Pg.Sql.Ast;

public partial class PgDoStatement : SqlStat, ISqlTopLevelStatement, IPgAst
{
    #region AST Definitions

    /// <summary>
    /// Child slot 0; the internal constructors reject null here.
    /// </summary>
    public readonly SqlKeyword Do;
    /// <summary>
    /// Optional language clause that precedes the body options; child slot 1.
    /// </summary>
    public readonly Option<SqlLanguageClause> LanguageClause1;
    /// <summary>
    /// Child slot 2; required, so a null value is rejected by both the internal constructors and
    /// the Builder setter.
    /// </summary>
    public readonly SqlRoutineBodyOptions RoutineBodyOptions;
    /// <summary>
    /// Optional language clause that follows the body options; child slot 3.
    /// </summary>
    public readonly Option<SqlLanguageClause> LanguageClause2;

    #endregion

    #region Compound Members

    public const string NodeName = "DoStatement";
    /// <summary>
    /// Every instance constructor reads this field, which ties node creation to the static
    /// constructor below.
    /// </summary>
    static readonly Nil InitToken;
    /// <summary>
    /// Created on the first read of the Factory property and reused afterwards.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned as Serializer.Key to tag this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723732039637L;

    static PgDoStatement()
    {
      // Reading PgLanguageServices.InitToken runs that type's static initialization before the
      // first PgDoStatement exists.
      InitToken = PgLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    internal PgDoStatement(
      SqlKeyword @do,
      Option<SqlLanguageClause> languageClause1,
      SqlRoutineBodyOptions routineBodyOptions,
      Option<SqlLanguageClause> languageClause2) :
        this(MemberValidation(@do , routineBodyOptions) ? @do : null,
          languageClause1, routineBodyOptions, languageClause2, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
      SqlKeyword @do,
      SqlRoutineBodyOptions routineBodyOptions)
    {
      // Checks run in order: if both Do and RoutineBodyOptions are null, the exception names "Do".
      var memberWithError =
      @do == null ? "Do" :
      routineBodyOptions == null ? "RoutineBodyOptions" : null;

      // Never yields false; a null required member becomes an ArgumentNullException whose
      // parameter name is the member name.
      return memberWithError == null ? true :
        throw new ArgumentNullException(memberWithError, $"{nameof(PgDoStatement)} must not contain null members.");
    }

    /// <summary>
    /// warning: the __filler arg is added so we can call the constructor with valid parameters, don't use it
    ///</summary>
    [ExcludeFromCodeCoverage]
    protected PgDoStatement(
      SqlKeyword @do,
      Option<SqlLanguageClause> languageClause1,
      SqlRoutineBodyOptions routineBodyOptions,
      Option<SqlLanguageClause> languageClause2, int __filler) :
        base(0)
    {
      // Discarded read of the static token; it assigns nothing.
      _ = InitToken;
      Do = @do;
      LanguageClause1 = languageClause1;
      RoutineBodyOptions = routineBodyOptions;
      LanguageClause2 = languageClause2;
    }

    /// <summary>
    /// Same validation as the filler overload, done before the location-aware protected constructor
    /// assigns the fields.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgDoStatement(
      SqlKeyword @do,
      Option<SqlLanguageClause> languageClause1,
      SqlRoutineBodyOptions routineBodyOptions,
      Option<SqlLanguageClause> languageClause2,
      ref LocationInfo locationInfo) :
        this(ref locationInfo,
          MemberValidation(@do, routineBodyOptions) ? @do : null,
          languageClause1, routineBodyOptions, languageClause2)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected PgDoStatement(
      ref LocationInfo locationInfo,
      SqlKeyword @do,
      Option<SqlLanguageClause> languageClause1,
      SqlRoutineBodyOptions routineBodyOptions,
      Option<SqlLanguageClause> languageClause2) :
        base(ref locationInfo, false)
    {
      _ = InitToken;
      Do = @do;
      LanguageClause1 = languageClause1;
      RoutineBodyOptions = routineBodyOptions;
      LanguageClause2 = languageClause2;
    }

    /// <summary>
    /// Leaves all four member fields at their defaults and passes the error flag to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgDoStatement(ref LocationInfo locationInfo, bool isError) :
        base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Used by NodeFactory to build an error node from raw text; no members are set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PgDoStatement(Sequence<PlainAtom> text) :
        base(text)
    {
      _ = InitToken;
    }

    /// <summary>
    /// Always marks the node as an error; NodeFactory uses it for location-based error nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PgDoStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected PgDoStatement(PlainAtom node) :
        base(node)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return PgConstants.DoStatement; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      // The index order must match field order, SlotCount and the serializer; the Option members
      // fill the slot themselves.
      switch (index)
      {
        case 0:
          return slot.Fill(Do);
        case 1:
          return LanguageClause1.Fill(ref slot);
        case 2:
          return slot.Fill(RoutineBodyOptions);
        case 3:
          return LanguageClause2.Fill(ref slot);
        default:
          // Any index other than 0 to 3 throws.
          throw new ArgumentException("Index out of bounds");
      }

    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      // Must equal the number of cases handled in GetSlot.
      get { return 4; }
    }

    [ExcludeFromCodeCoverage]
    public static new Factory<PgDoStatement, Builder> Factory
    {
      // Lazy creation with ??; later reads return the same NodeFactory.
      get { return factory ?? (factory = new NodeFactory()); }
    }
    #region AstBuilder

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgDoStatement>
    {
      /// <summary>
      /// There is no member for Do: BuildImpl takes it from the origin or leaves it to PgEmit.
      /// </summary>
      private BaseBuilder.Member<SqlLanguageClause> languageClause1;
      private BaseBuilder.Member<SqlRoutineBodyOptions> routineBodyOptions;
      private BaseBuilder.Member<SqlLanguageClause> languageClause2;

      public Builder(PgDoStatement origin = null) : base(origin)
      {
        if (origin != null)
        {

          // Optional clauses are copied only when present, so an absent clause leaves the builder
          // member unset.
          if (origin.LanguageClause1.HasValue)
            this.languageClause1.Value = origin.LanguageClause1.Value;
          // Copied unconditionally because this member is required.
          this.routineBodyOptions.Value = origin.RoutineBodyOptions;

          if (origin.LanguageClause2.HasValue)
            this.languageClause2.Value = origin.LanguageClause2.Value;
        }
      }

      public override int TypeId { get { return PgConstants.DoStatement; } }
      public SqlLanguageClause LanguageClause1
      {
        get { return this.languageClause1.Value; }
        set { this.languageClause1.SetValue(value, this); }
      }

      public TBuilder GetLanguageClause1Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlLanguageClause
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<SqlLanguageClause, TNode, TBuilder>(factory, ref this.languageClause1);
      }

      public void SetLanguageClause1Builder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlLanguageClause
      {
        this.languageClause1.SetBuilder(builder, this);
      }

      public MemberProxy<SqlLanguageClause> GetLanguageClause1Slot()
      {
        // The ref-returning lambda lets the proxy reach this builder's member field in place
        // rather than a copy.
        return CreateMemberProxy(this, (builder) => ref builder.languageClause1);
      }

      public SqlRoutineBodyOptions RoutineBodyOptions
      {
        get { return this.routineBodyOptions.Value; }
        set
        {
          // Null is rejected at assignment, not deferred to Build.
          this.routineBodyOptions.SetValue(
            value ?? throw new ArgumentNullException(nameof(value), $"{nameof(RoutineBodyOptions)} value can't be null."),
            this);
        }
      }

      public TBuilder GetRoutineBodyOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlRoutineBodyOptions
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<SqlRoutineBodyOptions, TNode, TBuilder>(factory, ref this.routineBodyOptions);
      }

      public void SetRoutineBodyOptionsBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlRoutineBodyOptions
      {
        this.routineBodyOptions.SetBuilder(builder, this);
      }

      public MemberProxy<SqlRoutineBodyOptions> GetRoutineBodyOptionsSlot()
      {
        return CreateMemberProxy(this, (builder) => ref builder.routineBodyOptions);
      }

      public SqlLanguageClause LanguageClause2
      {
        get { return this.languageClause2.Value; }
        set { this.languageClause2.SetValue(value, this); }
      }

      public TBuilder GetLanguageClause2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlLanguageClause
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder<SqlLanguageClause, TNode, TBuilder>(factory, ref this.languageClause2);
      }

      public void SetLanguageClause2Builder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlLanguageClause
      {
        this.languageClause2.SetBuilder(builder, this);
      }

      public MemberProxy<SqlLanguageClause> GetLanguageClause2Slot()
      {
        return CreateMemberProxy(this, (builder) => ref builder.languageClause2);
      }

      protected override PgDoStatement BuildImpl()
      {
        // With an origin, the node is produced by copying it, so its Do keyword is kept; for each
        // clause, a child builder's result takes precedence over a directly set value.
        if (Origin != null)
        {
          return base.Origin.Copy(
            Option.New(this.languageClause1.Builder?.Build() ?? this.languageClause1.Value),
            this.routineBodyOptions.GetValue(),
            Option.New(this.languageClause2.Builder?.Build() ?? this.languageClause2.Value),
            CopyTrackerToken);
        }

        try
        {
          // Argument order differs from slot order: body options come first, then the two clauses,
          // then the builder's comments.
          return PgEmit.Instance.DoStatement(
          this.routineBodyOptions.GetValue(),
            this.languageClause1.Builder?.Build() ?? this.languageClause1.Value,
            this.languageClause2.Builder?.Build() ?? this.languageClause2.Value,
          this.Comments);
        }
        catch (ArgumentNullException ex)
        {
          // A null argument reported by PgEmit is rethrown as the base builder's missing-member
          // exception.
          throw base.GetMissingMemberException(ex);
        }
      }
    }
    #endregion
    #endregion
}
