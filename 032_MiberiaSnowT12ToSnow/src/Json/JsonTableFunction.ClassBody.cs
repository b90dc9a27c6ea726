/*
 * Supports JSON table-function translation: it reads a literal's text, checks a JSON path's shape,
 * and attaches collected issue and parameter pairs to a node as front comments.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using Miberia.Snow.Constants;

namespace Miberia.Snow.T12ToSnow.Json;

internal static class JsonTableFunctionUtils
{
    public static string GetJsonLiteral(SqlExpr jsonData)
    {
        var res = string.Empty;
        if (jsonData is SqlLiteralExpr literalExp)
        {
            // Trim strips every leading and trailing single quote; any non-literal expression
            // yields an empty string.
            res = literalExp.Literal.Text.Trim('\'');
        }
        return res;
    }

    public static bool ValidateJsonPath(string jsonPath, bool asteriskSupported)
    {
        var valid = true;
        if (!asteriskSupported)
        {
            // "$.a[*]" splits into one part and passes, while "$.a[*].b" splits into two and
            // fails.
            valid = jsonPath.Split("[*]", StringSplitOptions.RemoveEmptyEntries).Length <= 1;
        }
        // Plain "$." fails because nothing follows the prefix.
        valid = valid && (!string.IsNullOrWhiteSpace(jsonPath) && (jsonPath.StartsWith("$.", StringComparison.Ordinal) && !string.IsNullOrWhiteSpace(jsonPath.Remove(0, 2))));
        return valid;
    }

    public static ICompound AddCollectedEwisToNode(ICompound node, T12ToSnowReplacerContext ctx, List<Tuple<IssueName, string>> ewis)
    {
        foreach (var (issue, param) in ewis)
        {
            // Pairs are added in list order.
            ctx.EwiProcessor.AddEwiDecoration(node, ctx, issue,CommentPos.Front, param);
        }
        return node;
    }
}
