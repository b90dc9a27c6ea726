namespace Miberia.Snow.OraToSnow.Tables;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

/// <summary>
/// Provides functionality for replacing specific out-of-line constraint properties in an OraAST
/// </summary>
/// <remarks>This replacer specifically targets out-of-line check constraints with the 'JSON', 'FORMAT', and 'OSON'
/// keywords. This scenario is not supported, so the constraint is commented out.
/// </remarks>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraOsonCheckOutOfLineConstraintReplacer : OraSingleReplaceAstDelegate<OraOutOfLineConstraintProperty, OraOutOfLineConstraintProperty, OraToSnowContext>
{
    /// <inheritdoc/>
    protected override bool IsApplicable(OraOutOfLineConstraintProperty node, OraToSnowContext context)
    {
        // Only an out-of-line check constraint whose search condition is present is examined; any
        // other constraint kind, or a check with no condition, is left to other replacers.
        if (node.Item.Constraint.TableConstraint is SqlCheckConstraintDefinition constraint
            && constraint.SearchCondition is Option<SqlSearchCondition> { HasValue: true } condition)
        {
            return OraOsonCheckCondition.IsOsonJsonCheck(condition.Value.BooleanValueExpression);
        }

        return false;
    }

    /// <summary>
    /// Prepares the node for comment out and skips the traverse of its children.
    /// </summary>
    /// <param name="node">The out-of-line constraint node.</param>
    /// <param name="ctx">The replacer context.</param>
    protected override void BeforeChildren(OraOutOfLineConstraintProperty node, OraToSnowContext ctx)
    {
        base.BeforeChildren(node, ctx);
        // Children are skipped because the whole constraint is commented out below, so rewriting
        // anything inside it would be wasted or would decorate text that no longer runs.
        ctx.Visitor.SkipChildren();
    }

    /// <inheritdoc/>
    protected override OraOutOfLineConstraintProperty NewNode(OraOutOfLineConstraintProperty node, OraToSnowContext ctx)
    {
        // A constraint already marked disabled gets no issue decoration, but it is still commented
        // out on the next step.
        if (!OraDecorations.GetIsConstraintDisabled(node.Item.Constraint.TableConstraint, ctx.ItemInstance))
        {
            this.EwiProcessor.AddEwiDecoration(node, ctx, Issues.IssueName.OraOsonCheckOutOfLineConstraint, default, "IS JSON FORMAT OSON");
        }

        // The node is returned unchanged apart from being commented out, so the constraint text
        // still appears in the output.
        PrettyPrinter.CommentOut(ctx.ItemInstance, node);
        return node;
    }
}
