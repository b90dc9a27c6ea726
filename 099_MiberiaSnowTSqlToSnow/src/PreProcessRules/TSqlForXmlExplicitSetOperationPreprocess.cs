using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Admits a FOR XML EXPLICIT query over a top-level UNION ALL/UNION tree.
/// The decoration is carried by the outer SqlSetOperation wrapper plus the arm body
/// that holds the FOR clause.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlForXmlExplicitSetOperationPreprocess : BaseSearchAstDelegate<SqlSetOperation, TSqlPreProcessContext>
{
    /// <summary>
    /// Fires only on the outermost set operation, so nested arms and subqueries are not decorated a
    /// second time.
    /// </summary>
    protected override bool IsApplicable(SqlSetOperation node, TSqlPreProcessContext ctx)
    {
        Compound parent = ctx.Parent;
        // A parent that is a set operation, an operation part or a subquery means this node is not
        // the outer wrapper.
        bool outerWrapper = parent is not SqlSetOperation && parent is not SqlSetOperationPart && parent is not SqlSubQuery;
        return outerWrapper && TSqlForXmlExplicitSetOperationLowering.CanLower(node, ctx);
    }

    protected override void EnterNodeLogic(SqlSetOperation node, TSqlPreProcessContext ctx)
    {
        TSqlDecorations.SetForXmlExplicitSetOperation(node, ctx.ItemInstance);
        // The wrapper is marked even when no arm body holding the FOR clause is found; the arm
        // mark is then skipped.
        SqlSelectBody body = TSqlForXmlExplicitSetOperationLowering.GetClauseBody(node);
        if (body != null)
        {
            TSqlDecorations.SetForXmlExplicitSetOperationArm(body, ctx.ItemInstance);
        }
    }
}
