using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Tells every open projected column reference scope when a
/// <see cref="TdWithClause"/> subtree is entered and when it is left.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdProjectedColumnSummaryClausePreProcess : BaseSearchAstDelegate<TdWithClause, T12PreProcessContext>
{
    /// <summary>
    /// Every open scope is told, so a scope can tell references inside a WITH clause from those
    /// outside it.
    /// </summary>
    protected override void BeforeChildren(TdWithClause node, T12PreProcessContext ctx)
    {
        foreach (TdProjectedColumnReferenceScope scope in ctx.ProjectedColumnReferenceScopes)
        {
            scope.EnterSummaryClause();
        }
    }

    /// <summary>
    /// Must pair with BeforeChildren for each WITH clause; an unmatched exit would leave the
    /// scopes' summary state unbalanced.
    /// </summary>
    protected override void AfterChildren(TdWithClause node, T12PreProcessContext ctx)
    {
        foreach (TdProjectedColumnReferenceScope scope in ctx.ProjectedColumnReferenceScopes)
        {
            scope.ExitSummaryClause();
        }
    }
}
