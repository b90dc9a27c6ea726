// Written from its callers (no file of the first commit holds InfPcLaggerDetectionHelper): only the members that
// ExpressionTransformationConfigurator and the lagger translators call. PowerCenter evaluates the variable ports of an Expression top to bottom,
// so a variable port that reads a variable declared below it (or itself) sees that variable's value from the previous row.
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.SqlHelpers;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

internal static class InfPcLaggerDetectionHelper
{
    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>The variable ports in declaration order, and each one's expression by name.</summary>
    internal static (List<ColumnExpression> LocalVariables, Dictionary<string, string> Expressions) CollectLocalVariables(Transformation transformation)
    {
        var locals = transformation.OutputColumns.OfType<ColumnExpression>().Where(c => c.IsLocal).ToList();
        var expressions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var local in locals)
            expressions[local.Name] = local.Expression ?? string.Empty;
        return (locals, expressions);
    }

    /// <summary>The names of every port that is not a variable port (their values vary by row).</summary>
    internal static HashSet<string> CollectNonLocalColumnNames(Transformation transformation)
    {
        var locals = new HashSet<string>(CollectLocalVariables(transformation).Expressions.Keys, StringComparer.OrdinalIgnoreCase);
        return new HashSet<string>(transformation.Columns.Concat(transformation.InputColumns).Concat(transformation.OutputColumns)
            .Select(c => c.Name).Where(n => !locals.Contains(n)), StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// A variable whose expression is only the name of a variable declared below it reads that variable's previous-row
    /// value; following such names down to a non-variable port gives the lagged column and how many rows back it is
    /// read. The variables passed through on the way are consumed by the lag.
    /// </summary>
    internal static (Dictionary<string, (string SourceColumn, int Offset)> LaggedColumns, HashSet<string> ConsumedLocalVarNames) DetectLaggedColumns(Transformation transformation)
    {
        var (locals, expressions) = CollectLocalVariables(transformation);
        var nonLocal = CollectNonLocalColumnNames(transformation);
        var lagged = new Dictionary<string, (string SourceColumn, int Offset)>(StringComparer.OrdinalIgnoreCase);
        var consumed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        for (var i = 0; i < locals.Count; i++)
        {
            var name = expressions[locals[i].Name].Trim();
            var position = i;
            var offset = 0;
            var passed = new List<string>();
            int next;
            while ((next = locals.FindIndex(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase))) > position)
            {
                offset++;
                passed.Add(name);
                position = next;
                name = expressions[locals[next].Name].Trim();
            }
            if (offset > 0 && nonLocal.Contains(name))
            {
                lagged[locals[i].Name] = (name, offset);
                consumed.UnionWith(passed);
            }
        }
        return (lagged, consumed);
    }

    /// <summary>
    /// Each variable whose expression reads the variable itself (its previous-row value). IIF(cond, v + inc, v) and
    /// IIF(cond, v, v + inc) are counters incremented on the true or false branch; any other IIF is unrecognized, and a
    /// self-reference outside an IIF is UnrecognizedWithoutIif.
    /// </summary>
    internal static List<SelfRefAccumulatorMatch> DetectSelfReferentialAccumulators(Transformation transformation)
    {
        var matches = new List<SelfRefAccumulatorMatch>();
        foreach (var local in CollectLocalVariables(transformation).LocalVariables)
        {
            var expression = (local.Expression ?? string.Empty).Trim();
            if (!ContainsWholeWord(expression, local.Name))
                continue;
            var iif = Regex.Match(expression, @"^IIF\s*\((.*)\)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!iif.Success)
            {
                matches.Add(new SelfRefAccumulatorMatch(local.Name, string.Empty, string.Empty, SelfRefAccumulatorShape.UnrecognizedWithoutIif));
                continue;
            }
            var args = SplitTopLevelArguments(iif.Groups[1].Value);
            string? onTrue = args.Count == 3 ? IncrementOf(args[1], local.Name) : null;
            string? onFalse = args.Count == 3 ? IncrementOf(args[2], local.Name) : null;
            if (args.Count == 3 && onTrue != null && IsName(args[2], local.Name))
                matches.Add(new SelfRefAccumulatorMatch(local.Name, args[0], onTrue, SelfRefAccumulatorShape.IncrementOnTrueBranch));
            else if (args.Count == 3 && onFalse != null && IsName(args[1], local.Name))
                matches.Add(new SelfRefAccumulatorMatch(local.Name, args[0], onFalse, SelfRefAccumulatorShape.IncrementOnFalseBranch));
            else
                matches.Add(new SelfRefAccumulatorMatch(local.Name, args.Count > 0 ? args[0] : string.Empty, string.Empty, SelfRefAccumulatorShape.Unrecognized));
        }
        return matches;
    }

    /// <summary>Whether a variable reads another variable declared below it (its previous-row value).</summary>
    internal static bool HasForwardReference(Transformation transformation)
    {
        var locals = CollectLocalVariables(transformation).LocalVariables;
        for (var i = 0; i < locals.Count; i++)
            for (var j = i + 1; j < locals.Count; j++)
                if (ContainsWholeWord(locals[i].Expression, locals[j].Name))
                    return true;
        return false;
    }

    /// <summary>The variables that read a variable declared below them (its previous-row value).</summary>
    internal static HashSet<string> DetectForwardReferences(List<ColumnExpression> localVariables, Dictionary<string, string> expressions)
    {
        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        for (var i = 0; i < localVariables.Count; i++)
            for (var j = i + 1; j < localVariables.Count; j++)
                if (ContainsWholeWord(expressions.GetValueOrDefault(localVariables[i].Name), localVariables[j].Name))
                    names.Add(localVariables[i].Name);
        return names;
    }

    /// <summary>Where an inferred row order came from, for its issue; null when the order is declared (a Sorter) or unknown.</summary>
    internal static string? DescribeInferredOrderSource(LaggerOrderSource orderSource) => orderSource switch
    {
        LaggerOrderSource.SourceQualifierSqlQuery => "the Source Qualifier's SQL query ORDER BY",
        LaggerOrderSource.SourceQualifierSortedPorts => "the Source Qualifier's sorted ports",
        _ => null,
    };

    // Sticky lookup caches: a variable that keeps the first lookup value that counts as a hit (IIF(ISNULL(v), :LKP..., v)).
    // sticky_hits numbers the rows and holds each row's value where it is a hit; sticky_first holds the first hit's row.
    internal static string StickyHitColumn(string name) => "__sticky_hit_" + name;

    internal static string StickyFirstColumn(string name) => "__sticky_first_" + name;

    /// <summary>The variable's value: NULL before its first hit, the first hit's value from that row on.</summary>
    internal static string BuildStickyLookupWindowSql(string name, StickyLookupHit hit)
        => $"IFF(__sticky_rn >= {StickyFirstColumn(name)}, MAX(IFF(__sticky_rn = {StickyFirstColumn(name)}, {StickyHitColumn(name)}, NULL)) OVER (), NULL)";

    internal static SqlCommonTableExpression BuildStickyHitsCte(IReadOnlyList<(string Name, string Predicate, StickyLookupHit Hit)> entries,
        string orderByText, string fromSource, Func<SqlExpr, string, SqlExpr> alias, Func<List<SqlExpr>, string, SqlSelect> selectFrom)
    {
        var columns = new List<SqlExpr> { Sql.SingleNameExpr("*"), alias(Raw($"ROW_NUMBER() OVER (ORDER BY {orderByText})"), "__sticky_rn") };
        foreach (var (name, predicate, hit) in entries)
        {
            var hitSql = hit switch
            {
                StickyLookupHit.FirstNonZero => $"IFF({predicate} <> 0, {predicate}, NULL)",
                StickyLookupHit.FirstRow => $"IFF(ROW_NUMBER() OVER (ORDER BY {orderByText}) = 1, {predicate}, NULL)",
                _ => $"IFF(TO_VARCHAR({predicate}) <> '', {predicate}, NULL)",
            };
            columns.Add(alias(Raw(hitSql), StickyHitColumn(name)));
        }
        return Sql.CommonTableExpression(Sql.SimpleName("sticky_hits"), selectFrom(columns, fromSource), aas: true);
    }

    internal static SqlCommonTableExpression BuildStickyFirstCte(IReadOnlyList<(string Name, string Predicate, StickyLookupHit Hit)> entries,
        Func<SqlExpr, string, SqlExpr> alias, Func<List<SqlExpr>, string, SqlSelect> selectFrom)
    {
        var columns = new List<SqlExpr> { Sql.SingleNameExpr("*") };
        foreach (var (name, _, _) in entries)
            columns.Add(alias(Raw($"MIN(IFF({StickyHitColumn(name)} IS NOT NULL, __sticky_rn, NULL)) OVER ()"), StickyFirstColumn(name)));
        return Sql.CommonTableExpression(Sql.SimpleName("sticky_first"), selectFrom(columns, "sticky_hits"), aas: true);
    }

    // Section counters: a variable that restarts at its seed where the key columns change and adds its amount otherwise.
    /// <summary>A counter with no keys runs over the whole ordering: the seed on the first row, one more on each next (cycling when it has a cycle length).</summary>
    internal static SqlExpr BuildSectionCounterExpression(SqlOrderDirection[] orderByColumns, SqlExpr? seedExpr, int? cycleLength)
    {
        var rowNumber = EtlExpressionSqlHelper.PrintExpr(Sql.CompositeFunction(Sql.SingleNameExpr("ROW_NUMBER"), Sql.ArgumentList(Array.Empty<SqlArgumentBase>()),
            new[] { Sql.OverExpression(Sql.WindowNameOrSpecification(Sql.WindowSpecification(null, null, Sql.OrderBy(orderByColumns), null))) }));
        var step = cycleLength is { } cycle ? $"MOD({rowNumber} - 1, {cycle})" : $"({rowNumber} - 1)";
        return Raw($"{SeedSql(seedExpr)} + {step}");
    }

    /// <summary>1 where a row starts a section (its keys differ from the previous row's), else 0.</summary>
    internal static string BuildSectionStartSql(SectionCounterSpec spec, Func<string, string> formatName, string orderByText)
        => "IFF(" + string.Join(" AND ", spec.Keys.Select(k => formatName(k.Port)).Select(k => $"LAG({k}) OVER (ORDER BY {orderByText}) IS NOT DISTINCT FROM {k}")) + ", 0, 1)";

    /// <summary>The section a row belongs to: the running count of section starts.</summary>
    internal static string BuildSectionRunSql(string varName, string orderByText)
        => $"SUM(__section_start_{varName}) OVER (ORDER BY {orderByText} ROWS BETWEEN UNBOUNDED PRECEDING AND CURRENT ROW)";

    /// <summary>The seed on a section's first row, plus the amount (1 when none) for each row after it.</summary>
    internal static SqlExpr BuildSectionValueExpression(string varName, SqlExpr? seedExpr, string? amountSql, string orderByText)
        => Raw($"{SeedSql(seedExpr)} + {amountSql ?? "1"} * (ROW_NUMBER() OVER (PARTITION BY __section_run_{varName} ORDER BY {orderByText}) - 1)");

    /// <summary>section_starts marks each counter's section starts over the source; section_runs numbers the sections.</summary>
    internal static SqlCommonTableExpression[] BuildSectionRunCtes(IReadOnlyList<(string VarName, string StartSql, string RunSql)> sectionRuns,
        string fromSource, Func<SqlExpr, string, SqlExpr> alias, Func<List<SqlExpr>, string, SqlSelect> selectFrom)
    {
        var starts = new List<SqlExpr> { Sql.SingleNameExpr("*") };
        var runs = new List<SqlExpr> { Sql.SingleNameExpr("*") };
        foreach (var (varName, startSql, runSql) in sectionRuns)
        {
            starts.Add(alias(Raw(startSql), "__section_start_" + varName));
            runs.Add(alias(Raw(runSql), "__section_run_" + varName));
        }
        return
        [
            Sql.CommonTableExpression(Sql.SimpleName("section_starts"), selectFrom(starts, fromSource), aas: true),
            Sql.CommonTableExpression(Sql.SimpleName("section_runs"), selectFrom(runs, "section_starts"), aas: true),
        ];
    }

    private static string SeedSql(SqlExpr? seedExpr) => seedExpr is null ? "0" : EtlExpressionSqlHelper.PrintExpr(seedExpr);

    private static SqlExpr Raw(string sql) => Sql.LiteralExpr(Sql.Literal(sql, default(LiteralKind)));

    /// <summary>Whether <paramref name="word"/> stands in <paramref name="text"/> as a whole identifier (case-insensitive).</summary>
    internal static bool ContainsWholeWord(string? text, string? word)
        => !string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(word)
           && Regex.IsMatch(text, $@"(?<![\w$]){Regex.Escape(word)}(?![\w$])", RegexOptions.IgnoreCase);

    private static bool IsName(string text, string name) => string.Equals(text.Trim(), name, StringComparison.OrdinalIgnoreCase);

    // "v + inc" or "inc + v" gives inc; anything else is not an increment of v.
    private static string? IncrementOf(string text, string name)
    {
        var parts = SplitTopLevel(text, '+');
        if (parts.Count != 2) return null;
        if (IsName(parts[0], name) && !ContainsWholeWord(parts[1], name)) return parts[1].Trim();
        if (IsName(parts[1], name) && !ContainsWholeWord(parts[0], name)) return parts[0].Trim();
        return null;
    }

    private static List<string> SplitTopLevelArguments(string text) => SplitTopLevel(text, ',').Select(a => a.Trim()).ToList();

    // Splits on the separator where it stands outside parentheses and quoted strings.
    private static List<string> SplitTopLevel(string text, char separator)
    {
        var parts = new List<string>();
        var depth = 0;
        char? quote = null;
        var start = 0;
        for (var i = 0; i < text.Length; i++)
        {
            var c = text[i];
            if (quote != null) { if (c == quote) quote = null; continue; }
            if (c is '\'' or '"') quote = c;
            else if (c == '(') depth++;
            else if (c == ')') depth--;
            else if (c == separator && depth == 0) { parts.Add(text[start..i]); start = i + 1; }
        }
        parts.Add(text[start..]);
        return parts;
    }
}
