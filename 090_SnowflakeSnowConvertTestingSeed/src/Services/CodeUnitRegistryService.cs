using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;
using Snowflake.SnowConvert.Testing.Seed.Models;
using Snowflake.SnowConvert.Testing.Seed.Registry;
using Snowflake.SnowConvert.Testing.Seed.Utils;

namespace Snowflake.SnowConvert.Testing.Seed.Services;

/// <summary>
/// Default implementation of <see cref="ICodeUnitRegistryService"/> backed by
/// SnowConvert.CodeUnitRegistry. Owns the project-scoped stored procedure
/// scope and the SCAI registry handle.
/// </summary>
internal sealed partial class CodeUnitRegistryService : ICodeUnitRegistryService
{
    private const string TableTargetType = "TABLE";
    private const string MultipleResultSetsIssueCode = "SSC-NORVEVEX-0020";

    private static readonly string[] RegistryFields =
    [
        "id",
        "source",
        "target",
        "signature",
        "dependencies",
        "kind",
        "files",
        "parts",
        "scriptBindings",
        "scriptMetadata",
        "cloudStatus",
        "issues",
        "extensions"
    ];

    private readonly IScaiLogger logger;
    private readonly ICodeUnitCatalogFactory codeUnitCatalogFactory;
    private readonly ITelemetryService telemetry;
    private readonly Func<string, string> readAllText;
    private ILanguageServiceFactory? languageFactory;
    private IReadOnlyList<CodeUnit> etlUnits = [];
    private SqlSymbolKeyFactory? sqlSymbolKeyFactory;
    private CodeUnitScope? codeUnitScope;
    private ICodeUnitCatalog? registry;
    private bool disposed;

    /// <param name="readAllText">
    /// Reads a source file's text; injectable for testing.
    /// </param>
    public CodeUnitRegistryService(
        IScaiLogger logger,
        ICodeUnitCatalogFactory codeUnitCatalogFactory,
        ITelemetryService telemetry,
        Func<string, string>? readAllText = null)
    {
        this.logger = logger;
        this.codeUnitCatalogFactory = codeUnitCatalogFactory;
        this.telemetry = telemetry;
        this.readAllText = readAllText ?? File.ReadAllText;
    }

    /// <summary>
    /// Opens the SCAI project at <see cref="SeedOptions.ProjectRoot"/> via the
    /// registry factory held by the host, then loads every stored
    /// procedure. SCAI failures are logged and swallowed; any other failure
    /// is logged and rethrown.
    /// </summary>
    /// <param name="options">The options.</param>
    /// <param name="languageServiceFactory">The language-specific factory providing symbol key creation.</param>
    public void Load(SeedOptions options, ILanguageServiceFactory languageServiceFactory)
    {
        var projectPath = options.ProjectRoot;
        var where = options.Where;
        using var timing = new TimingScope(logger, "CodeUnitRegistryService.Load");
        try
        {
            // Clears any previous load, disposing the old registry, so calling Load twice does not
            // keep units from both projects.
            ResetLoadedState();
            languageFactory = languageServiceFactory;
            sqlSymbolKeyFactory = languageFactory.GetSymbolKeyFactory();
            // All databases and schemas hang under this one root scope, which lookups and
            // enumeration start from.
            this.codeUnitScope = new CodeUnitScope(this.sqlSymbolKeyFactory.CreateKey("registry"));
            registry = codeUnitCatalogFactory.GetCodeUnitRegistry(projectPath);
            logger.Debug($"Opened SCAI registry at: {projectPath}");
            if (where != null)
            {
                logger.Info($"Applying --where filter to code unit catalog: {where}");
            }

            // The same filter applies to all three groups; anything matching none of them is
            // reported as skipped.
            var supported = registry!
                .FindAll(new FindOptions { Fields = RegistryFields, Filter = where })
                .ToList();

            var procedures = supported
                .Where(cu => cu.Source is not null && SupportedObjectTypes.Contains(cu.Source.ObjectType))
                .ToList();

            var bteqScripts = supported
                .Where(cu => cu.Kind == CodeUnitKind.Script && cu.Source?.Format == SourceFormat.Bteq)
                .ToList();

            etlUnits = supported
                .Where(cu => cu.Kind == CodeUnitKind.Etl)
                .ToList();

            if (where != null)
            {
                // Only reported when a filter was given, because an unfiltered load always
                // contains such units and would warn every time.
                WarnUnsupportedMatches(supported.Except(procedures).Except(bteqScripts).Except(etlUnits));
            }

            var loaded = LoadCodeUnits(procedures, projectPath);
            logger.Info($"Loaded {loaded} Code Units (procedures, functions, and macros) from {projectPath}");

            var bteqLoaded = LoadBteqScripts(bteqScripts);
            logger.Info($"Loaded {bteqLoaded} BTEQ script Code Units from {projectPath}");

            logger.Info($"Loaded {etlUnits.Count} ETL Code Units from {projectPath}");
            telemetry.TrackEvent("registryLoadCompleted", new
            {
                elapsedMs = timing.ElapsedMilliseconds,
                proceduresLoaded = loaded,
                bteqScriptsLoaded = bteqLoaded,
                etlCodeUnitsLoaded = etlUnits.Count,
                hasWhereFilter = where != null
            });
        }
        catch (ScaiException ex)
        {
            telemetry.TrackException(ex, new { projectPath, elapsedMs = timing.ElapsedMilliseconds, ex.ErrorCode });
            logger.Warning($"SCAI error loading project at: {projectPath} (code={ex.ErrorCode}): {ex.Message}. No Code Units loaded.");
        }
        catch (Exception ex)
        {
            telemetry.TrackException(ex, new { projectPath, elapsedMs = timing.ElapsedMilliseconds });
            logger.Error($"Error loading SCAI project from {projectPath}: {ExceptionChain.Describe(ex)}", ex, ExceptionChain.LogContext(ex));
            throw;
        }
    }

    private void WarnUnsupportedMatches(IEnumerable<CodeUnit> unsupportedUnits)
    {
        var skipped = unsupportedUnits
            .Select(unit => $"{unit.Source?.CanonicalName ?? unit.Source?.Name ?? unit.Id} ({unit.Source?.ObjectType?.ToString() ?? unit.Kind.ToString()})")
            .Order(StringComparer.Ordinal)
            .ToList();

        if (skipped.Count == 0)
        {
            return;
        }

        logger.Warning("The --where filter matched code units that scai test seed does not generate tests for; no test file is written for them: " + string.Join(", ", skipped));
    }

    private int LoadCodeUnits(IEnumerable<CodeUnit> codeUnits, string projectPath)
    {
        int loaded = 0;
        // Code units are registered in parallel, so the counter is only updated through
        // Interlocked and the shared scope tree must accept concurrent GetOrAddSymbol and
        // AddCodeUnit calls.
        Parallel.ForEach(codeUnits, codeUnit =>
        {
            if (codeUnit.Source == null)
            {
                return;
            }
            // The count rises before the empty-name check below, so units without a name are
            // counted but not registered.
            Interlocked.Increment(ref loaded);
            var sourceShape = CallFactory.For(codeUnit.Source.ObjectType);
            var storedProcedureName = codeUnit.Source.Name;
            var storedProcedureSchema = codeUnit.Source.Schema;
            // The database name is canonicalized here, while BTEQ scripts use it as stored, so the
            // two can land in different database scopes.
            var storedProcedureDatabase = BindingToken.Canonical(codeUnit.Source.Database);
            var database = this.codeUnitScope!;
            // Scopes nest as root, then database, then schema; a missing part is skipped, so a
            // schema-only unit sits directly under the root.
            if (!string.IsNullOrEmpty(storedProcedureDatabase))
            {
                database = (CodeUnitScope)database.GetOrAddSymbol(this.sqlSymbolKeyFactory!.CreateKey(storedProcedureDatabase));
            }

            if (!string.IsNullOrEmpty(storedProcedureSchema))
            {
                database = (CodeUnitScope)database.GetOrAddSymbol(this.sqlSymbolKeyFactory!.CreateKey(storedProcedureSchema));
            }

            if (string.IsNullOrEmpty(storedProcedureName))
            {
                return;
            }
            // Routine-style objects expose only an input/output signature, even
            // when the runtime shape has additional result arrays.
            var parameters = (codeUnit.Signature?.Parameters?.Arguments) ?? [];
            var signatureParameters = sourceShape.SignatureUsesAllArguments
                ? parameters.ToList()
                : parameters.Where(arg => this.languageFactory!.AppearsInCall(MapDirection(arg.Direction))).ToList();

            // Only named arguments supply names, while every signature argument supplies a type,
            // so the two lists can differ in length when some names are empty.
            var orderedArgTypeStrings = signatureParameters
                .Where(arg => !string.IsNullOrEmpty(arg.Name))
                .Select(arg => arg.Name ?? string.Empty)
                .ToList();
            var orderedArgTypes = signatureParameters
                .Select(arg => this.languageFactory!.GetTypeFromString(arg.Type))
                .ToList();

            // Parameter PROPERTIES are runtime metadata only: identity stays
            // one invocation signature per procedure within the Code Unit.
            var signatureKey = new SignatureSymbolKey(
                sqlSymbolKeyFactory!.CreateKey(storedProcedureName),
                orderedArgTypes,
                orderedArgTypeStrings,
                [.. signatureParameters.Select(arg => !string.IsNullOrEmpty(arg.DefaultValue))]);
            // Declaration parameters use all named arguments, not just the ones appearing in the
            // call, so output parameters keep a slot in the model.
            var declarationParameters = parameters
                .Where(arg => !string.IsNullOrEmpty(arg.Name))
                .ToList();
            var declaredNames = declarationParameters
                .Select(arg => arg.Name)
                .ToList();
            // targetNames has one entry per declaration parameter, which the index lookup below
            // relies on.
            var targetNames = RepairTargetNamePairing(
                declaredNames,
                declarationParameters.Select(arg => arg.TargetName).ToList());
            var storedProcedureParameters = declarationParameters
                .Select((arg, index) => (
                    Name: arg.Name ?? string.Empty,
                    Type: this.languageFactory!.GetTypeFromString(arg.Type),
                    Mode: sourceShape.AllParametersAreInput
                        ? ParameterModeKind.In
                        : MapDirection(arg.Direction),
                    TargetName: targetNames[index],
                    TargetType: arg.TargetType,
                    IsCursor: sourceShape.SupportsCursors && (arg.IsCursor == true || IsCursorType(arg.Type)),
                    NeedsTestCaseSlot: sourceShape.AllParametersAreInput
                        || this.languageFactory!.NeedsTestCaseSlot(MapDirection(arg.Direction)),
                    SourceTypeText: arg.Type));

            database.AddCodeUnit(
                // The SCAI code unit is the full provenanced runtime fact; no
                // flattened procedure-only model is needed or allowed.
                codeUnit,
                signatureKey,
                sqlSymbolKeyFactory!,
                storedProcedureParameters,
                codeUnit.Source.ObjectType ?? ObjectType.PROCEDURE,
                IsTableValuedFunction(codeUnit, projectPath),
                CountArrayResultSets(codeUnit, projectPath),
                this.languageFactory!.EmitsDatabaseTokens);
        });
        telemetry.TrackMetric("codeUnitRegistration.count", loaded, new Dictionary<string, string>());
        return loaded;
    }

    private static readonly ObjectType?[] SupportedObjectTypes = [
        ObjectType.PROCEDURE,
        ObjectType.FUNCTION,
        ObjectType.MACRO,];

    [GeneratedRegex(@"\bRETURNS\s+(?:@\w+\s+)?TABLE\b", RegexOptions.IgnoreCase)]
    private static partial Regex TableValuedReturnsRegex();

    [GeneratedRegex(
        @"\bCREATE\s+(?:OR\s+(?:ALTER|REPLACE)\s+)?FUNCTION\s+(?<name>(?:\[[^\]]+\]|""[^""]+""|[\w$#]+)(?:\s*\.\s*(?:\[[^\]]+\]|""[^""]+""|[\w$#]+))*)",
        RegexOptions.IgnoreCase)]
    private static partial Regex CreateFunctionHeaderRegex();

    /// <summary>
    /// Marks the first token of the function body so the header scan can stop
    /// there: a <c>RETURNS TABLE</c> that appears only inside the body
    /// must not make the function look table-valued. Functions open their
    /// body with <c>AS</c> or <c>BEGIN</c>.
    /// </summary>
    [GeneratedRegex(@"\b(?:AS|BEGIN)\b", RegexOptions.IgnoreCase)]
    private static partial Regex BodyStartRegex();

    private static string Unbracket(string segment)
    {
        segment = segment.Trim();
        // Only a segment fully wrapped in matching brackets or double quotes loses them; a
        // two-character "[]" becomes empty.
        if (segment.Length >= 2
            && ((segment[0] == '[' && segment[^1] == ']')
                || (segment[0] == '"' && segment[^1] == '"')))
        {
            return segment[1..^1].Trim();
        }

        return segment;
    }

    /// <summary>
    /// Decides whether a single <c>CREATE FUNCTION</c> is table-valued from its
    /// header only: the return clause is the text between <c>RETURNS</c> and the
    /// body's first <c>AS</c>/<c>BEGIN</c>, so a <c>RETURNS TABLE</c> inside the
    /// body cannot misclassify a scalar function. When several functions share
    /// one source, the scan starts at the <c>CREATE FUNCTION &lt;name&gt;</c>
    /// header whose identifier matches <paramref name="functionName"/> so each
    /// keeps its own return clause. Several headers and no name match are
    /// treated as scalar.
    /// </summary>
    /// <returns><c>true</c> for table-valued, <c>false</c> for scalar.</returns>
    internal static bool ClassifyTableValued(string ddl, string? functionName)
    {
        var headers = CreateFunctionHeaderRegex().Matches(ddl);
        if (headers.Count == 0)
        {
            return false;
        }

        if (!string.IsNullOrEmpty(functionName))
        {
            for (var index = 0; index < headers.Count; index++)
            {
                if (!HeaderNameMatches(headers[index], functionName))
                {
                    continue;
                }

                // A later header bounds this function's segment, so another function's RETURNS
                // TABLE further down cannot count for this one.
                var segmentEnd = index + 1 < headers.Count ? headers[index + 1].Index : ddl.Length;
                // The body search starts after the header, so an AS inside the function name or
                // parameter list text before it cannot end the segment early; a body token past
                // the next header is ignored.
                var bodyStart = BodyStartRegex().Match(ddl, headers[index].Index + headers[index].Length);
                if (bodyStart.Success && bodyStart.Index < segmentEnd)
                {
                    segmentEnd = bodyStart.Index;
                }

                return TableValuedReturnsRegex().IsMatch(ddl[headers[index].Index..segmentEnd]);
            }
        }

        // Several functions and none matching by name: there is no way to tell whose return clause
        // to read, so the result is scalar rather than a guess.
        if (headers.Count > 1)
        {
            return false;
        }

        var bodyEnd = ddl.Length;
        // With no AS or BEGIN found, the whole rest of the source is scanned as the header.
        var body = BodyStartRegex().Match(ddl, headers[0].Index + headers[0].Length);
        if (body.Success)
        {
            bodyEnd = body.Index;
        }

        return TableValuedReturnsRegex().IsMatch(ddl[headers[0].Index..bodyEnd]);
    }

    private static bool HeaderNameMatches(Match header, string functionName)
    {
        // Only the last dot-separated segment is compared, so dbo.[F] and F match; a dot inside a
        // bracketed or quoted segment also splits it, so such names compare on the part after that
        // dot.
        var segments = header.Groups["name"].Value.Split('.');
        return Unbracket(segments[^1]).Equals(functionName, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// True when the DDL holds a <c>CREATE FUNCTION</c> header whose last name
    /// segment is <paramref name="functionName"/>.
    /// </summary>
    private static bool DeclaresFunction(string ddl, string functionName)
    {
        foreach (Match header in CreateFunctionHeaderRegex().Matches(ddl))
        {
            if (HeaderNameMatches(header, functionName))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// T-SQL batch separator: a <c>GO</c> line is an SSMS convention rather
    /// than T-SQL syntax, so the parser rejects it. Splitting on it keeps each
    /// function in its own batch, so one unparseable statement cannot hide a
    /// file's other functions. An optional repeat count (<c>GO 3</c>) is not
    /// supported.
    /// </summary>
    [GeneratedRegex(@"^[ \t]*GO[ \t]*;?[ \t]*\r?$", RegexOptions.IgnoreCase | RegexOptions.Multiline)]
    private static partial Regex GoBatchSeparatorRegex();

    /// <summary>
    /// Classifies a source through the language parser, batch by batch, reading
    /// the parsed return clause of each batch. The batch that declares the
    /// function decides; otherwise a single classifiable batch decides. Null
    /// when the source cannot be classified reliably, so the caller falls back
    /// to <see cref="ClassifyTableValued(string, string)"/>.
    /// </summary>
    private bool? ClassifyByParser(string ddl, string? functionName)
    {
        var parser = languageFactory?.GetParser();
        if (parser is null)
        {
            return null;
        }

        bool? result = null;
        var declaredBatches = 0;
        var sawFunctionHeader = false;

        // Each batch is parsed on its own, so a parser failure in one batch does not stop the
        // others from being classified.
        foreach (var batch in GoBatchSeparatorRegex().Split(ddl))
        {
            if (string.IsNullOrWhiteSpace(batch))
            {
                continue;
            }

            var declaresFunction = !string.IsNullOrEmpty(functionName)
                && DeclaresFunction(batch, functionName);
            if (declaresFunction)
            {
                sawFunctionHeader = true;
            }

            SqlSource parsed;
            try
            {
                // Leading whitespace and semicolons left over from the GO split are removed before
                // parsing.
                parsed = parser.Parse("classify", new Zenletia.Parsers.Coco.Buffers.StringBuffer(batch.TrimStart().TrimStart(';')));
            }
            catch (Exception ex)
            {
                logger.Error("Parser threw classifying a batch; falling back to the DDL regex.", ex);
                continue;
            }
            if (parsed?.Root is null)
            {
                continue;
            }

            List<SqlReturnsType> returnsClauses = [.. parsed.Root.Descendants().OfType<SqlReturnsType>()];
            // Zero or several RETURNS clauses leave it unclear which one belongs to the function,
            // so the batch is skipped.
            if (returnsClauses.Count != 1)
            {
                // No single RETURNS clause to read in this batch.
                continue;
            }

            var isTableValued = this.languageFactory!.IsTableValuedReturns(returnsClauses[0]);
            if (!isTableValued.HasValue)
            {
                // The language integration could not classify this return
                // clause: that batch contributes nothing.
                continue;
            }

            if (declaresFunction)
            {
                // The function's own declaration decides.
                return isTableValued;
            }

            // Batches that do not declare the function only count when exactly one of them can be
            // classified; two or more give null.
            result = isTableValued;
            declaredBatches++;
        }

        // Once any batch names the function, an unrelated batch's answer must not be used, even if
        // it was the only one classified.
        if (sawFunctionHeader)
        {
            // No batch declaring this function could be classified: defer to
            // the header-anchored regex instead of guessing from an unrelated
            // declaration.
            return null;
        }

        // Example: two unnamed batches, one classified table-valued and one scalar, give a count
        // of 2 and so null, leaving the decision to the regex.
        return declaredBatches == 1 ? result : null;
    }

    /// <summary>
    /// True when the function returns a table: either a signature return
    /// parameter has the <c>TABLE</c> target type, or the function's source file
    /// classifies it as table-valued (by the parser, else by the header regex).
    /// Falls back to scalar when the source file is unavailable or unreadable.
    /// </summary>
    private bool IsTableValuedFunction(CodeUnit codeUnit, string projectPath)
    {
        if (codeUnit.Source?.ObjectType != ObjectType.FUNCTION)
        {
            return false;
        }

        foreach (var parameter in codeUnit.Signature?.Parameters?.Returns ?? [])
        {
            // A TABLE target type on a return parameter decides without reading the source file.
            if (TableTargetType.Equals(parameter?.TargetType, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        var convertedFile = codeUnit.Files?.Source?.Path;
        if (string.IsNullOrEmpty(convertedFile))
        {
            return false;
        }

        // Relative paths are taken against the project root; with an empty root they stay relative
        // to the working directory.
        var convertedFilePath = Path.IsPathRooted(convertedFile) || string.IsNullOrEmpty(projectPath)
            ? convertedFile
            : Path.Combine(projectPath, convertedFile);
        try
        {
            var ddl = this.readAllText(convertedFilePath);
            var functionName = codeUnit.Source?.Name;
            // The parser answer wins whenever it is not null; the header regex only decides when
            // the parser cannot.
            return ClassifyByParser(ddl, functionName) ?? ClassifyTableValued(ddl, functionName);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            this.logger.Error(
                $"Could not read {convertedFilePath} to classify {codeUnit.Source?.Name} as scalar or "
                    + "table-valued; assuming scalar.",
                ex);
            return false;
        }
    }

    /// <summary>
    /// Counts the result sets a routine returns, read from its converted file.
    /// Only object types the language lists as array result set types and
    /// units carrying the multi-result-set issue are counted; all others, and
    /// units without a converted file, report zero. An unreadable converted
    /// file is an error.
    /// </summary>
    private int CountArrayResultSets(CodeUnit codeUnit, string projectPath)
    {
        // Zero unless all three hold: a known object type, the language lists it for array result
        // sets, and the unit carries the multi-result-set issue.
        if (codeUnit.Source?.ObjectType is not { } objectType
            || languageFactory?.ArrayResultSetObjectTypes.Contains(objectType) != true
            || codeUnit.Issues?.Any(issue => MultipleResultSetsIssueCode.Equals(issue?.Code, StringComparison.OrdinalIgnoreCase)) != true)
        {
            return 0;
        }

        // Result sets are counted from the converted file, while table-valued classification reads
        // the source file.
        var convertedFile = codeUnit.Files?.Converted?.Path;
        if (string.IsNullOrEmpty(convertedFile))
        {
            return 0;
        }

        var convertedFilePath = Path.IsPathRooted(convertedFile) || string.IsNullOrEmpty(projectPath)
            ? convertedFile
            : Path.Combine(projectPath, convertedFile);
        try
        {
            return languageFactory!.CountArrayResultSets(readAllText(convertedFilePath));
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            // Silently defaulting to zero result sets would generate a harness
            // that drops valid cursor result sets, so the run must not continue.
            var message =
                $"Could not read the converted file {convertedFilePath} of {codeUnit.Source?.Name}, which "
                + $"{MultipleResultSetsIssueCode} says returns several result sets, to count them: {ex.Message}";
            logger.Error(message, ex);
            throw new IOException(message, ex);
        }
    }

    private int LoadBteqScripts(IEnumerable<CodeUnit> codeUnits)
    {
        int loaded = 0;
        // BTEQ scripts are registered in parallel like code units, with the same concurrency needs
        // on the shared scopes.
        Parallel.ForEach(codeUnits, codeUnit =>
        {
            if (codeUnit.Source == null)
            {
                return;
            }

            var filePath = codeUnit.Files?.Source?.Path;
            var name = codeUnit.Source.Name;
            // A script with no name takes its file name without extension, so script.bteq
            // registers as script.
            if (string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(filePath))
            {
                name = Path.GetFileNameWithoutExtension(filePath);
            }

            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            // Unlike code units, scripts are counted only after a usable name is found.
            Interlocked.Increment(ref loaded);

            var schema = codeUnit.Source.Schema;
            var database = codeUnit.Source.Database;
            var scriptScope = this.codeUnitScope!;
            if (!string.IsNullOrEmpty(database))
            {
                scriptScope = (CodeUnitScope)scriptScope.GetOrAddSymbol(this.sqlSymbolKeyFactory!.CreateKey(database));
            }

            if (!string.IsNullOrEmpty(schema))
            {
                scriptScope = (CodeUnitScope)scriptScope.GetOrAddSymbol(this.sqlSymbolKeyFactory!.CreateKey(schema));
            }

            scriptScope.AddBteqScript(
                codeUnit,
                this.sqlSymbolKeyFactory!,
                name,
                filePath,
                codeUnit.ScriptBindings is { Count: > 0 } ? codeUnit.ScriptBindings : null,
                codeUnit.ScriptMetadata?.IO is { Count: > 0 } ? codeUnit.ScriptMetadata.IO : null,
                codeUnit.Files?.Artifacts?.Path);
        });
        telemetry.TrackMetric("bteqRegistration.count", loaded, new Dictionary<string, string>());
        return loaded;
    }

    /// <inheritdoc />
    public ICodeUnitTest? FindBySymbolKey(Miberia.Common.SymbolTable.Interfaces.ISymbolKey? symbolKey)
    {
        if (symbolKey is null || this.codeUnitScope is null)
        {
            return null;
        }

        // Any symbol that is not a code unit test resolves to null rather than throwing.
        return new CodeUnitResolver(this.codeUnitScope).GetSymbol(symbolKey) as ICodeUnitTest;
    }

    /// <inheritdoc />
    public IEnumerable<ICodeUnitTest> EnumerateTests()
    {
        return this.codeUnitScope?.EnumerateCodeUnitTests() ?? [];
    }

    /// <inheritdoc />
    public IReadOnlySet<string> GetFunctionNames()
    {
        return CollectNames(ObjectType.FUNCTION);
    }

    /// <inheritdoc />
    public IReadOnlySet<string> GetProcedureNames()
    {
        return CollectNames(ObjectType.PROCEDURE);
    }

    /// <inheritdoc />
    public IReadOnlySet<string> GetProcedureCallNames()
    {
        // Call names come from the language factory, so this set can hold spellings other than the
        // plain scope names.
        return EnumerateTests()
            .OfType<CodeUnitWithSignatureTest>()
            .Where(test => test.CallShape.ObjectType == ObjectType.PROCEDURE)
            .SelectMany(procedure => this.languageFactory!.GetCallNames(procedure))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
    }

    private IReadOnlySet<string> CollectNames(ObjectType objectType)
    {
        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var test in EnumerateTests())
        {
            if (test is CodeUnitWithSignatureTest signed && signed.CallShape.ObjectType == objectType)
            {
                names.Add(test.ScopeName);
            }
        }

        return names;
    }

    /// <inheritdoc />
    public IEnumerable<CodeUnit> EnumerateEtlUnits()
    {
        return etlUnits;
    }

    /// <inheritdoc />
    public CodeUnit? GetById(string id)
    {
        if (registry is null)
        {
            return null;
        }

        try
        {
            return registry.GetById(id);
        }
        catch (ScaiException ex) when (ex.ErrorCode == 1003)
        {
            return null;
        }
        catch (Exception ex)
        {
            logger.Error($"Unexpected error looking up code unit {id}", ex);
            return null;
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
        if (disposed)
        {
            return;
        }

        if (disposing)
        {
            // Every retained resource is released by resetting to the unloaded state.
            ResetLoadedState();
        }

        disposed = true;
    }

    private void ResetLoadedState()
    {
        // The fields are cleared before disposing, so a dispose that throws still leaves the
        // service in the unloaded state.
        var loadedRegistry = registry;
        registry = null;
        codeUnitScope = null;
        etlUnits = [];
        loadedRegistry?.Dispose();
    }

    /// <summary>
    /// A missing or unknown direction maps to In.
    /// </summary>
    private static ParameterModeKind MapDirection(ArgumentsDirection? direction) =>
        direction switch
        {
            ArgumentsDirection.Output => ParameterModeKind.Out,
            ArgumentsDirection.InOutput => ParameterModeKind.InOut,
            _ => ParameterModeKind.In
        };

    private static bool IsCursorType(string? type)
    {
        return type is not null
            && (type.Equals("REFCURSOR", StringComparison.OrdinalIgnoreCase)
                || type.Equals("CURSOR", StringComparison.OrdinalIgnoreCase)
                || type.Equals("SYS_REFCURSOR", StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Realigns target names with the source declaration order. When the target
    /// names hold exactly the source names (ignoring a leading <c>@</c> and case),
    /// each once, but in a different order, they are reordered to follow the
    /// source names. Any other list of target names is returned unchanged.
    /// </summary>
    internal static IReadOnlyList<string> RepairTargetNamePairing(
        IReadOnlyList<string> sourceNames, IReadOnlyList<string> targetNames)
    {
        // Lists of different length, or empty ones, cannot be paired up and are returned as they
        // are.
        if (sourceNames.Count == 0 || sourceNames.Count != targetNames.Count)
        {
            return targetNames;
        }

        if (sourceNames.Any(string.IsNullOrWhiteSpace) || targetNames.Any(string.IsNullOrWhiteSpace))
        {
            return targetNames;
        }

        var sourceNormalized = sourceNames.Select(NormalizeParameterName).ToList();
        var targetNormalized = targetNames.Select(NormalizeParameterName).ToList();

        // Already in the source order: the original list is returned, keeping its exact spelling.
        if (sourceNormalized.SequenceEqual(targetNormalized, StringComparer.Ordinal))
        {
            return targetNames;
        }

        // Only names that each appear once can be realigned unambiguously.
        if (targetNormalized.Distinct(StringComparer.Ordinal).Count() != targetNormalized.Count)
        {
            return targetNames;
        }

        // Both lists must hold the same set of names; example: source (@a, @b) and target (B, A)
        // become (A, B).
        if (!sourceNormalized.OrderBy(name => name, StringComparer.Ordinal)
                .SequenceEqual(targetNormalized.OrderBy(name => name, StringComparer.Ordinal), StringComparer.Ordinal))
        {
            return targetNames;
        }

        var targetByName = targetNormalized
            .Select((name, index) => (Name: name, TargetName: targetNames[index]))
            .ToDictionary(entry => entry.Name, entry => entry.TargetName, StringComparer.Ordinal);
        // The original target spellings are returned, only their order changes.
        return sourceNormalized.Select(name => targetByName[name]).ToList();
    }

    private static string NormalizeParameterName(string name) => (name ?? string.Empty).TrimStart('@').ToUpperInvariant();
}
