/*
 * Base for replacers that rewrite a format-taking function call by translating its literal format
 * through a provider-driven format transformer. IsApplicable delegates to the subclass condition.
 * NewNode leaves the node untouched and adds an EWI when the format is not a literal, or returns
 * it as is when the value argument is not a plain SqlArgument. Otherwise it extracts the literal
 * and transforms it with the subclass's provider. The DatetimeFormatConversionStatus EWI and the
 * Transformation migration status are added only when the format contains elements the provider
 * reports as unsupported.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Microsoft.Extensions.Logging.Abstractions;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using IExtensibleAstDelegateContext = Zenletia.Common.Tools.Composition.IExtensibleAstDelegateContext;

namespace Miberia.Snow.Common;

public abstract class BaseFormatTypeReplacer<TContext>
    : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TContext>
    where TContext : ToSnowContext
{
    protected override bool IsApplicable(
        SqlFunctionExpr node,
        TContext ctx) => ValidateFunctionCondition(node, ctx);
    protected abstract bool ValidateFunctionCondition(
        SqlFunctionExpr node,
        TContext ctx);

    protected abstract bool CheckArgumentDataType(
        SqlFunctionExpr node,
        TContext context);

    protected override SqlExpr NewNode(
        SqlFunctionExpr node,
        TContext ctx)
    {
        // A non-literal format has no text to translate. The call is returned as is, with an
        // UnquotedFormat EWI naming the parameter.
        if (IsFormatArgumentNonLiteral(node))
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnquotedFormat, CommentPos.Above, FormatParameter);
            return node;
        }

        var arguments = node.ArgumentList.Arguments;
        // The cast yields null for any other SqlArgumentBase subtype. In that case the node is
        // returned without EWI or status change.
        var inputExpressionSqlArgument = GetExpressionValueArgument(arguments) as SqlArgument;
        if (inputExpressionSqlArgument is null)
            return node;

        return ConvertToCharFunction(node, ctx, inputExpressionSqlArgument);
    }

    protected abstract SqlArgumentBase
        GetExpressionValueArgument(
            Sequence<SqlArgumentBase, SqlComma> arguments);

    protected abstract SqlArgumentBase GetFormatArgument(
        Sequence<SqlArgumentBase, SqlComma> arguments);

    protected virtual bool IsFormatArgumentNonLiteral(SqlFunctionExpr node)
    {
        var arguments = node.ArgumentList.Arguments;
        return FunctionArgumentUtils.GetExpression(GetFormatArgument(arguments)) is
            not SqlLiteralExpr;
    }

    /// <summary>
    /// The default passes only the unquoted format text. Overrides can supply the extra arguments
    /// their EWI message expects.
    /// </summary>
    protected virtual string[] GetUnsupportedFormatEwiArgs(string format) => [format];

    protected virtual string FormatParameter => "Format";
    /// <summary>
    /// This index is used to extract the literal format text and is separate from
    /// GetFormatArgument. Subclasses must keep the two pointing at the same argument, or the
    /// literal check and the translated format refer to different arguments.
    /// </summary>
    protected virtual int FormatPosition => 0;

    private SqlExpr ConvertToCharFunction(
        SqlFunctionExpr node,
        TContext ctx,
        SqlArgument sqlArgument)
    {
        var inputExpression = sqlArgument.Expr;
        var format = FunctionArgumentUtils.ExtractLiteralArgument(node, FormatPosition);

        var provider = GetCharFormatTransformationsInformationProvider();
        return TransformWithProvider(inputExpression, format, ctx, provider);
    }

    protected abstract IToCharFormatTransformationsInformationProvider
        GetCharFormatTransformationsInformationProvider();

    private void AddEwi(
        SqlExpr node,
        IssueName issueName,
        string format,
        TContext ctx)
    {
        var arguments = GetUnsupportedFormatEwiArgs(format);
        // Note: this method adds comment _before_ the node.
        EwiProcessor.AddEwiDecoration(
            node,
            ctx.OriginalNode,
            ctx,
            issueName,
            CommentPos.Above,
            arguments);
    }

    private SqlExpr TransformWithProvider(
        SqlExpr inputExpression,
        string format,
        TContext context,
        IToCharFormatTransformationsInformationProvider provider)
    {
        // The unsupported check runs on the original format string before translation. Its result
        // decides whether an EWI is added, but the translated expression is returned either way.
        var unsupportedItem = FormatTransformer.HasUnsupportedFormatElements(
            format,
            provider
        );

        // A provider whose elements are case sensitive (strftime's %m and %M) gets the format as
        // written: upper-cased and with its spaces removed it would read %m as %M and drop the
        // literal text between the elements.
        var sqlExpr =
            FormatTransformer.TransformFormat(
            format,
            inputExpression,
            provider,
            context,
            removeWhiteSpaces: provider.DefaultCaseOption.HasFlag(System.Text.RegularExpressions.RegexOptions.IgnoreCase)
        );

        // Fully supported formats return the translated expression without any EWI or migration
        // status change.
        if (!unsupportedItem)
        {
            return sqlExpr;
        }

        // The EWI is attached to the new expression, with ctx.OriginalNode passed alongside, so it
        // appears above the generated code.
        AddEwi(
            sqlExpr,
            IssueName.DatetimeFormatConversionStatus,
            format.RemoveQuotes(),
            context
        );

        ((ISqlNodeWithSignature)context.OriginalNode)
            .SetMigrationStatus(context.ItemInstance, FunctionMigrationStatus.Transformation);

        return sqlExpr;
    }
}
