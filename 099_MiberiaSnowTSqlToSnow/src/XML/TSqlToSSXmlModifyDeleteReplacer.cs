/*
 * Lowers an XML modify delete call on a variable into a reassignment statement built by
 * TSqlXmlModifyDeleteIdiom, but only when migrating to Snow Script. BeforeChildren stops the
 * visitor from descending, so the call's arguments are not rewritten on their own. NewNode
 * rechecks the decoration and requires the idiom to match. On success it marks the original node
 * migrated and adds the indexed-modification EWI to the replacement.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.XML;

/// <summary>
/// Lowers a decorated XML modify delete statement into a reassignment of the variable.
/// The decoration is rechecked here; if it no longer matches, the source is left unchanged.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlToSSXmlModifyDeleteReplacer : TSqlSingleReplaceAstDelegate<
    TSqlSetVariableMethod,
    SqlStat,
    TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override bool IsApplicable(TSqlSetVariableMethod node, TSqlToSnowContext context)
        => context.ShouldMigrateToSnowScript
           && TSqlDecorations.IsXmlModifyDeleteLowerable(node, context.ItemInstance);

    protected override void BeforeChildren(TSqlSetVariableMethod node, TSqlToSnowContext ctx)
    {
        // The skip comes before the base call, so the children of this node are not visited.
        ctx.Visitor.SkipChildren();
        base.BeforeChildren(node, ctx);
    }

    protected override SqlStat NewNode(TSqlSetVariableMethod node, TSqlToSnowContext ctx)
    {
        // TryMatch supplies the XML text, the delete expression and the variable name, and a
        // failure on either check keeps the source.
        if (!TSqlDecorations.IsXmlModifyDeleteLowerable(node, ctx.ItemInstance)
            || !TSqlXmlModifyDeleteIdiom.TryMatch(
                node,
                out string xmlText,
                out string deleteExpression,
                out string variableName))
        {
            return node;
        }

        // The Migrated status is recorded only on the path that produces a replacement.
        ctx.OriginalNode.MarkTransformation(ctx, AssessmentStatus.Migrated);
        var replacement = TSqlXmlModifyDeleteIdiom.BuildReassignment(
            xmlText,
            deleteExpression,
            variableName);
        EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.IndexedXmlModification);

        return replacement;
    }
}
