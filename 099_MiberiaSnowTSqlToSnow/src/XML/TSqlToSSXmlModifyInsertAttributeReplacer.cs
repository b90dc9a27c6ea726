/*
 * Lowers an XML modify insert attribute call into a statement rebuilt from its decorated mutation,
 * but only when migrating to Snow Script. BeforeChildren stops the visitor from descending into
 * the call. NewNode reads the mutation, and a null mutation keeps the source. Otherwise it marks
 * the original node migrated, builds the statement with the exception name and code below, and
 * decorates it with the insert-attribute EWI.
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
/// Lowers a decorated XML modify insert attribute statement into a rebuilt statement
/// for the variable. Without a decorated mutation the source is left unchanged.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlToSSXmlModifyInsertAttributeReplacer : TSqlSingleReplaceAstDelegate<
    TSqlSetVariableMethod,
    SqlStat,
    TSqlToSnowContext>
{
    /// <summary>
    /// The name and code are passed unchanged to BuildStatement for the case the name describes.
    /// </summary>
    private const string NullMutationException = "XML_MODIFY_ON_NULL";
    private const int NullMutationExceptionCode = -20302;

    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override bool IsApplicable(TSqlSetVariableMethod node, TSqlToSnowContext context)
        => context.ShouldMigrateToSnowScript
           && TSqlDecorations.IsXmlModifyInsertAttributeLowerable(node, context.ItemInstance);

    protected override void BeforeChildren(TSqlSetVariableMethod node, TSqlToSnowContext ctx)
    {
        // The children are skipped before the base hook runs, so the arguments are not transformed
        // separately.
        ctx.Visitor.SkipChildren();
        base.BeforeChildren(node, ctx);
    }

    protected override SqlStat NewNode(TSqlSetVariableMethod node, TSqlToSnowContext ctx)
    {
        var mutation = TSqlDecorations.GetXmlModifyInsertAttributeLowerable(node, ctx.ItemInstance);
        if (mutation == null)
        {
            return node;
        }

        // The migration status is set only after a non-null mutation is found.
        ctx.OriginalNode.MarkTransformation(ctx, AssessmentStatus.Migrated);
        var replacement = TSqlXmlModifyInsertAttributeIdiom.BuildStatement(
            mutation,
            NullMutationException,
            NullMutationExceptionCode);
        EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.XmlModifyInsertAttribute);

        return replacement;
    }
}
