/*
 * Rewrites a two-argument PARSE_DATETIME call whose format argument is a literal into
 * TO_TIMESTAMP_NTZ. The format text is converted through the shared format provider, and the two
 * arguments are swapped into value-then-format order. When the original format contains elements
 * that the provider cannot map, or that it maps to functions, the new call is flagged with a
 * format-specifier issue carrying the original format.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.Snow.Issues;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQParseDatetimeReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
{
    protected override object SelectionKey => "PARSE_DATETIME";

    /// <summary>
    /// Static and stateless here, so every call reuses the same provider.
    /// </summary>
    private static readonly BQToCharDateFormatInformationProvider Provider = new();

    private const int ArgumentsListSize = 2;
    private const int FormatPosition = 0;

    protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
    {
        // Calls with any other argument count, or with a computed format expression, fail this
        // check and are not rewritten by this delegate.
        return node.ArgumentList.Arguments.Count == ArgumentsListSize &&
               FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[FormatPosition]) is
                   SqlLiteralExpr;
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
    {
        string format = FunctionArgumentUtils.ExtractLiteralArgument(node, FormatPosition);
        // The unsupported-element and function-mapping checks below read the original format, not
        // this converted one.
        string transformedFormat = FormatTransformer.TransformFormat(format, Provider, false);
        SqlArgumentBase handledFormat = Sql.Argument(Sql.LiteralExpr(transformedFormat));
        // The order is swapped, so PARSE_DATETIME('%Y-%m-%d', col) becomes TO_TIMESTAMP_NTZ(col,
        // converted format).
        SqlFunctionExpr copy = node.Copy(Sql.SingleNameExpr("TO_TIMESTAMP_NTZ"),
            Sql.ArgumentList(node.ArgumentList.Arguments[1], handledFormat), ctx);

        if (FormatTransformer.HasUnsupportedFormatElements(format, Provider) ||
            FormatTransformer.HasFunctionMappings(format, Provider))
        {
            EwiProcessor.AddEwiDecoration(copy, ctx.OriginalNode, ctx, IssueName.FormatSpecifierNotSupported, Zenletia.Common.AST.CommentPos.Right, new[] { format });
        }

        return copy;
    }
}
