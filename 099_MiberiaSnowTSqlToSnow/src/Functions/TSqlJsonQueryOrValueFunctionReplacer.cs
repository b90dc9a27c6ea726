/*
 * Rewrites JSON_VALUE and JSON_QUERY calls. A single argument becomes PARSE_JSON of the input. A
 * literal path of "$" gives the same result, and a literal path starting with "$." becomes
 * GET_PATH over PARSE_JSON. Every other shape calls GET_JSON_VALUE_UDF with the input, the path
 * and a flag that is true for JSON_QUERY.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using static Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlJsonQueryOrValueFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
{
    private const string JsonValue = "JSON_VALUE";
    private const string JsonQuery = "JSON_QUERY";
    private const string Udf = "GET_JSON_VALUE_UDF";

    protected override object[] GetSelectionKeys() => new object[] { JsonValue, JsonQuery };

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        var arguments = node.ArgumentList.Arguments;
        var parseJson = Sql.SingleNameExpr("PARSE_JSON");
        var argumentList = Sql.ArgumentList(new List<SqlArgumentBase> { arguments[0] });

        if (arguments.Count == 1)
        {
            return node.Copy(parseJson, argumentList, ctx);
        }

        if (arguments.Count == 2)
        {
            var function = Sql.FunctionExpr(parseJson, argumentList);

            // Only a literal path that starts with "$" takes the native route; a path such as
            // '$[0]' and any non-literal path fall through to the UDF.
            if (arguments[1] is SqlArgument { Expr: SqlLiteralExpr literal } &&
                LiteralEmitterUtils.RemoveQuotes(literal.Literal.Text).StartsWith("$"))
            {
                var path = LiteralEmitterUtils.RemoveQuotes(literal.Literal.Text);
                if (path == "$")
                {
                    return node.Copy(parseJson, argumentList, ctx);
                }
                if (path.StartsWith("$."))
                {
                    // GET_PATH takes the path without the leading "$.".
                    path = path.Substring(2);
                    // For example, JSON_VALUE(doc, '$.a.b') becomes GET_PATH(PARSE_JSON(doc),
                    // 'a.b').
                    return Sql.FunctionExpr(
                        Sql.SingleNameExpr("GET_PATH"),
                        Sql.ArgumentList(new List<SqlArgumentBase>
                        {
                            Sql.Argument(function),
                            Sql.Argument(Sql.LiteralExpr(path)),
                        }));
                }
            }
        }

        // When there are more than two arguments, the path passed to the UDF is an empty string
        // literal.
        var jsonPath = arguments.Count == 2
            ? arguments[1]
            : Sql.Argument(Sql.LiteralExpr(string.Empty));

        var isQuery = node.GetName().GetName(NameFormat.CaseInsensitive)
            .Equals(JsonQuery, StringComparison.OrdinalIgnoreCase);

        var callArguments = new List<SqlArgumentBase>
        {
            arguments[0],
            jsonPath,
            Sql.Argument(Sql.LiteralExpr(isQuery)),
        };

        // The result is null when the context has no UDF manager.
        return ctx.UdfManager?.GetUdfInvocation(Udf, Sql.ArgumentList(callArguments), ctx);
    }
}
