using System.IO.Abstractions;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testbed.Spec.Models;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Names the procedures a mined extraction reported empty, splitting them into the procedure that genuinely has no
/// mineable construct (it reads or writes no table, or builds its SQL dynamically) and the mining gap, where the
/// static body still carries one the miner failed to turn into a fact.
/// </summary>
/// <remarks>
/// The classifier reads the registered <c>unit.Files.Source</c> path, rooted at the project, through the given
/// file system. It is deliberately simple: no full parse and no second SQL mining, only pattern checks on the
/// masked source.
/// </remarks>
internal sealed partial class UnminedProcedureClassifier(IFileSystem fileSystem)
{
    private readonly IFileSystem _fileSystem = fileSystem;

    /// <summary>The bucket a procedure with no reading or writing of its own falls into.</summary>
    internal const string UnmineablePhrase = "un-mineable";

    /// <summary>The bucket a procedure with mineable constructs the miner did not turn into a fact falls into.</summary>
    internal const string MiningGapPhrase = "mining gap";

    /// <summary>The bucket an empty procedure whose source could not be examined falls into.</summary>
    internal const string NotTriagedPhrase = "not triaged";

    private const string EmptyFacts = "mined no branches, predicates, edges, assignments or semi-/anti-joins";

    /// <summary>Routes one line per empty procedure of a mined extraction through the given sink.</summary>
    public void Report(ObjectBuildContext context, CodeUnit unit, string projectRoot, Action<string> report)
    {
        // Only procedures are triaged, and anything that mined at least one fact is skipped, so
        // only fully empty procedures are reported.
        if (!string.Equals(context.ObjectType, "PROCEDURE", StringComparison.OrdinalIgnoreCase)
            || MinedAnything(context.Artifact))
        {
            return;
        }

        // A source that cannot be read is reported as not triaged, with the read failure as its
        // reason.
        var verdict = ReadSource(unit, projectRoot, out var unread) is { } source
            ? Classify(source)
            : new UnminedVerdict(NotTriagedPhrase, unread);
        var name = context.Artifact.ResolvedName(context.Stem);
        report($"Procedure '{name}' {EmptyFacts}: {verdict.Bucket} — {verdict.Reason}.");
    }

    /// <summary>Buckets a procedure's static body by whether it names a constraint-bearing construct the miner could turn into a fact.</summary>
    internal static UnminedVerdict Classify(string source)
    {
        // Patterns run on the masked text so keywords inside comments or literals do not count.
        var masked = SqlSourceMask.Masked(source);
        // A multi-procedure source may be blamed on this object by file name alone, so its empty facts say nothing about it.
        if (ProcedureHeader().Count(masked) > 1)
        {
            return new(NotTriagedPhrase, "its source file declares more than one procedure");
        }

        // Dynamic SQL is checked before table references, because its targets are runtime strings
        // that no static match can see.
        if (DynamicSql().IsMatch(masked))
        {
            return Unmineable("it builds its SQL dynamically");
        }

        // A keyword right after FROM, INTO or UPDATE is captured as a name, as in "DELETE FROM" or
        // "UPDATE SET", so keywords are dropped.
        var tables = TableReference().Matches(masked)
            .Select(m => m.Groups["name"].Value)
            .Where(name => !Keyword().IsMatch(name))
            .ToList();
        if (tables.Count == 0)
        {
            return Unmineable(ProcedureCall().IsMatch(masked)
                ? "it only calls other procedures and reads or writes no table itself"
                : "it reads or writes no table");
        }

        var constructs = MineableConstructs(masked);
        if (constructs.Count == 0)
        {
            // Tables are present but nothing carries a condition or join, so there is nothing the
            // miner could turn into a fact.
            return Unmineable("its body has no condition, join, subquery probe or UPDATE SET clause");
        }

        // Temporary tables are checked last; a single permanent table among them makes the
        // procedure a mining gap.
        if (tables.All(IsTemporary))
        {
            return Unmineable("every table it reads or writes is a temporary table or table variable");
        }

        return new(MiningGapPhrase, "its static body has " + string.Join(", ", constructs)
            + ", yet none of it was mined");
    }

    /// <summary>An object that contributed anything is not this bucket's to report, whatever else it left empty.</summary>
    private static bool MinedAnything(TestbedArtifact artifact) =>
        artifact.Branches is { Count: > 0 }
        || artifact.Predicates is { Count: > 0 }
        || artifact.Edges is { Count: > 0 }
        || artifact.Assignments is { Count: > 0 }
        || artifact.SemiAnti is { Count: > 0 };

    private static UnminedVerdict Unmineable(string reason) => new(UnmineablePhrase, reason);

    private static IReadOnlyList<string> MineableConstructs(string masked)
    {
        (string Name, Regex Pattern)[] constructs =
        [
            ("IF/WHILE", Conditional()),
            ("CASE WHEN", CaseWhen()),
            ("WHERE", Where()),
            ("JOIN", Join()),
            ("EXISTS/IN subquery", SubqueryProbe()),
            ("UPDATE SET", UpdateSet())
        ];
        return [.. constructs.Where(construct => construct.Pattern.IsMatch(masked)).Select(construct => construct.Name)];
    }

    private static bool IsTemporary(string table)
    {
        // Opening brackets or quotes are stripped first, so "[#tmp]" still counts as temporary.
        var firstCharacter = table.TrimStart('[', '"');
        // The pattern reads as (Length >= 1) and (first is '#' or '@').
        return firstCharacter.Length >= 1 && firstCharacter[0] is '#' or '@';
    }

    private string? ReadSource(CodeUnit unit, string projectRoot, out string unread)
    {
        unread = string.Empty;
        var sourcePath = unit.Files?.Source?.Path;
        if (sourcePath is not { Length: > 0 })
        {
            unread = "no source file is registered for it";
            return null;
        }

        // A relative path is resolved against the project root; a rooted path is used as it
        // stands.
        var absolutePath = _fileSystem.Path.IsPathRooted(sourcePath) ? sourcePath : _fileSystem.Path.Combine(projectRoot, sourcePath);
        try
        {
            if (_fileSystem.File.Exists(absolutePath))
            {
                return _fileSystem.File.ReadAllText(absolutePath);
            }

            unread = $"its source '{sourcePath}' does not exist";
            return null;
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            // Only IO and access failures become a verdict; any other exception propagates to the
            // caller.
            unread = $"its source '{sourcePath}' could not be read ({exception.Message})";
            return null;
        }
    }

    /// <summary>Two or more procedure headers in one source name the same file for more than one procedure.</summary>
    [GeneratedRegex(@"\b(?:CREATE|ALTER|REPLACE)\s+(?:OR\s+(?:ALTER|REPLACE)\s+)?PROC(?:EDURE)?\b", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
    private static partial Regex ProcedureHeader();

    /// <summary>Dynamic SQL (EXEC/EXECUTE/sp_executesql) indicates a body's target tables are runtime arguments.</summary>
    [GeneratedRegex(@"\bEXEC(?:UTE)?\s*\(|\bsp_executesql\b|\bEXEC(?:UTE)?\s+@\w+\b(?!\s*=)", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
    private static partial Regex DynamicSql();

    /// <summary>A statement-position EXEC/EXECUTE of a named procedure, optionally assigning its return status.</summary>
    [GeneratedRegex(@"\bEXEC(?:UTE)?\s+(?:@\w+\s*=\s*)?[\w\[""]", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
    private static partial Regex ProcedureCall();

    /// <summary>Object names read from or written to: after FROM/JOIN/INTO/UPDATE, MERGE, TRUNCATE TABLE, or DELETE FROM.</summary>
    [GeneratedRegex(@"\b(?:FROM|JOIN|INTO|UPDATE|MERGE(?:\s+INTO)?|TRUNCATE\s+TABLE|DELETE(?:\s+FROM)?)\s+(?<name>[\w\[""#@][\w\[\]"".#@$]*)", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
    private static partial Regex TableReference();

    /// <summary>A captured reference that is only a clause keyword, not an object name.</summary>
    [GeneratedRegex(@"^(?:SET|SELECT|VALUES|WHERE|ON)$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
    private static partial Regex Keyword();

    /// <summary>An IF/WHILE condition, other than an existence probe on OBJECT_ID or a @@ system variable.</summary>
    [GeneratedRegex(@"\b(?:IF|WHILE)\b(?!\s+(?:NOT\s+)?(?:OBJECT_ID\b|@@))", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
    private static partial Regex Conditional();

    /// <summary>
    /// Matches both the searched form (CASE WHEN) and the simple form (CASE expr WHEN).
    /// </summary>
    [GeneratedRegex(@"\bCASE\b(?:\s+[\w\[\].@]+)?\s+WHEN\b", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
    private static partial Regex CaseWhen();

    [GeneratedRegex(@"\bWHERE\b", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
    private static partial Regex Where();

    [GeneratedRegex(@"\bJOIN\b", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
    private static partial Regex Join();

    [GeneratedRegex(@"\b(?:EXISTS|IN)\s*\(\s*SELECT\b", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
    private static partial Regex SubqueryProbe();

    /// <summary>
    /// Allows an optional TOP (n) and an optional target name between UPDATE and SET.
    /// </summary>
    [GeneratedRegex(@"\bUPDATE\s+(?:TOP\s*\([^)]*\)\s+)?(?:[\w\[\]"".#@$]+\s+)?SET\b", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)]
    private static partial Regex UpdateSet();
}

/// <summary>The reported bucket and reason for one procedure that mined nothing.</summary>
internal sealed record UnminedVerdict(string Bucket, string Reason);
