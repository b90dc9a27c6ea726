// Written from its callers (no file of the first commit holds InfPcLaggerDetectionHelper): only the members that
// ExpressionTransformationConfigurator calls. PowerCenter evaluates the variable ports of an Expression top to bottom,
// so a variable port that reads a variable declared below it (or itself) sees that variable's value from the previous row.
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

internal static class InfPcLaggerDetectionHelper
{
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
