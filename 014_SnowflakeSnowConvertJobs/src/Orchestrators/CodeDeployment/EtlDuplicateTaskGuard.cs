using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Jobs.Services.Etl;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>
/// Refuses a deployment in which two different code units would create the same fully qualified
/// task, since the second deploy would replace the first unit's task.
/// </summary>
public static class EtlDuplicateTaskGuard
{
    /// <summary>
    /// Stands in for the deployment database in a task identity when no deployment database is given.
    /// </summary>
    private const string DeploymentDatabaseStandIn = "<deployment database>";

    public static Result CheckNoDuplicateEtlPackageNames(
        IReadOnlyList<EtlDeploymentObject> etlObjects,
        Func<string, string?> readSql,
        ILogger? logger = null,
        string? deploymentDatabase = null,
        string? sessionSchema = null,
        IReadOnlyDictionary<string, string>? databaseBindings = null)
    {
        // The shared database and the bindings extended with it are computed once, so every
        // package resolves schema and script tokens against the same target.
        var sharedDatabase = DatabaseGroupResolver.ResolveAimDatabase(DeployTarget.Snowflake, databaseBindings, deploymentDatabase);
        var resolvingBindings = DatabaseBindingSubstitutor.WithAimDatabase(databaseBindings, sharedDatabase);

        var packageDatabase = new EtlPackageDatabase();
        var pairs = new List<(string Identity, EtlDeploymentObject Etl)>();
        foreach (var etl in etlObjects)
        {
            // Without bindings every package deploys to the deployment database, which may be null
            // and then stands in as a placeholder.
            var database = deploymentDatabase;
            if (databaseBindings is { Count: > 0 })
            {
                // Packages whose deploy database cannot be resolved stay out of the check.
                if (!packageDatabase.TryResolveDeployDatabase(
                    etl.Database, etl.DatabaseCandidates, databaseBindings, deploymentDatabase,
                    out var resolved, out _))
                {
                    continue;
                }

                database = resolved;
            }

            // The schema is resolved through the bindings before identities are built, so two
            // packages spelling the same bound schema differently compare equal.
            var etlInCode = etl with { Schema = EtlSqlIdentifier.ResolveBinding(etl.Schema, resolvingBindings) };
            if (!DeployIdentitiesOf(etlInCode, readSql, logger, database, sessionSchema, resolvingBindings)
                    .TryRead(out var identities, out var refusal))
            {
                // The first package whose scripts cannot be substituted or parsed fails the whole
                // check, so later packages are never examined.
                return Result.Failure(refusal);
            }

            pairs.AddRange(identities.Select(identity => (Identity: identity, Etl: etlInCode)));
        }

        // A package may list the same identity twice; only identities claimed by more than one
        // distinct code unit count as duplicates, and only the first such group is reported.
        var duplicate = pairs
            .GroupBy(pair => pair.Identity, StringComparer.Ordinal)
            .FirstOrDefault(g => g.Select(pair => pair.Etl.CodeUnitId).Distinct(StringComparer.Ordinal).Count() > 1);

        if (duplicate is null)
        {
            return Result.Success();
        }

        return Result.Failure("DEP0022",
            ("PackageName", duplicate.Key),
            ("CodeUnitIds", string.Join(", ", duplicate.Select(pair => pair.Etl.CodeUnitId).Distinct(StringComparer.Ordinal))));
    }

    /// <summary>
    /// The task identities one package deploys: the tasks its scripts create, in the deployment's
    /// canonical spelling. A package that names no task still answers with its own identity.
    /// </summary>
    private static Result<IReadOnlyCollection<string>> DeployIdentitiesOf(
        EtlDeploymentObject etl,
        Func<string, string?> readSql,
        ILogger? logger,
        string? deploymentDatabase,
        string? sessionSchema,
        IReadOnlyDictionary<string, string>? bindings)
    {
        var schema = SnowCliEtlDeploymentExecutor.EffectiveSchema(etl.Schema, sessionSchema);

        var tasks = new HashSet<string>(StringComparer.Ordinal);
        // Only snowflakeSQL parts with a path are read, and a path listed twice in different case
        // is read once.
        foreach (var path in etl.Parts
            .Where(part => string.Equals(part.Format, "snowflakeSQL", StringComparison.OrdinalIgnoreCase)
                           && !string.IsNullOrEmpty(part.Path))
            .Select(part => part.Path)
            .Distinct(StringComparer.OrdinalIgnoreCase))
        {
            // An unreadable or absent script counts as empty, so it contributes no task names and
            // the package may fall back to its own name.
            var script = ReadSqlOrNull(readSql, path!, logger) ?? string.Empty;
            if (bindings is not null)
            {
                // A script naming an unbound token cannot be substituted, so the package fails the check.
                var unbound = DatabaseBindingSubstitutor.FindUnboundTokens(script, bindings, DeployTarget.Snowflake);
                if (unbound.Count > 0)
                {
                    return Result<IReadOnlyCollection<string>>.Failure("DEP0005",
                        ("objectName", etl.Name),
                        ("error", DatabaseBindingSubstitutor.FormatUnboundTokens(unbound)));
                }

                // Every token was found bound just above, so the dictionary lookup here cannot
                // miss.
                if (!EtlSqlIdentifier.TryReplace(script, EtlSqlIdentifier.BindingIdentifier, match => bindings[match.Groups["name"].Value], out var bound, out var error))
                {
                    return Result<IReadOnlyCollection<string>>.Failure("DEP0005", ("objectName", etl.Name), ("error", error));
                }

                script = bound;
            }

            if (!SnowCliEtlDeploymentExecutor.DeployedTaskNames(script, deploymentDatabase ?? string.Empty, etl.Schema, sessionSchema)
                    .TryRead(out var names, out var refused))
            {
                return Result<IReadOnlyCollection<string>>.Failure("DEP0005", ("objectName", etl.Name), ("error", refused.Context["error"]));
            }

            tasks.UnionWith(names.Select(name => ResolvedTaskIdentity(name, deploymentDatabase, schema)));
        }

        // With no task found, the package name stands as its identity, so two packages with the
        // same name still collide.
        return Result<IReadOnlyCollection<string>>.Success(tasks.Count > 0 ? tasks : [CanonicalIdentifier(etl.Name)]);
    }

    private static readonly Regex UpperCaseIdentifierRegex = new("^[A-Z_][A-Z0-9_$]*$", RegexOptions.Compiled);

    /// <summary>
    /// A task identity qualified to database, schema and name: a bare task name resolves against the
    /// deployment database and the effective schema, a two-part name against the deployment database.
    /// </summary>
    private static string ResolvedTaskIdentity(string taskName, string? deploymentDatabase, string schema)
    {
        var segments = IdentifierSegmentValues(taskName).Select(RenderIdentifierSegment).ToList();
        var database = string.IsNullOrWhiteSpace(deploymentDatabase)
            ? DeploymentDatabaseStandIn
            : CanonicalIdentifier(deploymentDatabase!);

        // Three or more segments are taken as already fully qualified; for example "load" becomes
        // "MYDB.PUBLIC.LOAD" and "s.load" becomes "MYDB.S.LOAD".
        IEnumerable<string> qualified = segments.Count switch
        {
            1 => [database, CanonicalIdentifier(EtlSqlIdentifier.Render(schema)), segments[0]],
            2 => [database, segments[0], segments[1]],
            _ => segments,
        };

        return string.Join('.', qualified);
    }

    /// <summary>
    /// Null when the script cannot be read; the unit is then compared by its package name.
    /// </summary>
    private static string? ReadSqlOrNull(
        Func<string, string?> readSql, 
        string path, 
        ILogger? logger)
    {
        try
        {
            return readSql(path);
        }
        catch (Exception ex)
        {
            // Failures of any kind from the reader are logged and swallowed rather than stopping
            // the check.
            logger?.LogWarning(ex, "Could not read {Path}; the duplicate-task check compares this unit by its package name", path);
            return null;
        }
    }

    /// <summary>
    /// The script reader routed through the managed FileSystemService.
    /// Returns null when the file is absent.
    /// </summary>
    public static Func<string, string?> SqlReader(IFileSystemService fileSystem) =>
        path => fileSystem.FileExists(path) ? string.Join("\n", fileSystem.ReadAllLines(path)) : null;

    /// <summary>
    /// The canonical identifier for a database, schema or task name: each segment that needs no
    /// quoting renders bare and upper-cased, every other is a quoted identifier with its exact spelling.
    /// </summary>
    public static string CanonicalIdentifier(string name) =>
        string.Join('.', IdentifierSegmentValues(name).Select(RenderIdentifierSegment));

    /// <summary>
    /// The bare segments of an identifier: unquoted, `""` un-escaped, unquoted segments
    /// trimmed and upper-cased.
    /// </summary>
    internal static IEnumerable<string> IdentifierSegmentValues(string name)
    {
        // The bound is inclusive so a trailing dot yields a final empty segment; "a." gives "A"
        // and "".
        for (int i = 0; i <= name.Length;)
        {
            // Quotes make the identifier case-sensitive, so a quoted segment keeps its exact
            // spelling; an unquoted segment means the same name regardless of case.
            while (i < name.Length && char.IsWhiteSpace(name[i]))
            {
                i++;
            }

            var value = new System.Text.StringBuilder();
            if (i < name.Length && name[i] == '"')
            {
                i++;
                while (i < name.Length)
                {
                    // A doubled quote inside a quoted segment is an escaped quote: "a""b" yields
                    // a"b.
                    if (name[i] == '"' && i + 1 < name.Length && name[i + 1] == '"')
                    {
                        value.Append('"');
                        i += 2;
                    }
                    else if (name[i] == '"')
                    {
                        i++;
                        break;
                    }
                    else
                    {
                        value.Append(name[i++]);
                    }
                }

                // Whatever follows the closing quote up to the next dot joins the segment.
                var end = name.IndexOf('.', i);
                var bareEnd = end < 0 ? name.Length : end;
                value.Append(name[i..bareEnd].Trim());
                i = bareEnd;
            }
            else
            {
                var end = name.IndexOf('.', i);
                var segmentEnd = end < 0 ? name.Length : end;
                value.Append(name[i..segmentEnd].Trim().ToUpperInvariant());
                i = segmentEnd;
            }

            yield return value.ToString();

            // Steps past the dot that ended the segment, or past the end, which ends the loop.
            i++;
        }
    }

    /// <summary>
    /// Quotes one bare identifier segment only when it needs it, reusing the executor's quoter so the
    /// two spellings cannot drift. A segment is left bare when it is a valid upper-case bare
    /// identifier, so an unquoted name in any case — `stage_orders` and `STAGE_ORDERS` — collapses to
    /// the same canonical spelling. A name needing quotes keeps its exact spelling to stay
    /// case-sensitive.
    /// </summary>
    private static string RenderIdentifierSegment(string value)
    {
        // Quoted segments that happen to be upper-case bare identifiers render bare, so "ORDERS"
        // and orders share one spelling.
        return UpperCaseIdentifierRegex.IsMatch(value)
            ? value
            : SnowCliEtlDeploymentExecutor.QuoteIdentifier(value);
    }
}
