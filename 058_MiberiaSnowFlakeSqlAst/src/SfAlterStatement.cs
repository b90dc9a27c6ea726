/*
 * Abstract base for Snowflake ALTER statement nodes, holding the ALTER keyword, an optional
 * existence clause, the target name and the action to apply. Subclasses choose a constructor by
 * how the node is made: from a full member set, from members plus a source location, or as an
 * error node from a location or raw text. Every constructor reads InitToken first. Copy forwards
 * to the abstract CopyAlterStatement, so a caller holding the base type still gets a copy of the
 * concrete subclass.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public abstract class SfAlterStatement : SqlDataDefinitionLanguage, ISfCompound
{
    public readonly SqlKeyword Alter;
    public readonly Option<SqlIfNotExists> IfExists;
    public readonly SqlName Name;
    public readonly ISfAlterAction AlterAction;

    #region Node Services

    /// <summary>
    /// Reading this field in every constructor makes sure the type's static initializer, which
    /// reads SfLanguageServices.InitToken, has run before any node exists.
    /// </summary>
    private static readonly Nil InitToken = SfLanguageServices.InitToken;

    public const string NodeName = "AlterStatement";

    /// <summary>
    /// Overrides return their own concrete type; in SfAlterTable a null argument keeps that
    /// member's current value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected abstract SfAlterStatement CopyAlterStatement(
        Option<SqlIfNotExists>? ifExists = null,
        SqlName? name = null,
        ISfAlterAction? alterAction = null,
        ICopyTrackerTokenSource? trackerTokenSource = null);

    [ExcludeFromCodeCoverage]
    public SfAlterStatement Copy(
        Option<SqlIfNotExists>? ifExists = default,
        SqlName? name = default,
        ISfAlterAction? alterAction = default,
        ICopyTrackerTokenSource? trackerTokenSource = default)
        => CopyAlterStatement(ifExists, name, alterAction, trackerTokenSource);
    #endregion

    #region Constructors

    /// <summary>
    /// The int carries no data, and base receives 0; members are stored exactly as given, with no
    /// null checks.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfAlterStatement(SqlKeyword alter,
        Option<SqlIfNotExists> ifExists,
        SqlName name,
        ISfAlterAction alterAction, int __filler) : base(0)
    {
        _ = InitToken;
        this.Alter = alter;
        this.IfExists = ifExists;
        this.Name = name;
        this.AlterAction = alterAction;
    }

    [ExcludeFromCodeCoverage]
    protected SfAlterStatement(ref Zenletia.Common.AST.LocationInfo locationInfo,
        SqlKeyword alter,
        Option<SqlIfNotExists> ifExists,
        SqlName name,
        ISfAlterAction alterAction) : base(ref locationInfo, isError: false)
    {
        _ = InitToken;
        this.Alter = alter;
        this.IfExists = ifExists;
        this.Name = name;
        this.AlterAction = alterAction;
    }

    [ExcludeFromCodeCoverage]
    protected SfAlterStatement(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SfAlterStatement(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Builds an error node: isError is fixed to true and no members are assigned, so Alter, Name
    /// and AlterAction stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SfAlterStatement(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, isError: true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SfAlterStatement(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    #endregion

    #region Node Properties
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return SfLanguageServices.Instance; } }

    #endregion

}
