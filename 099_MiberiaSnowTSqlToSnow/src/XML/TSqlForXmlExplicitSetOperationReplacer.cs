using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using AnsiSqlAst = Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.XML;

/// <summary>
/// Replaces a FOR XML EXPLICIT set operation with the query built by the set-operation lowering.
/// A set operation that cannot be lowered gets the FOR clause EWI.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlForXmlExplicitSetOperationReplacer : TSqlSingleReplaceAstDelegate<AnsiSqlAst.SqlSetOperation,
    AnsiSqlAst.SqlSelect, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override bool IsApplicable(AnsiSqlAst.SqlSetOperation node, TSqlToSnowContext ctx) =>
        TSqlDecorations.GetForXmlExplicitSetOperation(
            TSqlDecorations.GetDecoratedOriginal(node, ctx, TSqlDecorations.GetForXmlExplicitSetOperation),
            ctx.ItemInstance);

    protected override AnsiSqlAst.SqlSelect NewNode(AnsiSqlAst.SqlSetOperation node, TSqlToSnowContext ctx)
    {
        // Returning null on failure leaves the original set operation in place, with the warning
        // attached to it.
        if (!TSqlForXmlExplicitSetOperationLowering.TryBuildQuery(node, ctx, out var query))
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.Ewi_Transact_ForClause, CommentPos.Here, "EXPLICIT");
            return null;
        }

        // The UDF is added only on success, matching the select body replacer.
        ctx.UdfManager?.AddUDF("FOR_XML_EXPLICIT_UDF", ctx);
        return query;
    }
}
