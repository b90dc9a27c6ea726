/*
 * Works out the field names a FOR loop record exposes for a cursor's query, using the leftmost
 * SELECT reached through set operations and CTEs. Resolve reads each projected column's written
 * name, and gives up with null on a star column. When no written name repeats (ignoring case) and
 * each is a regular identifier, unnamed columns get synthesized SC_COL_ aliases and the rest keep
 * their written names. Otherwise every column gets a generated SSC_CURSOR_COLUMN_ alias, chosen to
 * avoid names used in ORDER BY.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow;

public static class TSqlCursorRecordFieldNames
{
    private const string SynthesizedAliasPrefix = "SC_COL_";
    private const string ProjectionAliasPrefix = "SSC_CURSOR_COLUMN_";

    public static TSqlCursorRecordFields? Resolve(SqlCursorDeclare cursor)
    {
        // Without a query expression in the declaration, no column names can be derived, so null
        // is returned.
        if (!cursor.SetQueryOrName.HasValue
            || cursor.SetQueryOrName.Value.Expr is not { HasValue1: true } namingExpr)
        {
            return null;
        }

        // Only a T-SQL select body carries the projected columns read below; any other body yields
        // null.
        if (GetNamingSelect(namingExpr.Value1)?.SelectBody is not TSqlSelectBody selectBody)
        {
            return null;
        }

        var columns = selectBody.Columns;
        var sourceNames = new List<string>(columns.Count);
        // Case-insensitive, so a and A count as the same written name.
        var writtenNames = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
        var hasCollision = false;

        foreach (var column in columns)
        {
            // A star projection's columns cannot be named here, so the whole resolution gives up.
            if (IsStarColumn(column))
            {
                return null;
            }

            var name = GetWrittenName(column, out var isUnsupported);
            // Empty names never count as repeats. A name that is not a regular identifier forces
            // the renaming path, just as a repeat does.
            if (isUnsupported || (name.Length > 0 && !writtenNames.Add(name)))
            {
                hasCollision = true;
            }
            sourceNames.Add(name);
        }

        // Every column is renamed. The third list is all empty strings, and the generated aliases
        // are also passed as the fourth argument.
        if (hasCollision)
        {
            var projectionAliases = CreateProjectionAliases(selectBody);
            return new TSqlCursorRecordFields(
                projectionAliases,
                selectBody,
                projectionAliases.Select(_ => string.Empty).ToList(),
                projectionAliases);
        }

        // Named columns get an empty entry and unnamed ones get their synthesized alias, so both
        // lists stay aligned by position.
        var sourceColumnNames = new List<string>(sourceNames.Count);
        for (var index = 0; index < sourceNames.Count; index++)
        {
            if (sourceNames[index].Length > 0)
            {
                sourceColumnNames.Add(string.Empty);
                continue;
            }

            // Positions are one-based. Because writtenNames also collects synthesized aliases,
            // columns a, COUNT(*), SC_COL_2 give the second column SC_COL_2_1.
            var synthesizedAlias = SynthesizeAlias(index + 1, writtenNames);
            sourceNames[index] = synthesizedAlias;
            sourceColumnNames.Add(synthesizedAlias);
        }

        return new TSqlCursorRecordFields(
            sourceNames,
            selectBody,
            sourceColumnNames,
            null);
    }

    /// <summary>
    /// Follows the left branch of set operations and the statement inside a WITH, since that SELECT
    /// names the result's columns; any other query shape gives null.
    /// </summary>
    private static SqlSelect? GetNamingSelect(ISqlQuery query)
    {
        while (true)
        {
            switch (query)
            {
                case SqlSelect select:
                    return select;
                case SqlSetOperation setOperation:
                    query = setOperation.Left as ISqlQuery;
                    continue;
                case SqlWithCte withCte:
                    query = withCte.Statement as ISqlQuery;
                    continue;
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// A non-empty alias wins over the expression. Without one, only a plain name expression yields
    /// a name, and anything else returns empty, meaning unnamed. Brackets are stripped before the
    /// identifier check, so [Order Id] becomes Order Id and is marked unsupported because of its
    /// space.
    /// </summary>
    private static string GetWrittenName(SqlExpr column, out bool isUnsupported)
    {
        isUnsupported = false;
        var written = column;
        if (column is ISqlColumnAlias nameAlias)
        {
            var alias = Unbracket(nameAlias.GetAliasName());
            if (!string.IsNullOrEmpty(alias))
            {
                isUnsupported = !IsRegularIdentifier(alias);
                return alias;
            }
            written = nameAlias.GetExpression();
        }

        if (written is SqlExprName exprName
            && NameManipulationUtils.IsNameExpr(exprName))
        {
            var raw = Unbracket(exprName.GetName(NameFormat.WrittenNameFull));
            isUnsupported = !IsRegularIdentifier(raw);
            return raw;
        }

        return string.Empty;
    }

    /// <summary>
    /// Looks through at most one alias to spot qualified or bare asterisk projections.
    /// </summary>
    private static bool IsStarColumn(SqlExpr column)
    {
        var expression = column is SqlExprAlias aliased
            ? aliased.Expr
            : column;
        return expression is SqlQualifiedAsterisk
            || (expression is ISqlSelectAllColumns selectAll && selectAll.HasAsterisk);
    }

    /// <summary>
    /// Strips one pair of square brackets only when something lies between them; [] is returned
    /// unchanged.
    /// </summary>
    private static string Unbracket(string name)
    {
        return name.Length > 2 && name[0]=='[' && name[^1] == ']'
            ? name[1..^1]
            : name;
    }

    private static List<string> CreateProjectionAliases(SqlSelectBody selectBody)
    {
        // ORDER BY may reference names that generated aliases must not
        // reuse. A name that resolves to exactly one projected column is
        // not reserved.
        var orderByReboundNames = GetUniqueOrderByReboundNames(selectBody);
        var reservedNames = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
        foreach (var orderBy in selectBody.SelectBodyClauses.OfType<SqlOrderBy>())
        {
            foreach (var orderColumn in orderBy.Columns.OfType<SqlOrderDirection>())
            {
                var expression = orderColumn.Expr;
                // Unwraps nested single-expression parentheses so (x) is checked as x.
                while (expression is SqlParenthesizedExpr { Expr.Count: 1 } parenthesized)
                {
                    expression = parenthesized.Expr.First;
                }

                var resolvedColumnName = string.Empty;
                // The name an item sorts by is exempt only if it names exactly one projected
                // column.
                if (expression is ISqlSingleNameExpr orderByName)
                {
                    var sourceColumnName = orderByName.GetName(NameFormat.Plain);
                    if (orderByReboundNames.Contains(sourceColumnName))
                    {
                        resolvedColumnName = sourceColumnName;
                    }
                }

                // Every other single name in the item, including names inside larger expressions,
                // is reserved.
                foreach (var name in orderColumn.Expr.DescendentCompounds(includeSelf: true).OfType<ISqlSingleNameExpr>())
                {
                    var rawName = name.GetName(NameFormat.Plain);
                    if (!string.IsNullOrEmpty(rawName)
                        && !string.Equals(rawName, resolvedColumnName, System.StringComparison.OrdinalIgnoreCase))
                    {
                        reservedNames.Add(rawName);
                    }
                }
            }
        }

        var columnCount = selectBody.Columns.Count;
        var aliases = new List<string>(columnCount);
        var index = 1;
        // Counts up from 1 and skips reserved names until there is one alias per column. If ORDER
        // BY reserves SSC_CURSOR_COLUMN_1 in a two-column query, the aliases become
        // SSC_CURSOR_COLUMN_2 and SSC_CURSOR_COLUMN_3.
        while (aliases.Count < columnCount)
        {
            var alias = ProjectionAliasPrefix + index;
            if (!reservedNames.Contains(alias))
            {
                aliases.Add(alias);
            }
            index++;
        }

        return aliases;
    }

    /// <summary>
    /// Union of the alias names that occur once among the aliases and the source names that occur
    /// once among the columns' underlying expressions.
    /// </summary>
    private static HashSet<string> GetUniqueOrderByReboundNames(SqlSelectBody selectBody)
    {
        var aliases = GetUniqueNames(
            selectBody.Columns
                .OfType<SqlExprAlias>()
                .Select(alias => alias.GetAliasName()));

        var sourceNames = GetUniqueNames(
            selectBody.Columns.Select(GetSourceName));

        aliases.UnionWith(sourceNames);
        return aliases;
    }

    /// <summary>
    /// Drops null or empty names and keeps only those that appear exactly once, ignoring case.
    /// </summary>
    private static HashSet<string> GetUniqueNames(IEnumerable<string> names)
    {
        return names
            .Where(name => !string.IsNullOrEmpty(name))
            .GroupBy(name => name, System.StringComparer.OrdinalIgnoreCase)
            .Where(group => group.Count() == 1)
            .Select(group => group.Key)
            .ToHashSet(System.StringComparer.OrdinalIgnoreCase);
    }

    private static string GetSourceName(SqlExpr column)
    {
        if (column is SqlExprAlias alias)
        {
            column = alias.Expr;
        }

        return NameManipulationUtils.GetExpressionName(
            column,
            NameFormat.Plain);
    }

    /// <summary>
    /// Tries the prefix plus position first, then appends _1, _2 and so on; the accepted alias is
    /// added to usedNames.
    /// </summary>
    private static string SynthesizeAlias(int position, HashSet<string> usedNames)
    {
        var baseAlias = $"{SynthesizedAliasPrefix}{position}";
        var alias = baseAlias;
        var suffix = 1;
        while (!usedNames.Add(alias))
        {
            alias = $"{baseAlias}_{suffix}";
            suffix++;
        }
        return alias;
    }

    /// <summary>
    /// Requires an ASCII letter or underscore first, only ASCII letters, digits and underscores
    /// after it, and a name that is not a Snowflake Scripting reserved keyword; the empty string
    /// fails.
    /// </summary>
    public static bool IsRegularIdentifier(string name)
        => name.Length > 0
            && (char.IsAsciiLetter(name[0]) || name[0] == '_')
            && !SnowflakeScriptingReservedKeywords.Instance.IsReservedKeyword(name)
            && name.All(character =>
                char.IsAsciiLetterOrDigit(character) || character == '_');
}
