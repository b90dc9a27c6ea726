/*
 * Aligns the Snowflake target schema of converted ETL code units with the schemas of the units
 * they depend on, then writes that schema into generated dbt YAML, Execute Package SQL and the
 * code unit registry. Align runs the pass: it reads registry units, applies the SSIS part
 * dependency rebind, validates every ETL artifact path, binds write edges, and resolves one schema
 * per ETL unit via ResolveTargetSchema. It then plans SQL rewrites from those schemas, rewrites
 * dbt and SQL files, and batches registry updates last. EtlSqlIdentifier holds the identifier and
 * <%name%> binding rules used for schema normalization, plus a SQL-aware substitution that skips
 * comments and limits what may go inside string literals.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Etl;

using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Jobs.Services.CodeRegistry;
using Jobs.Services.FileManagement;
using Results;
using Snowflake.SnowConvert.Jobs.Services.Project;

public sealed class EtlSchemaAlignmentService : IEtlSchemaAlignmentService
{
    /// <summary>
    /// The only value treated as "no schema chosen" by IsPlaceholder; PUBLIC and SCHEMA still count
    /// as real schemas when read from a dependency.
    /// </summary>
    private const string SchemaPlaceholder = "YOUR_SCHEMA";
    private const string ProfileSchemaPlaceholder = "SCHEMA";
    private const string GeneratedDefaultSchema = "PUBLIC";

    /// <summary>
    /// Matches the placeholder schema values in sources.yml, YOUR_SCHEMA or PUBLIC in any letter
    /// case.
    /// </summary>
    private static readonly Regex GeneratedSchemaDefaultRegex =
        BuildGeneratedSchemaRegex(
            RegexOptions.IgnoreCase,
            SchemaPlaceholder,
            GeneratedDefaultSchema);

    /// <summary>
    /// The profiles.yml variant is case-sensitive, so only exact YOUR_SCHEMA or SCHEMA values are
    /// replaced.
    /// </summary>
    private static readonly Regex GeneratedProfileSchemaRegex =
        BuildGeneratedSchemaRegex(RegexOptions.None, SchemaPlaceholder, ProfileSchemaPlaceholder);

    private ICodeUnitRegistryProvider registryProvider;
    private IFileSystemService fileSystemService;
    private ILogger<EtlSchemaAlignmentService> logger;
    private IWriteEdgeRealUnitBindingService writeEdgeBinding;
    private ISsisPartDependencyRebindService ssisPartDependencyRebind;
    private readonly EtlExecutePackageTaskRewriter executePackageRewriter;
    private readonly EtlProjectPathResolver pathResolver;

    /// <summary>
    /// The path resolver and Execute Package rewriter are built here and share the injected file
    /// system service.
    /// </summary>
    public EtlSchemaAlignmentService(
        ICodeUnitRegistryProvider registryProvider,
        IFileSystemService fileSystemService,
        ILogger<EtlSchemaAlignmentService> logger,
        IWriteEdgeRealUnitBindingService writeEdgeBinding,
        ISsisPartDependencyRebindService ssisPartDependencyRebind)
    {
        this.registryProvider = registryProvider;
        this.fileSystemService = fileSystemService;
        this.logger = logger;
        this.writeEdgeBinding = writeEdgeBinding;
        this.ssisPartDependencyRebind = ssisPartDependencyRebind;
        executePackageRewriter = new EtlExecutePackageTaskRewriter(fileSystemService, logger);
        pathResolver = new EtlProjectPathResolver(fileSystemService);
    }

    public Result Align(string projectRoot)
    {
        // A project with no registry has nothing to align, so this counts as success.
        if (!registryProvider.IsRegistryInitialized(projectRoot))
        {
            return Result.Success();
        }

        if (!registryProvider.FindAll(projectRoot).TryRead(out var units, out var readError))
        {
            return Result.Failure(readError);
        }

        // The rebind works on the raw unit list before the id catalog is built.
        if (ssisPartDependencyRebind.Apply(projectRoot, units) is { Ok: false } rebindFailure &&
            rebindFailure.Error is { } rebindError)
        {
            return Result.Failure(rebindError);
        }

        // Units with blank ids are left out. Add throws on a duplicate id, and because this runs
        // before the try block, that exception reaches the caller instead of becoming CVT0035.
        var catalog = new Dictionary<string, CodeUnit>(StringComparer.Ordinal);
        foreach (var unit in units)
        {
            var id = unit.Id;

            if (id is null || string.IsNullOrWhiteSpace(id))
            {
                continue;
            }

            catalog.Add(id, unit);
        }

        var updates = new List<(string Id, IDictionary<string, object?> Updates)>();
        var targetSchemas = new Dictionary<string, string?>(StringComparer.Ordinal);

        try
        {
            var etlUnits = catalog
                .Where(entry => entry.Value.Kind == CodeUnitKind.RoutineEtlUnit)
                .Select(entry => (entry.Key, entry.Value))
                .ToList();

            // Every ETL artifact path must resolve before anything in this method writes a file,
            // so one bad path stops the pass with no partial edits.
            var pathValidation = ValidateArtifactPaths(
                projectRoot,
                etlUnits.Select(entry => entry.Value));

            if (!pathValidation.Ok)
            {
                return pathValidation;
            }

            if (writeEdgeBinding.Bind(projectRoot, units) is { Ok: false } bindFailure && bindFailure.Error is { } bindError)
            {
                return Result.Failure(bindError);
            }

            // All schemas are resolved before planning because the Execute Package rewrite reads
            // targetSchemas for every unit at once. A null entry means no single schema could be
            // chosen.
            foreach (var (id, unit) in etlUnits)
            {
                var resolved = ResolveTargetSchema(projectRoot, unit, catalog, out var schema);

                if (!resolved.Ok)
                {
                    return resolved;
                }

                targetSchemas[id] = schema!;
            }

            var sqlRewrite = executePackageRewriter.Plan(projectRoot, units, targetSchemas);

            if (!sqlRewrite.Ok || sqlRewrite.Data is null)
            {
                return sqlRewrite;
            }

            foreach (var (id, unit) in etlUnits)
            {
                var schema = targetSchemas[id];

                if (schema is null)
                {
                    logger.LogDebug(
                        "Skipping ETL schema alignment for code unit {Id}: no unambiguous target schema resolved from its dependencies ({Dependencies})",
                        unit.Id,
                        string.Join(
                            ", ",
                            EnumerateDependencies(unit).Select(dependency => dependency.Id)));
                    continue;
                }

                // The dbt files on disk are rewritten here, before the registry batch below. If a
                // later step fails, these file edits are not undone.
                var sourceRewrite = RewriteDbtSourceSchemas(projectRoot, unit, schema);
                if (!sourceRewrite.Ok)
                {
                    return sourceRewrite;
                }

                // The comparison is ordinal, so a stored "sales" against a resolved "SALES" still
                // queues an update.
                if (!string.Equals(
                        unit.Target?.Schema,
                        schema,
                        StringComparison.Ordinal))
                {
                    updates.Add((
                        id,
                        new Dictionary<string, object?> { ["target.schema"] = schema }));
                }
            }

            // The planned SQL texts are written only after every unit's dbt files have been
            // processed.
            foreach (var rewrite in sqlRewrite.Data)
            {
                var physicalPath = pathResolver.TryResolve(projectRoot, rewrite.Path);

                if (!physicalPath.Ok || physicalPath.Data is null)
                {
                    return physicalPath;
                }

                fileSystemService.WriteAllText(physicalPath.Data, rewrite.Text);
                logger.LogInformation(
                    "Retargeted Execute Package tasks to deployed child roots in {Path}",
                    rewrite.Path);
            }
        }
        catch (Exception exception)
        {
            logger.LogError(exception, "Failed to align converted ETL schemas in {ProjectRoot}", projectRoot);
            // Any exception thrown inside the try block becomes a CVT0035 failure that carries the
            // project root and the exception message.
            return Result.Failure("CVT0035", ("ProjectRoot", projectRoot), ("Error", exception.Message));
        }

        if (updates.Count == 0)
        {
            return Result.Success();
        }

        // All target.schema changes go to the registry in one batch and only when at least one
        // value differs.
        var update = registryProvider.UpdateBatch(
            projectRoot,
            updates,
            new WriteOptions { ChecksumMode = ChecksumMode.Metadata });

        return update.Ok ? Result.Success() : Result.Failure(update.Error);
    }

    /// <summary>
    /// Picks the one schema that all of the unit's non-placeholder dependency schemas agree on. If
    /// there are none, or more than one after normalization, it falls back to the unit's own target
    /// schema. Example: dependencies at SALES and HR plus an explicit "finance" give "FINANCE". A
    /// null result with success means the unit is skipped.
    /// </summary>
    internal static Result ResolveTargetSchema(
        string projectRoot,
        CodeUnit unit,
        IReadOnlyDictionary<string, CodeUnit> catalog,
        out string? resolvedSchema)
    {
        resolvedSchema = null;

        // Ids are deduplicated ordinally. Ids missing from the catalog and dependencies with no
        // target schema add nothing.
        var dependencyIds = EnumerateDependencies(unit)
            .Select(dependency => dependency.Id)
            .Where(id => !string.IsNullOrWhiteSpace(id))
            .Distinct(StringComparer.Ordinal);

        var dependencySchemas = dependencyIds
            .Select(id => id is not null && catalog.GetValueOrDefault(id) is { } dependencyUnit ? dependencyUnit.Target?.Schema : null)
            .OfType<string>()
            .Where(schema => !IsPlaceholder(schema))
            .ToList();

        var normalizedSchemas = new List<string>();

        foreach (var schema in dependencySchemas)
        {
            // Normalization fails only on a malformed binding token; that failure aborts
            // resolution rather than skipping the schema.
            if (!NormalizeSnowflakeIdentifier(projectRoot, schema).TryRead(out var normalized, out var normalizeError))
            {
                return Result.Failure(normalizeError);
            }

            normalizedSchemas.Add(normalized);
        }

        // Plain names are upper-cased by normalization, so "Sales" and "SALES" count as one schema
        // and do not make the result ambiguous.
        dependencySchemas = normalizedSchemas
            .Distinct(StringComparer.Ordinal)
            .ToList();

        if (dependencySchemas.Count == 1)
        {
            resolvedSchema = dependencySchemas[0];
            return Result.Success();
        }

        // With no agreed dependency schema, a blank or placeholder explicit schema leaves the
        // result null.
        if (unit.Target?.Schema is not { } explicitSchema ||
            string.IsNullOrWhiteSpace(explicitSchema) ||
            IsPlaceholder(explicitSchema))
        {
            return Result.Success();
        }

        if (!NormalizeSnowflakeIdentifier(projectRoot, explicitSchema)
            .TryRead(out var normalizedExplicit, out var normalizeExplicitError))
        {
            return Result.Failure(normalizeExplicitError);
        }

        resolvedSchema = normalizedExplicit;
        return Result.Success();
    }

    private Result ValidateArtifactPaths(
        string projectRoot,
        IEnumerable<CodeUnit> etlUnits)
    {
        foreach (var unit in etlUnits)
        {
            foreach (var artifactPath in ArtifactPaths(unit))
            {
                var validation = pathResolver.TryResolve(projectRoot, artifactPath);

                if (!validation.Ok)
                {
                    return validation;
                }
            }
        }

        return Result.Success();
    }

    /// <summary>
    /// Yields the source file, ExecutionNode part targets, and, for each DbtProject part, its root,
    /// models/sources.yml and profiles.yml. Parts in any other format, or with a blank target path,
    /// add no paths.
    /// </summary>
    private static IEnumerable<string> ArtifactPaths(CodeUnit unit)
    {
        if (unit.Files?.Source?.Path is { } source && !string.IsNullOrWhiteSpace(source))
        {
            yield return source;
        }

        foreach (var part in unit.Parts ?? [])
        {
            if (part.Target?.Path is not { } targetPath || string.IsNullOrWhiteSpace(targetPath))
            {
                continue;
            }

            if (part.Target.Format == TargetFormat.ExecutionNode)
            {
                yield return targetPath;
                continue;
            }

            if (part.Target.Format != TargetFormat.DbtProject)
            {
                continue;
            }

            yield return targetPath;
            yield return Path.Combine(targetPath, "models", "sources.yml");
            yield return Path.Combine(targetPath, "profiles.yml");
        }
    }

    /// <summary>
    /// Only DbtProject parts are touched. The resolved root is passed back through the resolver
    /// once combined with each YAML file name, so both files are checked as well.
    /// </summary>
    private Result RewriteDbtSourceSchemas(
        string projectRoot,
        CodeUnit unit,
        string schema)
    {
        foreach (var part in unit.Parts ?? [])
        {
            if (part.Target is not { Format: TargetFormat.DbtProject } ||
                string.IsNullOrWhiteSpace(part.Target.Path))
            {
                continue;
            }

            var dbtRoot = pathResolver.TryResolve(projectRoot, part.Target.Path);

            if (!dbtRoot.Ok || dbtRoot.Data is null)
            {
                return dbtRoot;
            }

            var sourcesPath = pathResolver.TryResolve(
                projectRoot,
                Path.Combine(dbtRoot.Data, "models", "sources.yml"));

            if (!sourcesPath.Ok || sourcesPath.Data is null)
            {
                return sourcesPath;
            }

            var profilesPath = pathResolver.TryResolve(
                projectRoot,
                Path.Combine(dbtRoot.Data, "profiles.yml"));

            if (!profilesPath.Ok || profilesPath.Data is null)
            {
                return profilesPath;
            }

            RewriteGeneratedSchema(sourcesPath.Data, GeneratedSchemaDefaultRegex, schema);
            RewriteGeneratedSchema(profilesPath.Data, GeneratedProfileSchemaRegex, schema);
        }

        return Result.Success();
    }

    private void RewriteGeneratedSchema(string path, Regex schemaPattern, string schema)
    {
        // A dbt project without this YAML file is skipped silently.
        if (!fileSystemService.FileExists(path))
        {
            return;
        }

        var original = fileSystemService.ReadAllText(path);
        // Plain names are written bare, and anything else is JSON-quoted so the YAML stays valid.
        // Example: my-schema is written as "my-schema".
        var schemaYaml = schema.All(character => char.IsLetterOrDigit(character) || character == '_')
            ? schema
            : System.Text.Json.JsonSerializer.Serialize(schema);
        // Only the value changes; the key, indentation, whitespace and any trailing # comment are
        // kept from the prefix and suffix groups.
        var replacement = schemaPattern.Replace(
            original,
            match => match.Groups["prefix"].Value
                     + schemaYaml
                     + match.Groups["suffix"].Value);

        // Unchanged text means no placeholder line was found, so the file is neither rewritten nor
        // logged.
        if (replacement == original)
        {
            return;
        }

        fileSystemService.WriteAllText(path, replacement);
        logger.LogDebug(
            "Aligned dbt schema to {Schema} in {Path}",
            schema,
            path);
    }

    /// <summary>
    /// Matches a whole line such as `  schema: 'PUBLIC'  # note`. The key is matched
    /// case-insensitively, and optional quotes around the placeholder are dropped. For that line
    /// with SALES, the result is `  schema: SALES  # note`. The suffix's \s* also absorbs a
    /// trailing \r, so CRLF lines match.
    /// </summary>
    private static Regex BuildGeneratedSchemaRegex(RegexOptions options, params string[] placeholders) =>
        new(
            "^(?<prefix>\\s*(?i:schema)\\s*:\\s*)['\"]?(?:" +
            string.Join("|", placeholders.Select(Regex.Escape)) +
            ")['\"]?(?<suffix>\\s*(?:#.*)?)$",
            RegexOptions.Multiline | RegexOptions.Compiled | options);

    /// <summary>
    /// Unit-level and part-level dependencies are combined without deduplication; callers
    /// deduplicate by id.
    /// </summary>
    private static IEnumerable<Dependency> EnumerateDependencies(CodeUnit unit)
    {
        return (unit.Dependencies?.DependsOn ?? [])
            .Concat((unit.Parts ?? []).SelectMany(part => part.Dependencies?.DependsOn ?? []));
    }

    private static bool IsPlaceholder(string schema) =>
        schema.Equals(SchemaPlaceholder, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Checks binding tokens with TryRender. Plain names are then upper-cased, matching how
    /// unquoted Snowflake names compare, while quoted names and binding tokens are returned as
    /// given. Example: Sales becomes SALES and &lt;%ENV%&gt; stays as is.
    /// </summary>
    private static Result<string> NormalizeSnowflakeIdentifier(string projectRoot, string identifier)
    {
        if (!EtlSqlIdentifier.TryRender(identifier, out _, out var error, true))
        {
            return Result<string>.Failure("CVT0035", ("ProjectRoot", projectRoot), ("Error", error));
        }

        return Result<string>.Success(
            identifier.All(character => char.IsLetterOrDigit(character) || character == '_')
                ? identifier.ToUpperInvariant()
                : identifier);
    }
}

internal static class EtlSqlIdentifier
{
    /// <summary>
    /// A binding is &lt;%name%&gt;, where the name is any run of characters other than % and &gt;.
    /// </summary>
    private static readonly string SnowflakeBindingPattern = CreateBindingPattern("[^%>]+");

    internal static readonly Regex BindingIdentifier = new(
        SnowflakeBindingPattern,
        RegexOptions.Compiled);

    private static readonly Regex BareIdentifier = new(
        @"\A[A-Za-z_][A-Za-z0-9_$]*\z",
        RegexOptions.Compiled);

    private static readonly Regex QuotedIdentifier = new(
        @"\A""(?:[^""]|"""")+""\z",
        RegexOptions.Compiled);

    /// <summary>
    /// Accepts either a complete &lt;%name%&gt; token or a complete ${...} token.
    /// </summary>
    private static readonly Regex BindingToken = new(
        $@"\A(?:{SnowflakeBindingPattern}|\$\{{[^}}]+\}})\z",
        RegexOptions.Compiled);

    private static readonly Regex SnowflakeBindingToken = new(
        $@"\A{SnowflakeBindingPattern}\z",
        RegexOptions.Compiled);

    /// <summary>
    /// Splits SQL into line comments, block comments, single-quoted strings, $$ bodies and
    /// double-quoted identifiers. Each form may run unterminated to the end of input, so a missing
    /// closer still yields a fragment.
    /// </summary>
    private static readonly Regex SqlFragment = new(
        @"--[^\r\n]*|/\*.*?(?:\*/|\z)|'(?:[^'\\]|\\.|'')*(?:'|\z)|\$\$.*?(?:\$\$|\z)|""(?:[^""]|"""")*(?:""|\z)",
        RegexOptions.Compiled | RegexOptions.Singleline);

    /// <summary>
    /// Builds a matcher for just the given escaped names. Unlike the static patterns, it is not
    /// compiled.
    /// </summary>
    internal static Regex CreateBindingIdentifier(IEnumerable<string> names)
    {
        return new Regex(CreateBindingPattern(string.Join("|", names.Select(Regex.Escape))));
    }

    private static string CreateBindingPattern(string namePattern)
    {
        return "<%(?<name>" + namePattern + ")%>";
    }

    /// <summary>
    /// Substitutes bindings in SQL by region. Plain text gets rendered identifiers, comments are
    /// copied untouched, and quoted identifiers are re-quoted only when something changed. Inside
    /// string literals, only bare identifiers are allowed. A failure keeps scanning but returns the
    /// original SQL together with the error.
    /// </summary>
    internal static bool TryReplace(
        string sql,
        Regex pattern,
        Func<Match, string> resolve,
        out string rewritten,
        [NotNullWhen(false)] out string? error)
    {
        var output = new StringBuilder();
        string? failure = null;
        var position = 0;

        foreach (Match match in SqlFragment.Matches(sql))
        {
            // The text between fragments is ordinary SQL, so each resolved value is rendered as a
            // bare or quoted identifier.
            output.Append(pattern.Replace(
                sql[position..match.Index],
                current => Render(resolve(current))));

            var fragment = match.Value;

            if (fragment.StartsWith("--", StringComparison.Ordinal) ||
                fragment.StartsWith("/*", StringComparison.Ordinal))
            {
                output.Append(fragment);
            }
            else if (fragment[0] == '"')
            {
                var token = Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.DynamicSql
                    .SqlLexer.Tokenize(fragment)[0];
                var replaced = pattern.Replace(
                    token.Value,
                    current => Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.DynamicSql
                        .SqlLexer.Tokenize(Render(resolve(current)))[0].Value);
                // If substitution changes nothing, the original fragment is kept byte for byte;
                // otherwise the replaced token value is passed through QuoteIdentifier.
                output.Append(replaced == token.Value ? fragment : Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.SnowCliEtlDeploymentExecutor.QuoteIdentifier(replaced));
            }
            else
            {
                output.Append(pattern.Replace(
                    fragment,
                    current =>
                    {
                        var value = resolve(current);

                        // Inside strings the value is inserted raw, so it must be a bare
                        // identifier. In a $$ body it also cannot contain $, for example MY$SCHEMA
                        // is rejected there.
                        if (!BareIdentifier.IsMatch(value) ||
                            fragment.StartsWith("$$", StringComparison.Ordinal) &&
                            value.Contains('$'))
                        {
                            failure = "A binding inside a SQL string requires an unquoted identifier value.";
                            // The match is left in place; only the last failure message is kept.
                            return current.Value;
                        }

                        return value;
                    }));
            }

            position = match.Index + match.Length;
        }

        // The tail after the last fragment, or the whole SQL when there are no fragments, is
        // handled as plain text.
        output.Append(pattern.Replace(
            sql[position..],
            current => Render(resolve(current))));
        rewritten = failure is null
            ? output.ToString()
            : sql;
        error = failure;
        return failure is null;
    }

    /// <summary>
    /// Replaces the value only when the entire value is one &lt;%name%&gt; token with a known name.
    /// Example: &lt;%ENV%&gt; with ENV mapped to PROD gives PROD, while x&lt;%ENV%&gt; or an
    /// unknown name is returned unchanged.
    /// </summary>
    internal static string? ResolveBinding(
        string? value,
        IReadOnlyDictionary<string, string>? bindings)
    {
        if (value is null || bindings is null)
        {
            return value;
        }

        var match = SnowflakeBindingToken.Match(value);

        if (!match.Success ||
            !bindings.TryGetValue(match.Groups["name"].Value, out var bound))
        {
            return value;
        }

        return bound;
    }

    internal static bool TryRender(
        string value,
        out string rendered,
        [NotNullWhen(false)] out string? error,
        bool allowBindingTokens = false)
    {
        // With tokens allowed, anything that begins like a token must be a complete one. A
        // well-formed token is returned as is, without quoting.
        if (allowBindingTokens &&
            value.StartsWith("<%", StringComparison.Ordinal) ||
            allowBindingTokens && value.StartsWith("${", StringComparison.Ordinal))
        {
            if (!BindingToken.IsMatch(value))
            {
                rendered = value;
                error = "Malformed schema binding token.";
                return false;
            }

            rendered = value;
            error = null;
            return true;
        }

        // Without a token prefix, rendering cannot fail.
        rendered = Render(value);
        error = null;
        return true;
    }

    /// <summary>
    /// Bare names such as sales and already-quoted names are kept as they are. Anything else, such
    /// as my schema, is passed to QuoteIdentifier.
    /// </summary>
    internal static string Render(string value)
    {
        return BareIdentifier.IsMatch(value) || QuotedIdentifier.IsMatch(value)
            ? value
            : Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.SnowCliEtlDeploymentExecutor.QuoteIdentifier(value);
    }
}
