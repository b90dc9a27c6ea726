using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Recognizes DBCC CHECKIDENT reseed operations that mutate state beyond issuing a message.
/// </summary>
public static class TSqlDbccCheckIdentReseedRecognizer
{
    private const string Reseed = "RESEED";

    /// <summary>
    /// Recognizes the exact table-reseed form <c>DBCC CHECKIDENT(table, RESEED, seed)</c>.
    /// </summary>
    /// <param name="node">The DBCC command to inspect.</param>
    /// <param name="reseed">The extracted table name and seed expression.</param>
    /// <returns>True when the command is a supported checkident reseed.</returns>
    public static bool TryRecognize(TSqlDbccStatement node, out TSqlCheckIdentReseed reseed)
    {
        reseed = default;
        // Only commands whose WITH options affect nothing but messages are taken, since the
        // rewrite reproduces just the reseed.
        if (node.CommandName?.GetName(NameFormat.OnlyName).Equals(
                "CHECKIDENT", StringComparison.OrdinalIgnoreCase) != true ||
            !TSqlDbccEffectClassifier.HasOnlyMessageOnlyWithOptions(node) ||
            !node.CommandArgumentList.HasValue)
        {
            return false;
        }

        List<SqlArgumentBase> arguments = node.CommandArgumentList.Value.Arguments.ToList();
        // Exactly three arguments with RESEED in the middle; the two-argument form without a new
        // value is not matched.
        if (arguments.Count != 3 || !TSqlDbccSyntax.IsOptionKeyword(arguments[1], Reseed))
        {
            return false;
        }

        SqlExpr? seed = FunctionArgumentUtils.ToRegularArgument(arguments[2])?.Expr;
        if (seed is null || !TryReadTableName(arguments[0], out string tableName))
        {
            return false;
        }

        reseed = new TSqlCheckIdentReseed(tableName, seed);
        return true;
    }

    private static bool TryReadTableName(SqlArgumentBase argument, out string tableName)
    {
        tableName = string.Empty;
        // The table may be written as a name or as a string literal; both reduce to the bare name
        // without schema.
        SqlExpr? value = FunctionArgumentUtils.ToRegularArgument(argument)?.Expr;
        if (value is SqlExprName name)
        {
            tableName = name.GetName(NameFormat.OnlyName);
        }
        else if (value is ISqlLiteral literal)
        {
            tableName = literal.GetLiteral(LiteralFormat.Unquoted);
        }

        // Blank names are rejected so the builder never works from an empty table name.
        return !string.IsNullOrWhiteSpace(tableName);
    }
}
