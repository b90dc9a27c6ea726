using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.SymbolTable;

/// <summary>
/// Helpers for extracting output column names from T12 ANSI SELECT statements.
/// </summary>
public static class TdSelectOutputNames
{
    /// <summary>
    /// Gets the T12 output column names for a SELECT statement.
    /// Returns null when any output name is missing or duplicated.
    /// </summary>
    public static ImmutableList<string>? Get(SqlSelect select)
    {
        var builder = ImmutableList.CreateBuilder<string>();
        // Names are compared without case, so "Col" and "COL" count as the same duplicate.
        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var column in select.SelectBody.Columns)
        {
            var outputName = GetOutputName(column);
            // One unnamed or repeated column makes the whole list unusable, because a position
            // could not be mapped to a unique name.
            if (string.IsNullOrEmpty(outputName) || !names.Add(outputName))
            {
                return null;
            }

            builder.Add(outputName);
        }

        return builder.ToImmutable();
    }

    private static string? GetOutputName(SqlExpr column)
    {
        // A star expands to columns not known here; it yields no name and so makes Get return
        // null.
        return column switch
        {
            ISqlSelectAllColumns { HasAsterisk: true } => null,
            ISqlColumnAlias alias => alias.GetAliasName(),
            SqlExprName name => name.GetName(NameFormat.Simple),
            _ => null,
        };
    }
}
