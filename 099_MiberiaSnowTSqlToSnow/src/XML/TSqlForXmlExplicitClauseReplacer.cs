using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using AST = Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.XML;

/// <summary>
/// Removes the <c>FOR XML EXPLICIT</c> clause of a query whose parent has been rewritten as a
/// universal table.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlForXmlExplicitClauseReplacer : BaseRemoveNodeReplacer<
    AST.TSqlForClause, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium2;

    /// <summary>
    /// Applies only when the parent select body carries the universal-table decoration for this
    /// item instance.
    /// </summary>
    protected override bool IsApplicable(AST.TSqlForClause node, TSqlToSnowContext ctx)
        => TSqlDecorations.GetForXmlExplicitUniversalTable(ctx.Parent, ctx.ItemInstance);
}
