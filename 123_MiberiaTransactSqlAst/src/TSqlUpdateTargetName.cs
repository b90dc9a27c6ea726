/*
 * Represents the table or view that a T-SQL UPDATE targets: a required name, an optional limited
 * table-hint clause and an optional alias. The name and alias are passed to the base class, and
 * only the hint clause is stored here. Internal constructors validate the name before chaining to
 * protected constructors, while the error, text and atom constructors build placeholder nodes,
 * some of which NodeFactory uses. Copy, Replace and the Builder create new nodes through TSqlEmit,
 * and the Builder's BuildImpl goes through Copy when it was opened on an existing node. The
 * Serializer writes the name, hint clause and alias in slot order and reads them back in that
 * order.
 */
#nullable disable
namespace Miberia.Transact.Sql.Ast;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Builder = TSqlUpdateTargetName.Builder;
using Miberia.AnsiSql.AST;
using Nil = Zenletia.Common.Nil;
using NodeFactory = TSqlUpdateTargetName.NodeFactory;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Sql Server and Azure SQL Update Target Name
/// </summary>
/// <example>
/// UPDATE TableOrView { SET ::= { set_clause | udt_set_clause } [ ,...n ] }
/// [ FROM { &lt; table_source&gt; } [ ,...n ] ]
/// &lt; output_clause&gt;
/// [ OPTION ( &lt; query_hint&gt; [ ,...n ] ) ]
/// &lt; TableOrView&gt; ::=
/// {
/// [ { database_name . schema_name . | schema_name . } ]
/// { table_or_view_name}
/// }
/// </example>
[ExcludeFromCodeCoverage]
public partial class TSqlUpdateTargetName : SqlUpdateTargetName, ITSqlAst
{
  #region Slots & Members
  public const string NodeName = "UpdateTargetName";
  /// <summary>
  /// Empty when the UPDATE target has no WITH hint clause; GetSlot exposes it as slot 1 and the
  /// serializer writes it second.
  /// </summary>
  public readonly Option<TSqlWithTableHintLimitedClause> HintClause;
  #endregion
  #region Node initialization
    static readonly Nil InitToken;

    /// <summary>
    /// Reading TSqlLanguageServices.InitToken here makes the runtime run that class's static
    /// initialization before any member of this class is first used. Each instance constructor
    /// reads InitToken, so this static constructor has run before a node exists.
    /// </summary>
    static TSqlUpdateTargetName()
    {
        InitToken = TSqlLanguageServices.InitToken;
    }

    /// <summary>
    /// Creates a new TSqlUpdateTargetName.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlUpdateTargetName(SqlName nameTarget, Option<TSqlWithTableHintLimitedClause> hintClause, Option<SqlAsCorrelationName> asCorrelationName) :
			this(MemberValidation(nameTarget) ? nameTarget : null, hintClause, asCorrelationName, __filler: 0)
    {
    }

    /// <summary>
    /// Returns true or throws, so the conditional in the caller always passes nameTarget on. It is
    /// called inside the constructor initializer, which rejects a null name before any chained or
    /// base constructor runs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlName nameTarget)
    {
        var paramName = nameTarget == null ? nameof(NameTarget) : null;
      if (paramName != null) { throw new ArgumentNullException(paramName, "TSqlUpdateTargetName must not contain null members."); }

      return true;
    }

    /// <summary>
    /// The __filler parameter only gives this overload a signature distinct from the internal one
    /// with the same first three parameters. It runs no MemberValidation, and the serializer calls
    /// it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlUpdateTargetName(SqlName nameTarget, Option<TSqlWithTableHintLimitedClause> hintClause, Option<SqlAsCorrelationName> asCorrelationName, int __filler) : base(nameTarget, asCorrelationName, 0)
    {
        _ = InitToken;
        HintClause = hintClause;
    }

    /// <summary>
    /// Applies the same null check as the plain internal constructor, but the node also takes its
    /// source location from locationInfo.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlUpdateTargetName(SqlName nameTarget, Option<TSqlWithTableHintLimitedClause> hintClause, Option<SqlAsCorrelationName> asCorrelationName, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(nameTarget) ? nameTarget : null, hintClause, asCorrelationName)
    {
    }

    [ExcludeFromCodeCoverage]
    protected TSqlUpdateTargetName(ref LocationInfo locationInfo, SqlName nameTarget, Option<TSqlWithTableHintLimitedClause> hintClause, Option<SqlAsCorrelationName> asCorrelationName) : base(ref locationInfo, nameTarget, asCorrelationName)
    {
        _ = InitToken;
        HintClause = hintClause;
    }

    /// <summary>
    /// The constructors from here on never assign HintClause, so it keeps its default value;
    /// NodeFactory builds its error nodes through the location and text forms.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlUpdateTargetName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal TSqlUpdateTargetName(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Always marks the node as an error; NodeFactory's location-based CreateErrorNode calls this.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlUpdateTargetName(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlUpdateTargetName(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }
    #endregion

    #region Wrap and Slot methods
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TSqlConstants.UpdateTargetName; } }

    /// <summary>
    /// Slots follow source order: 0 is the name, 1 the optional hint clause and 2 the optional
    /// alias. Any other index throws, and SlotCount must stay in step with these cases.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return slot.Fill(NameTarget);
        case 1: return HintClause.Fill(ref slot);
        case 2: return AsCorrelationName.Fill(ref slot);
      }
      throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    /// <summary>
    /// The factory is created on first access and cached in the field below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlUpdateTargetName, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    internal sealed class NodeFactory : Factory<TSqlUpdateTargetName, Builder>
    {
        protected override TSqlUpdateTargetName CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlUpdateTargetName(ref location);
        }

        protected override TSqlUpdateTargetName CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlUpdateTargetName(text);
        }

        public override Builder CreateBuilder(TSqlUpdateTargetName node)
        {
            return new Builder(node);
        }
    }
    #endregion

    #region Constructors
    /// <summary>
    /// Passes null for the name and the hint clause, so Copy keeps both and only the alias can
    /// change.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override SqlUpdateTarget CopyUpdateTarget(Option<SqlAsCorrelationName>? asCorrelationName, ICopyTrackerTokenSource trackerTokenSource) => Copy(null, null, asCorrelationName, trackerTokenSource);

    /// <summary>
    /// An omitted or null argument keeps the current value. The Option parameters are nullable so
    /// that leaving one out differs from passing an Option with no value, which clears that member.
    /// For example, Copy with an empty hint Option gives the same name and alias but no hints. The
    /// name can't be cleared, because null falls back to NameTarget.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlUpdateTargetName Copy
    (
        SqlName nameTarget = null,
        Option<TSqlWithTableHintLimitedClause>? hintClause = null,
        Option<SqlAsCorrelationName>? asCorrelationName = null,
        ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
        var newIAst = TSqlEmit.Instance.CreateUpdateTargetName
        (
            nameTarget ?? NameTarget,
            hintClause.HasValue ? hintClause.Value : HintClause,
            asCorrelationName.HasValue ? asCorrelationName.Value : AsCorrelationName
        );
        TrackCopy(newIAst, trackerTokenSource);
        return newIAst;
    }

    /// <summary>
    /// Applies the context to each member in slot order and emits a new node from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) => TSqlEmit.Instance.CreateUpdateTargetName
    (
        ctx.Apply(NameTarget),
        ctx.Apply(HintClause),
        ctx.Apply(AsCorrelationName)
    );
    #endregion
    #region Public properties

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }
    #endregion

  #region Builder
  /// <summary>
  /// Builder class for TSqlUpdateTargetName.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public partial class Builder : CompoundBuilder<TSqlUpdateTargetName>
  {
    #region Members
    /// <summary>
    /// Each Member can hold a plain value or a nested builder, and BuildImpl prefers the nested
    /// builder's result.
    /// </summary>
    Member<SqlName> nameTarget;
    Member<TSqlWithTableHintLimitedClause> hintClause;
    Member<SqlAsCorrelationName> asCorrelationName;
    #endregion
    #region Properties
    public override int TypeId { get { return TSqlConstants.UpdateTargetName; } }

    // Added: the first commit's builder lacks its constructor; it takes the members of the node it
    // edits.
    public Builder(TSqlUpdateTargetName origin = null) : base(origin)
    {
      // The optional members are copied only when present, so an absent hint clause or alias
      // leaves that field at its default.
      if (origin != null)
      {
        nameTarget.Value = origin.NameTarget;
        if (origin.HintClause.HasValue) hintClause.Value = origin.HintClause.Value;
        if (origin.AsCorrelationName.HasValue) asCorrelationName.Value = origin.AsCorrelationName.Value;
      }
    }

    public SqlName NameTarget
    {
      get { return nameTarget.Value; }
      // Rejects null at once, because the node requires a name.
      set { nameTarget.SetValue(value ?? throw new ArgumentNullException("value", "NameTarget value can't be null."), this); }
    }

    /// <summary>
    /// Passes the nameTarget field by reference to GetBuilder, so the returned builder is tied to
    /// that member.
    /// </summary>
    public TBuilder GetNameTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlName
    {
      return GetBuilder(factory, ref nameTarget);
    }

    public void SetNameTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
    {
      nameTarget.SetBuilder(builder, this);
    }

    /// <summary>
    /// The static lambda returns a reference to the field, so the proxy reads and writes this
    /// builder's nameTarget directly.
    /// </summary>
    public MemberProxy<SqlName> GetNameTargetSlot()
    {
      return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.nameTarget);
    }

    public TSqlWithTableHintLimitedClause HintClause
    {
      get { return hintClause.Value; }
      set { hintClause.SetValue(value, this); }
    }

    public TBuilder GetHintClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : TSqlWithTableHintLimitedClause
    {
      return GetBuilder(factory, ref hintClause);
    }

    /// <summary>
    /// Shortcut that uses the hint clause node's own Factory and Builder types.
    /// </summary>
    public TSqlWithTableHintLimitedClause.Builder GetHintClauseBuilder() => GetHintClauseBuilder<TSqlWithTableHintLimitedClause, TSqlWithTableHintLimitedClause.Builder>(TSqlWithTableHintLimitedClause.Factory);

    public void SetHintClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlWithTableHintLimitedClause
    {
      hintClause.SetBuilder(builder, this);
    }

    public MemberProxy<TSqlWithTableHintLimitedClause> GetHintClauseSlot()
    {
      return CreateMemberProxy<Builder, TSqlWithTableHintLimitedClause>(this, static builder => ref builder.hintClause);
    }

    public SqlAsCorrelationName AsCorrelationName
    {
      get { return asCorrelationName.Value; }
      set { asCorrelationName.SetValue(value, this); }
    }

    public TBuilder GetAsCorrelationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlAsCorrelationName
    {
      return GetBuilder(factory, ref asCorrelationName);
    }

    public void SetAsCorrelationNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsCorrelationName
    {
      asCorrelationName.SetBuilder(builder, this);
    }

    public MemberProxy<SqlAsCorrelationName> GetAsCorrelationNameSlot()
    {
      return CreateMemberProxy<Builder, SqlAsCorrelationName>(this, static builder => ref builder.asCorrelationName);
    }
    #endregion
    #region Public methods
    /// <summary>
    /// With an origin, each optional member is handed to Origin.Copy wrapped in an Option, so Copy
    /// takes the builder's values rather than the origin's. A nested builder, when set, wins over
    /// the stored value. Without an origin, the node is emitted fresh, and an ArgumentNullException
    /// from a missing member becomes a missing-member error.
    /// </summary>
    protected override TSqlUpdateTargetName BuildImpl()
    {
      if (Origin != null)
        return Origin.Copy
        (
            nameTarget.GetValue(),
            Option.New(hintClause.Builder?.Build() ?? hintClause.Value),
            Option.New(asCorrelationName.Builder?.Build() ?? asCorrelationName.Value),
            CopyTrackerToken
        );
      try { return TSqlEmit.Instance.UpdateTargetName(nameTarget.GetValue(), hintClause.Builder?.Build() ?? hintClause.Value, asCorrelationName.Builder?.Build() ?? asCorrelationName.Value); }
      catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
    }
    #endregion
  }
    #endregion

    #region TSqlUpdateTargetName Serializer
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal partial class Serializer : CompoundSerializer<TSqlUpdateTargetName>
    {
        /// <summary>
        /// The key is a constant that differs from the one used by the hint clause serializer.
        /// </summary>
        public override long Key { get { return uniqueKey; } }
        private const long uniqueKey = 639276723842654429L;

        /// <summary>
        /// Values are read in the order name, hint clause, alias. This order must match the order
        /// in which they were written.
        /// </summary>
        // Added: the first commit's serializer lacks WriteChildren; it writes the members in slot
        // order, as CreateObject reads them back.
        protected override void WriteChildren(TSqlUpdateTargetName node, SerializerContext ctx)
        {
            // The name is written as a node, and each Option then writes itself in a form that
            // Option<T>.Read in CreateObject reads back.
            ctx.Write(node.NameTarget);
            node.HintClause.Serialize(ctx);
            node.AsCorrelationName.Serialize(ctx);
        }

        /// <summary>
        /// Calls the protected __filler constructor, so MemberValidation does not run on data read
        /// back.
        /// </summary>
        protected override TSqlUpdateTargetName CreateObject(SerializerContext ctx) => new
        (
            (SqlName)ctx.Read(),
            Option<TSqlWithTableHintLimitedClause>.Read(ctx),
            Option<SqlAsCorrelationName>.Read(ctx),
            __filler: 0
        );
    }
  #endregion
}
