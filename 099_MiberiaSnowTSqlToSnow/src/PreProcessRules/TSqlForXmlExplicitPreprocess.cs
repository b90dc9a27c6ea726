using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Prepares a SQL Server FOR XML (EXPLICIT...) query for lowering. For an admitted query
/// this pass marks the query with the universal-table decoration.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlForXmlExplicitPreprocess : BaseSearchAstDelegate<TSqlForClause, TSqlPreProcessContext>
{
    /// <summary>
    /// Admission is left entirely to the lowering's own CanLower check.
    /// </summary>
    protected override bool IsApplicable(TSqlForClause node, TSqlPreProcessContext ctx)
    {
        return TSqlForXmlExplicitLowering.CanLower(ctx.Parent, ctx);
    }

    protected override void EnterNodeLogic(TSqlForClause node, TSqlPreProcessContext ctx)
    {
        // Only a SqlSelectBody parent can carry the decoration; any other parent is left unmarked.
        if (ctx.Parent is not SqlSelectBody body)
        {
            return;
        }

        TSqlDecorations.SetForXmlExplicitUniversalTable(body, ctx.ItemInstance);
    }
}
