/*
 * Marks each ANALYZE TABLE node with a partial-support issue and returns the same node unchanged,
 * exported for the Spark, Hv and Dbx to Snow pipelines.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Hv.Sql.Ast;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.HvToSnow.AnalyzeTable;

[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
public class HvAnalyzeTableReplacer : BaseTopLevelReplaceAstDelegate<HvAnalyzeTable, HvAnalyzeTable, HvToSnowContext>
{

    protected override void InitTopLevelDependencies(HvAnalyzeTable node, HvToSnowContext ctx)
    {
        // Passing false keeps the visitor walking this node's children.
        ctx.Visitor.SkipChildren(false);
    }

    protected virtual string GetTopLevelObjectName(HvAnalyzeTable node, HvToSnowContext ctx)
    {
        return node.Name.GetName(NameFormat.SimpleQualified);
    }

    protected override bool ReplaceTopLevel(HvAnalyzeTable node, HvToSnowContext ctx, out HvAnalyzeTable result)
    {
        // The statement text "ANALYZE TABLE" fills the issue message.
        ctx.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.PartialSupport, default, new string[] { "ANALYZE TABLE" });

        // The node itself is the result, so the output keeps the original statement.
        result = node;
        return true;
    }

}
