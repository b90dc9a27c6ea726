/*
 * Rebuilds each CREATE VIEW that is not materialized, so that its view specification list also
 * carries an object tag comment as a DDL option. It runs at very high priority.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQCreateViewReplacer : BQTopLevelObjectReplaceAstDelegate<SqlCreateView, SqlCreateView>
{
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    protected override bool IsApplicable(
        SqlCreateView node,
        BQToSnowContext context)
    {
        // Materialized views are excluded, so this delegate handles plain views only.
        return node is not SqlCreateMaterializedView;
    }

    protected override bool ReplaceTopLevel(
        SqlCreateView node,
        BQToSnowContext ctx,
        out SqlCreateView result)
    {
        // ToList makes a new list, so the tagging provider can append to it without changing the
        // original node's specification.
        var viewSpecifications = node.ViewSpecification.ToList();
        ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(viewSpecifications, ctx);

        result = node.Copy(viewSpecification: viewSpecifications, trackerTokenSource: ctx);

        return true;
    }
}
