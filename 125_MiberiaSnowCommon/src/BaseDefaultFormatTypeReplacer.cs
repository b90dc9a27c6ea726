/*
 * Base for replacers that turn a format-taking function call into a TO_CHAR call. It first marks
 * the original node as transformed. It then adds one EWI comment above the node: one kind when the
 * format argument is not a literal, another that names the unquoted literal format text. Finally
 * it copies the call under the TO_CHAR name. Subclasses choose the format argument and may reshape
 * the argument list.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Microsoft.Extensions.Logging.Abstractions;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using IExtensibleAstDelegateContext = Zenletia.Common.Tools.Composition.IExtensibleAstDelegateContext;

namespace Miberia.Snow.Common;

public abstract class BaseDefaultFormatTypeReplacer<TContext>
    : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TContext>
    where TContext : ToSnowContext
{
    protected override SqlExpr NewNode(
        SqlFunctionExpr node,
        TContext ctx)
    {
        ((ISqlNodeWithSignature)ctx.OriginalNode).SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);

        // Non-literal formats cannot be inspected, so the EWI names only the parameter
        // (FormatParameter, "Format" by default) rather than a format value.
        if (IsFormatArgumentNonLiteral(node))
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnquotedFormat, CommentPos.Above, FormatParameter);
        }
        else
        {
            // For a literal such as 'YYYY-MM-DD', the EWI gets YYYY-MM-DD with its quotes removed.
            // If an override of IsFormatArgumentNonLiteral lets a non-literal reach this branch,
            // the EWI gets an empty string.
            var arg = GetFormatArgument(node);
            AddEwi(node, IssueName.DatetimeFormatConversionStatus,
                FunctionArgumentUtils.GetExpression(arg) is SqlLiteralExpr exp ? exp.Literal.Text.RemoveQuotes() : string.Empty, ctx);
        }

        var newArguments = GetNewArguments(node);
        // The EWI is attached to the incoming node before it is copied, while the status was set
        // on ctx.OriginalNode.
        return node.Copy(
            BaseReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TContext>.Sql.SingleNameExpr("TO_CHAR"), newArguments, ctx);
    }

    /// <summary>
    /// By default the argument list is kept unchanged. Subclasses override this to drop or reorder
    /// arguments for TO_CHAR.
    /// </summary>
    protected virtual SqlArgumentList GetNewArguments(SqlFunctionExpr node) => node.ArgumentList;

    protected abstract SqlArgumentBase GetFormatArgument(SqlFunctionExpr node);

    protected virtual bool IsFormatArgumentNonLiteral(SqlFunctionExpr node)
    {
        return FunctionArgumentUtils.GetExpression(GetFormatArgument(node)) is not SqlLiteralExpr;
    }

    private void AddEwi(SqlExpr node, IssueName issueName, string format, TContext ctx)
    {
        // Note: this method adds comment _before_ the node.
        EwiProcessor.AddEwiDecoration(node, ctx.OriginalNode, ctx, issueName, CommentPos.Above, format);
    }
    
    protected virtual string FormatParameter => "Format";
}
