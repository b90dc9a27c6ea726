/*
 * Removes the FOR XML EXPLICIT clause from a select that the flat explicit lowering reports as
 * lowered, and asks that lowering through the injected declaration census.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Declarations;
using Miberia.Snow.TSqlToSnow.Utils;
using AST = Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.XML;

/// <summary>
/// Removes the <c>FOR XML EXPLICIT</c> clause of a top-level query that the flat explicit
/// adapter has lowered.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlForXmlExplicitFlatForClauseReplacer : BaseRemoveNodeReplacer<
    AST.TSqlForClause, TSqlToSnowContext>
{
    /// <summary>
    /// Passed unchanged to the lowering check.
    /// </summary>
    private readonly ITSqlSupersededDeclarationCensus census;

    [ImportingConstructor]
    public TSqlForXmlExplicitFlatForClauseReplacer(ITSqlSupersededDeclarationCensus census)
        => this.census = census;

    public override PriorityLevel SCPriority => PriorityLevel.Medium2;

    /// <summary>
    /// TSqlForXmlClauseReplacer skips these clauses with the same check, so they are removed rather
    /// than flagged as unsupported.
    /// </summary>
    protected override bool IsApplicable(AST.TSqlForClause node, TSqlToSnowContext ctx)
        => ctx.Parent is AST.TSqlSelectBody selectBody
           && TSqlForXmlExplicitFlatLowering.IsLowered(selectBody, ctx, this.census);
}
