/*
 * Replaces a NEW JSON constructor expression with TO_JSON(PARSE_JSON(...)), built from its first
 * argument or from an empty string literal when it has none. A first argument that is itself a
 * TO_BINARY call leaves the node untouched and flags it as unsupported. When the constructor has
 * exactly two arguments, a character-set warning naming the second argument is attached to
 * whatever expression results.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdNewJsonReplacer : TdSingleReplaceAstDelegate<SqlNewExpr, SqlExpr, T12ToSnowReplacerContext>
{
    private const string Binary = "TO_BINARY";
    private const string Json = "JSON";
    private const string ToJson = "TO_JSON";

    /// <summary>
    /// The flat qualified name is compared case-insensitively, so json and Json also qualify.
    /// </summary>
    protected override bool IsApplicable(SqlNewExpr node, T12ToSnowReplacerContext context)
        =>
            node.Name.GetName(NameFormat.FlatQualified)
                .Equals(Json, StringComparison.OrdinalIgnoreCase);

    protected override SqlExpr NewNode(SqlNewExpr node, T12ToSnowReplacerContext ctx)
    {
        var convertedFunction = ConvertFunction(node, ctx);
        // Conversion runs first so the warning lands on the returned expression; on the TO_BINARY
        // path that is the original node, which then carries both warnings.
        AddWarningIfDifferentUnicode(node, convertedFunction, ctx);

        return convertedFunction;
    }

    private void AddWarningIfDifferentUnicode(SqlNewExpr node, SqlExpr result, T12ToSnowReplacerContext ctx)
    {
        if (node.ArgumentList.Arguments.Count != 2)
            return;

        // The text is null when the second argument is not a plain single name, and the warning is
        // still added in that case.
        string unicodeUsed = ((node.ArgumentList.Arguments[1] as SqlArgument)?.Expr as SqlSingleNameExpr)?.Name.Text;

        EwiProcessor.AddEwiDecoration(
                    result,
                    ctx,
                    IssueName.NewJsonWithCharacterSet,
                    CommentPos.After,
                    unicodeUsed);
    }

    private SqlExpr ConvertFunction(SqlNewExpr node, T12ToSnowReplacerContext ctx)
    {
        if (node.ArgumentList.Arguments.Count == 0)
        {
            return CreateFunctionExpression(node, hasArguments: false);
        }

        if ((node.ArgumentList.Arguments[0] as SqlArgument)?.Expr is SqlFunctionExpr functionOuter &&
            (functionOuter.Name as SqlSingleNameExpr)?.GetName(NameFormat.FlatQualified)
            .Equals(Binary, StringComparison.OrdinalIgnoreCase) is true)
        {
            EwiProcessor.AddEwiDecoration(
                        node,
                        ctx,
                        IssueName.NewJsonFromBinaryNotSupported,
                        CommentPos.After,
                        Json);

            return node;
        }

        return CreateFunctionExpression(node, hasArguments: true);
    }

    private SqlExpr CreateFunctionExpression(SqlNewExpr node, bool hasArguments)
    {
        // Only argument 0 is carried into PARSE_JSON; a second argument survives only in the
        // warning text.
        var functionArguments = hasArguments
            ? Sql.ArgumentList(new List<SqlArgumentBase> { node.ArgumentList.Arguments[0] })
            : Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(Sql.LiteralExpr(string.Empty)) });

        var functionName = Sql.FunctionExpr(Sql.SingleNameExpr("PARSE_JSON"), functionArguments);
        var arguments = Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(functionName) });

        SqlSingleNameExpr newFunction = Sql.SingleNameExpr(ToJson);

        return Sql.FunctionExpr(newFunction, arguments);
    }
}
