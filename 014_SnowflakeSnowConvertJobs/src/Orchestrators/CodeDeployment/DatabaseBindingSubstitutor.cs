using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

public static class DatabaseBindingSubstitutor
{
    private const string UnboundTokensPrefix = "Database-name token(s) with no binding: ";
    private const string UnboundTokensSeparator = ", ";

    // The token list in a message ends at a line break or at a period followed by
    // whitespace or the end of the text.
    private static readonly Regex UnboundTokensListEnd = new(
        "[\\r\\n]|\\.(?=\\s|$)",
        RegexOptions.Compiled);

    /// <summary>
    /// The name capture stops at the first '%' or '&gt;', so a name can contain neither.
    /// </summary>
    private static readonly Regex SnowflakeTokenPattern = new(
        Regex.Escape("<%") + "([^%>]+)" + Regex.Escape("%>"),
        RegexOptions.Compiled);

    /// <summary>
    /// The name capture stops at the first '}'.
    /// </summary>
    private static readonly Regex SourceTokenPattern = new(
        Regex.Escape("${") + "([^}]+)" + Regex.Escape("}"),
        RegexOptions.Compiled);

    /// <summary>
    ///     Returns the bindings with the <c>AIM_DB</c> token bound to
    ///     <paramref name="aimDatabase" />. The bindings are returned unchanged when they are
    ///     null, when no database is given, or when <c>AIM_DB</c> is already bound to it.
    /// </summary>
    public static IReadOnlyDictionary<string, string> WithAimDatabase(
        IReadOnlyDictionary<string, string>? bindings,
        string? aimDatabase)
    {
        // The && binds tighter than ||, so the last two conditions together mean the binding is
        // already present and equal.
        if (bindings == null || string.IsNullOrWhiteSpace(aimDatabase) ||
            bindings.TryGetValue("AIM_DB", out var current) &&
            string.Equals(current, aimDatabase, StringComparison.Ordinal))
        {
            // Here the caller's own dictionary is returned, not a copy.
            return bindings!;
        }

        // A copy is made so the caller's bindings are never changed.
        var forced = new Dictionary<string, string>(StringComparer.Ordinal);
        foreach (var (token, value) in bindings)
            forced[token] = value;

        forced["AIM_DB"] = aimDatabase;
        return forced;
    }

    public static string Apply(
        string sql,
        IReadOnlyDictionary<string, string> bindings,
        DeployTarget target)
    {
        if (bindings.Count == 0)
            return sql;

        // Replacements run in dictionary order, so a value containing another token may or may not
        // be replaced, depending on that order.
        foreach (var (token, value) in bindings)
            sql = sql.Replace(Token(token, target), value, StringComparison.Ordinal);

        return sql;
    }

    /// <summary>
    ///     Tokens in <paramref name="sql" /> for the given target that have no binding, each
    ///     listed once in order of first appearance.
    /// </summary>
    public static IReadOnlyList<string> FindUnboundTokens(
        string sql,
        IReadOnlyDictionary<string, string> bindings,
        DeployTarget target)
    {
        var pattern = target == DeployTarget.Source ? SourceTokenPattern : SnowflakeTokenPattern;

        var found = new HashSet<string>(StringComparer.Ordinal);
        var unbound = new List<string>();

        foreach (Match match in pattern.Matches(sql))
        {
            var name = match.Groups[1].Value;
            // Only first appearances are listed, so a repeated unbound name is reported once.
            if (!bindings.ContainsKey(name) && found.Add(name))
                unbound.Add(name);
        }

        return unbound;
    }

    public static string FormatUnboundTokens(IReadOnlyList<string> tokens) =>
        UnboundTokensPrefix + string.Join(UnboundTokensSeparator, tokens);

    public static IReadOnlySet<string> ParseUnboundTokens(string? message)
    {
        if (message == null)
            return new HashSet<string>(StringComparer.Ordinal);

        // Only the first prefix in the message is read.
        var start = message.IndexOf(UnboundTokensPrefix, StringComparison.Ordinal);
        if (start < 0)
            return new HashSet<string>(StringComparer.Ordinal);

        var rest = message[(start + UnboundTokensPrefix.Length)..];
        var endMatch = UnboundTokensListEnd.Match(rest);
        // When no terminator is found, the whole rest of the message is taken as the list.
        var list = endMatch.Success ? rest[..endMatch.Index] : rest;
        // A prefix with nothing after it yields a set holding one empty string.
        return list.Split(UnboundTokensSeparator).ToHashSet(StringComparer.Ordinal);
    }

    private static string Token(string name, DeployTarget target)
    {
        if (target == DeployTarget.Source)
            return "${" + name + "}";

        return "<%" + name + "%>";
    }
}
