/*
 * Converts SQL text that may contain $$Name or $Name variable tokens into rendered output. A body
 * made of one lone token skips parsing and is rendered directly. Any other body has its tokens
 * swapped for indexed SCPLACEHOLDERiVAR names, gets its bracket quoting normalized, and is parsed
 * and transformed by an injected SQL processor. The placeholders are then restored as Jinja
 * expressions or as the original tokens. IdentifySources and IdentifyHookBody stop at an
 * intermediate SourceIdentificationResult, which MigrateToJinjaBody or MigrateToScriptingBody
 * later finishes; the Migrate overloads do both steps at once through MigrateInternal. Parse or
 * transform failures are logged as warnings and fall back to unparsed SQL instead of throwing.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using System.Text.RegularExpressions;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

/// <summary>
/// Informatica PowerCenter SQL value migrator.
/// Converts $$VarName / $VarName tokens in SQL text to SCPLACEHOLDERiVAR before AST parsing,
/// then converts them back to Jinja expressions in the output.
/// </summary>
[Export(typeof(IInfPcSqlValueMigrator))]
public class InfPcSqlValueMigrator : IInfPcSqlValueMigrator
{
    /// <summary>
    /// Default processor, used whenever no explicit dialect is passed; it is also the source of the
    /// language name written to every warning log.
    /// </summary>
    private readonly IEtlSqlProcessor sqlProcessor;
    /// <summary>
    /// Used only by IdentifySources, and only when a dialect is supplied.
    /// </summary>
    private readonly IMultiDialectEtlSqlProcessor multiDialectSqlProcessor;
    private readonly ILogger logger;

    /// <summary>
    /// Matches a body that is nothing but one variable token with optional surrounding whitespace;
    /// for example "  $$Region " gives group 1 "Region", while "$$Region AND x" fails and takes the
    /// full parse path.
    /// </summary>
    private static readonly Regex SingleVariableRegex = new(@"^\s*\$\$?(\w+)\s*$", RegexOptions.Compiled);
    /// <summary>
    /// Prefix for single-variable results; MigrateToScriptingBody also falls back to it when no
    /// prefix was recorded.
    /// </summary>
    private const string MappingVarPrefix = "$$";

    [ImportingConstructor]
    public InfPcSqlValueMigrator(IEtlSqlProcessor sqlProcessor,
        IMultiDialectEtlSqlProcessor multiDialectSqlProcessor,
        ILogger logger)
    {
        this.sqlProcessor = sqlProcessor;
        this.multiDialectSqlProcessor = multiDialectSqlProcessor;
        this.logger = logger;
    }

    /// <summary>
    /// Migrates a raw SQL value from the InfPC parser that may contain $$VarName, $VarName, or bind variable tokens.
    /// </summary>
    public string Migrate(string rawSql, string fileName, string lineageComponentName = null,
        IReadOnlyList<EtlVariableDefinition> variableDefinitions = null, string currentScopeName = null)
    {
        // Both Migrate overloads discard the issue list and return only the SQL text produced by
        // MigrateInternal.
        return MigrateInternal(rawSql, fileName, null, lineageComponentName, variableDefinitions, currentScopeName).SqlText;
    }

    /// <summary>
    /// Migrates a raw SQL value with optional NORVEVEX comments and returns SQL text only.
    /// </summary>
    public string Migrate(string rawSql, string fileName, IReadOnlyList<string> norvevexComments,
        string lineageComponentName = null, IReadOnlyList<EtlVariableDefinition> variableDefinitions = null,
        string currentScopeName = null)
    {
        return MigrateInternal(rawSql, fileName, norvevexComments, lineageComponentName, variableDefinitions, currentScopeName).SqlText;
    }

    /// <inheritdoc />
    public (string SqlText, IReadOnlyList<(IssueName IssueName, object[] Params)> Ewis) MigrateWithIssues(
        string rawSql, string fileName, string lineageComponentName = null,
        IReadOnlyList<EtlVariableDefinition> variableDefinitions = null, string currentScopeName = null)
    {
        return MigrateInternal(rawSql, fileName, null, lineageComponentName, variableDefinitions, currentScopeName);
    }

    /// <inheritdoc />
    public (string SqlText, IReadOnlyList<(IssueName IssueName, object[] Params)> Ewis) MigrateWithIssues(
        string rawSql, string fileName, string lineageComponentName,
        IReadOnlyList<EtlVariableDefinition> variableDefinitions, string currentScopeName,
        IReadOnlyDictionary<string, SqlType> knownLobColumnTypes)
    {
        // Passing known LOB column types makes MigrateInternal call the processor overload that
        // accepts them.
        return MigrateInternal(rawSql, fileName, null, lineageComponentName, variableDefinitions, currentScopeName, knownLobColumnTypes);
    }

    /// <inheritdoc />
    public (string SqlText, IReadOnlySet<string> IdentifiedSources, IReadOnlyList<(IssueName IssueName, object[] Params)> Ewis)
        MigrateWithSources(string rawSql, string fileName, Func<string, string> sourceNameSanitizer,
            IReadOnlyList<string> norvevexComments = null, string lineageComponentName = null,
            IReadOnlyList<EtlVariableDefinition> variableDefinitions = null, string currentScopeName = null,
            Func<global::Zenletia.Common.AST.ICompound, global::Zenletia.Common.AST.ICompound> astTransform = null)
    {
        // Identifies sources first, then renders the Jinja body from that same result, so the SQL
        // is parsed only once.
        var id = IdentifySources(rawSql, fileName, sourceNameSanitizer, norvevexComments, lineageComponentName,
            astTransform, null, null, variableDefinitions, currentScopeName);
        return (MigrateToJinjaBody(id, variableDefinitions, currentScopeName), id.IdentifiedSources, id.Ewis);
    }

    /// <inheritdoc />
    public SourceIdentificationResult IdentifySources(string rawSql, string fileName,
        Func<string, string> sourceNameSanitizer,
        IReadOnlyList<string> norvevexComments = null, string lineageComponentName = null,
        Func<global::Zenletia.Common.AST.ICompound, global::Zenletia.Common.AST.ICompound> astTransform = null,
        SourceLanguage? dialect = null, Func<string, string> sourceOriginResolver = null)
        => IdentifySources(rawSql, fileName, sourceNameSanitizer, norvevexComments, lineageComponentName,
            astTransform, dialect, sourceOriginResolver, variableDefinitions: null, currentScopeName: null);

    /// <inheritdoc />
    public SourceIdentificationResult IdentifySources(string rawSql, string fileName,
        Func<string, string> sourceNameSanitizer,
        IReadOnlyList<string> norvevexComments, string lineageComponentName,
        Func<global::Zenletia.Common.AST.ICompound, global::Zenletia.Common.AST.ICompound> astTransform,
        SourceLanguage? dialect, Func<string, string> sourceOriginResolver,
        IReadOnlyList<EtlVariableDefinition> variableDefinitions, string currentScopeName)
    {
        // An empty input yields an empty result with no parse attempt.
        if (string.IsNullOrEmpty(rawSql))
            return new SourceIdentificationResult();

        // A lone-token body is not parsed, so no sources, AST or issues are reported for it; the
        // comments are kept and emitted later by MigrateToJinjaBody or MigrateToScriptingBody.
        var match = SingleVariableRegex.Match(rawSql);
        if (match.Success)
            return new SourceIdentificationResult
            {
                SingleVariableName = match.Groups[1].Value,
                SingleVariablePrefix = ExtractVariablePrefix(match.Value),
                SingleVariableNorvevexComments = norvevexComments
            };

        // Tokens are replaced before bracket normalization and parsing, so neither step sees a "$"
        // token; the i-th token becomes SCPLACEHOLDERiVAR and the mapping records how each
        // placeholder resolves for the current scope.
        var (substitutedSql, variableTokens) = SqlPlaceholderUtils.SubstituteVariableTokens(rawSql);
        var placeholderMapping = SqlPlaceholderUtils.BuildPlaceholderMapping(
            variableTokens, variableDefinitions, currentScopeName);
        // The "?? substitutedSql" keeps the substituted text when the normalizer returns null.
        substitutedSql = Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers.InfPcSqlServerIdentifierNormalizer
            .NormalizeBracketQuoting(substitutedSql) ?? substitutedSql;

        try
        {
            AstSourceBuilder astSourceBuilder;
            IEnumerable<(IssueName IssueName, object[] Params)> ewis;

            // A supplied dialect selects the multi-dialect processor; otherwise the default
            // processor parses the SQL.
            if (dialect != null)
            {
                (astSourceBuilder, ewis) = multiDialectSqlProcessor.TransformSqlQuery(
                    substitutedSql, fileName, dialect.Value, implicitLineageContext: lineageComponentName,
                    etlVariablePlaceholderMapping: placeholderMapping);
            }
            else
            {
                (astSourceBuilder, ewis) = sqlProcessor.TransformSqlQuery(substitutedSql, fileName,
                    implicitLineageContext: lineageComponentName,
                    etlVariablePlaceholderMapping: placeholderMapping);
            }

            // Collect the names of table sources built from variables while table references are rewritten.
            var variableSourceNames = new List<string>();
            // Rewrites table references and also reports whether any variable token survived the
            // rewrite; placeholder names are passed as excluded names, so they are built by the
            // callback below rather than treated as ordinary tables.
            var (processedSqlTextReader, foundSources, hasLeftoverVariableToken) =
                BaseEtlElementTranslator.RewriteTableReferences(astSourceBuilder, sourceNameSanitizer,
                    (tbl, simpleName) =>
                    {
                        // A table with no options whose name is not a placeholder is given a
                        // correlation name equal to its simple name; for example a bare "orders"
                        // reference gets "orders" as its alias. Every other table keeps its
                        // existing options.
                        if (tbl.Options.IsEmpty && !placeholderMapping.ContainsKey(simpleName))
                            return [SqlEmit.Instance.AsCorrelationName(true, SqlEmit.Instance.SimpleName(simpleName))];
                        return tbl.Options.ToArray();
                    },
                    placeholderMapping.Keys.ToHashSet(StringComparer.OrdinalIgnoreCase),
                    buildSourceForExcludedName: (factor, simpleName) =>
                    {
                        // A variable-built source name is recorded only when both the built table
                        // function and its sanitized name are non-null.
                        var (func, fullySanitized) = BaseEtlElementTranslator.TryBuildVariableTableSource(factor, simpleName, placeholderMapping);
                        if (func != null && fullySanitized != null)
                            variableSourceNames.Add(fullySanitized);
                        return func;
                    },
                    sourceOriginResolver: sourceOriginResolver);

            // Runs after the table rewrite and before comment attachment; the result is cast to
            // Compound, so a transform that returns another ICompound throws and lands in the
            // catch below.
            if (astTransform != null)
                astSourceBuilder.Root = (Compound)astTransform(astSourceBuilder.Root);

            if (norvevexComments is { Count: > 0 })
                AttachNorvevexCommentsToAst(astSourceBuilder, norvevexComments);

            // IN-predicate wrapping is needed only when placeholders exist.
            if (variableTokens.Count > 0)
                WrapPlaceholderInPredicateOperands(astSourceBuilder);

            // The formatter renders the AST here, while the hook and MigrateInternal paths use
            // SqlPlaceholderUtils.AstToString.
            var resultSql = DbtSqlFormatter.FormatSqlQuery(astSourceBuilder.Root);

            if (variableTokens.Count > 0)
            {
                // Both comment clean-ups run only when the body had variable tokens; the token
                // count tells RemovePlaceholderNorvevexComments how many placeholders to look for.
                resultSql = StripRegisteredObjectsFromNorvevex0007(resultSql, foundSources);
                resultSql = SqlPlaceholderUtils.RemovePlaceholderNorvevexComments(resultSql, variableTokens.Count);
            }

            // Issues raised about the placeholders are filtered by token count, and a leftover
            // token from the table rewrite adds issue 0008 with no parameters.
            var filteredEwis = SqlPlaceholderUtils.FilterPlaceholderEwis(ewis, variableTokens.Count).ToList();
            if (hasLeftoverVariableToken)
                filteredEwis.Add((IssueName._0008, []));

            return new SourceIdentificationResult
            {
                BodyWithVariablePlaceholders = resultSql,
                BodyAst = astSourceBuilder.Root,
                IdentifiedSources = foundSources,
                VariableTokens = variableTokens,
                VariableSourceNames = variableSourceNames,
                Ewis = filteredEwis,
            };
        }
        catch (Exception ex)
        {
            // The fallback keeps the placeholder SQL and its tokens, so MigrateToJinjaBody can
            // still restore the variables, but it carries no AST, no sources and no issues.
            logger.LogWarning(ex, "Failed to migrate SQL value with source extraction. Returning placeholder SQL with an empty source set. Language: {LanguageName}", [dialect?.ToString() ?? sqlProcessor.CurrentLanguageName]);
            return new SourceIdentificationResult { BodyWithVariablePlaceholders = substitutedSql, VariableTokens = variableTokens };
        }
    }

    /// <inheritdoc />
    public SourceIdentificationResult IdentifyHookBody(string rawSql, string fileName, string lineageComponentName = null)
        => IdentifyHookBody(rawSql, fileName, lineageComponentName, null, null);

    /// <inheritdoc />
    public SourceIdentificationResult IdentifyHookBody(string rawSql, string fileName, string lineageComponentName,
        IReadOnlyList<EtlVariableDefinition> variableDefinitions, string currentScopeName)
    {
        // Hook bodies follow the same lone-token and placeholder steps as IdentifySources, but
        // they never rewrite table references and never use a dialect-specific processor.
        if (string.IsNullOrEmpty(rawSql))
            return new SourceIdentificationResult();

        var match = SingleVariableRegex.Match(rawSql);
        if (match.Success)
            return new SourceIdentificationResult
            {
                SingleVariableName = match.Groups[1].Value,
                SingleVariablePrefix = ExtractVariablePrefix(match.Value)
            };

        var (substitutedSql, variableTokens) = SqlPlaceholderUtils.SubstituteVariableTokens(rawSql);
        var placeholderMapping = SqlPlaceholderUtils.BuildPlaceholderMapping(
            variableTokens, variableDefinitions, currentScopeName);
        substitutedSql = Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers.InfPcSqlServerIdentifierNormalizer
            .NormalizeBracketQuoting(substitutedSql) ?? substitutedSql;

        try
        {
            // The default processor always parses hook bodies.
            var (astSourceBuilder, ewis) = sqlProcessor.TransformSqlQuery(
                substitutedSql, fileName, implicitLineageContext: lineageComponentName,
                etlVariablePlaceholderMapping: placeholderMapping);

            var resultSql = SqlPlaceholderUtils.AstToString(astSourceBuilder);

            if (variableTokens.Count > 0)
                resultSql = SqlPlaceholderUtils.RemovePlaceholderNorvevexComments(resultSql, variableTokens.Count);

            // The statement list drives the two flags below; for example a body with two top-level
            // statements gets IsMultiStatement true and a null ReturnsResultSet.
            var topLevelStatements = ExtractTopLevelStatements(astSourceBuilder);

            return new SourceIdentificationResult
            {
                BodyWithVariablePlaceholders = resultSql,
                VariableTokens = variableTokens,
                Ewis = SqlPlaceholderUtils.FilterPlaceholderEwis(ewis, variableTokens.Count),
                IsMultiStatement = topLevelStatements.Count > 1,
                ReturnsResultSet = ReturnsResultSet(topLevelStatements),
            };
        }
        catch (Exception ex)
        {
            // Unlike IdentifySources, this fallback returns the raw SQL with no tokens, so it
            // contains no placeholders to restore.
            logger.LogWarning(ex, "Failed to migrate SQL hook value. Returning raw SQL. Language: {LanguageName}",
                [sqlProcessor.CurrentLanguageName]);
            return new SourceIdentificationResult { BodyWithVariablePlaceholders = rawSql };
        }
    }

    /// <summary>
    /// The statements directly inside the parsed script, or the root itself when it is a single
    /// bare statement. Empty statements are excluded.
    /// </summary>
    private static IReadOnlyList<ISqlStatement> ExtractTopLevelStatements(AstSourceBuilder result)
    {
        // A null builder or a null root falls through to the empty list.
        if (result?.Root is not IScriptUnit scriptUnit)
        {
            // A bare statement is parsed as the statement itself, not a one-statement script.
            return result?.Root is ISqlStatement single ? [single] : [];
        }

        // Only terminated script statements that wrap an ISqlStatement are counted, and an
        // SfEmptyQuery counts toward neither IsMultiStatement nor ReturnsResultSet.
        return scriptUnit
            .GetStatements()
            .OfType<IScriptStatWithTermination>()
            .Select(stat => stat.GetStat())
            .OfType<ISqlStatement>()
            .Where(stmt => stmt is not SfEmptyQuery)
            .ToList();
    }

    /// <summary>
    /// Whether the hook body produces a result set, judging by its single top-level statement. Null
    /// when there is not exactly one statement, so the caller can fall back to a conservative default.
    /// </summary>
    private static bool? ReturnsResultSet(IReadOnlyList<ISqlStatement> topLevelStatements)
    {
        // A count of zero or more than one returns null, not false.
        if (topLevelStatements.Count != 1)
            return null;

        var statement = topLevelStatements[0];
        // Nested WITH wrappers are unwrapped until the inner statement is reached; for example
        // "WITH a AS (...) SELECT * FROM a" is judged by its SELECT.
        while (statement is SqlWithCte withCte)
            statement = withCte.Statement;

        // True only when the innermost statement is an ISqlQuery, false for any other statement
        // kind.
        return statement is ISqlQuery;
    }

    /// <inheritdoc />
    public string MigrateToJinjaBody(SourceIdentificationResult identification,
        IReadOnlyList<EtlVariableDefinition> variableDefinitions = null, string currentScopeName = null)
    {
        // Throws ArgumentNullException for a null result. The single-variable case is checked
        // first, so such a result never reaches placeholder replacement.
        ArgumentNullException.ThrowIfNull(identification);
        // A single-variable body renders the variable token alone; any NORVEVEX comments go first, each
        // on its own line with a "--" prefix.
        if (identification.SingleVariableName != null)
        {
            // The variable name is rendered against the same definitions and scope that were used
            // when the placeholder mapping was built.
            var rendered = SqlPlaceholderUtils.RenderVariableToken(
                identification.SingleVariableName, variableDefinitions, currentScopeName);
            if (identification.SingleVariableNorvevexComments is { Count: > 0 })
                return string.Join("\n", identification.SingleVariableNorvevexComments.Select(c => "--" + c))
                       + "\n" + rendered;
            return rendered;
        }

        // A result with neither a single variable nor a body, such as the one returned for empty
        // input, yields null.
        if (identification.BodyWithVariablePlaceholders is null)
            return null;

        // Whitespace is trimmed first and then every trailing semicolon is removed; for example
        // "SELECT 1;;\n" becomes "SELECT 1".
        return SqlPlaceholderUtils.ReplacePlaceholdersWithJinja(
            identification.BodyWithVariablePlaceholders, identification.VariableTokens,
            variableDefinitions, currentScopeName)
            .Trim().TrimEnd(';');
    }

    /// <inheritdoc />
    public string MigrateToScriptingBody(SourceIdentificationResult identification)
    {
        ArgumentNullException.ThrowIfNull(identification);
        if (identification.SingleVariableName != null)
        {
            // The recorded prefix keeps "$Name" and "$$Name" distinct; a result with no recorded
            // prefix gets "$$".
            var plain = (identification.SingleVariablePrefix ?? MappingVarPrefix)
                        + identification.SingleVariableName;
            if (identification.SingleVariableNorvevexComments is { Count: > 0 })
                return string.Join("\n", identification.SingleVariableNorvevexComments.Select(c => "--" + c))
                       + "\n" + plain;
            return plain;
        }
        if (identification.BodyWithVariablePlaceholders is null)
            return null;

        // Unlike MigrateToJinjaBody, this output is neither trimmed nor stripped of its trailing
        // semicolon.
        var sql = identification.BodyWithVariablePlaceholders;
        // The i-th placeholder is replaced with Item1 of the i-th token. "SCPLACEHOLDER1VAR"
        // cannot match inside "SCPLACEHOLDER10VAR" because "V" must follow the digits, and the
        // case-insensitive match also replaces a lower-cased "scplaceholder0var".
        for (int i = 0; i < identification.VariableTokens.Count; i++)
        {
            var placeholder = $"SCPLACEHOLDER{i}VAR";
            sql = sql.Replace(placeholder, identification.VariableTokens[i].Item1,
                              StringComparison.OrdinalIgnoreCase);
        }
        return sql;
    }

    /// <summary>
    /// Receives the whole match, which is the whole input because the pattern is anchored.
    /// </summary>
    private static string ExtractVariablePrefix(string matchedToken)
    {
        // Leading whitespace is skipped before checking for "$$", so "  $$X" gives "$$" and "$X"
        // gives "$".
        var trimmed = matchedToken.TrimStart();
        return trimmed.StartsWith(MappingVarPrefix, StringComparison.Ordinal) ? MappingVarPrefix : "$";
    }

    /// <summary>Strips NORVEVEX comments from clause-level 0007 comments for objects that were registered as sources.</summary>
    private static string StripRegisteredObjectsFromNorvevex0007(string sqlText, IReadOnlySet<string> identifiedSources)
    {
        // With no identified sources nothing can be filtered, so the text is returned without
        // running the regex.
        if (identifiedSources.Count == 0) return sqlText;
        return SqlPlaceholderUtils.NorvevexPlaceholderRegex.Replace(sqlText, match =>
        {
            // An object is dropped when the last dot-separated part of its name is a registered
            // source; for example "db.sch.orders" is compared as "orders". The remaining objects
            // are then written back as a 0007 comment line.
            var filtered = SqlPlaceholderUtils.FilterRealObjects(
                match.Groups[1].Value,
                name => !identifiedSources.Contains(name.Split('.').Last()));
            return SqlPlaceholderUtils.Norvevex0007CommentLine(filtered);
        });
    }

    /// <summary>
    /// Wraps a bare placeholder identifier (SCPLACEHOLDERiVAR) used as the value of an IN predicate
    /// in parentheses, so that "x IN {{ hook_variable('$$Var') }}" becomes
    /// "x IN ({{ hook_variable('$$Var') }})" and the resulting SQL is valid.
    /// </summary>
    private static void WrapPlaceholderInPredicateOperands(AstSourceBuilder astSourceBuilder)
    {
        // A missing builder or root leaves the AST unchanged.
        if (astSourceBuilder?.Root == null) return;

        var sql = SqlEmit.Instance;

        var root = astSourceBuilder.Root;
        // Only IN predicates whose value is a bare name matching the placeholder pattern are
        // rebuilt, with the value parenthesized and the NOT keyword carried over; every other
        // predicate is returned as it is.
        new ReplaceSearcher
        {
            Spec = RSpec<ReplaceState>.New<SqlInPredicate, SqlInPredicate>(inPredicate =>
                inPredicate.InPredicateValue is SqlExprName exprName
                && exprName.GetName() is { } n
                && SqlPlaceholderUtils.PlaceholderSplitRegex.IsMatch(n)
                    ? sql.InPredicate(
                        inPredicate.RowValuePredicand,
                        sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(inPredicate.InPredicateValue)),
                        (SqlNotKeywordBase)inPredicate.Not)
                    : inPredicate)
        }.Execute(ref root);
        // Execute may replace the root through the ref parameter, so the builder must be given the
        // new root.
        astSourceBuilder.Root = root;
    }

    /// <summary>
    /// Attaches NORVEVEX comments to the first top-level SQL statement in the AST.
    /// This preserves comments from the IFPC parser so they appear in the translated output.
    /// </summary>
    private static void AttachNorvevexCommentsToAst(AstSourceBuilder astSourceBuilder, IReadOnlyList<string> norvevexComments)
    {
        if (astSourceBuilder?.Root == null)
            return;

        var root = astSourceBuilder.Root;
        // The flag makes only the first statement handed to the callback receive the comments,
        // even when statements are nested or several exist.
        var attached = false;
        new ReplaceSearcher
        {
            Spec = RSpec<ReplaceState>.New<ISqlStatement, ISqlStatement>(statement =>
            {
                if (attached)
                    return statement;

                attached = true;
                return statement.ApplyToComments(c =>
                {
                    // Inserting at increasing indexes keeps the comments in their given order and
                    // ahead of any comments the statement already had.
                    var insertIndex = 0;
                    foreach (var norvevexComment in norvevexComments)
                    {
                        c.Insert(insertIndex++, SqlEmit.Instance.LineComment(norvevexComment));
                    }
                });
            })
        }.Execute(ref root);
        astSourceBuilder.Root = root;
    }

    /// <summary>
    /// One-step migration used by Migrate and MigrateWithIssues: it returns the final Jinja SQL and
    /// the filtered issues, not an intermediate result.
    /// </summary>
    private (string SqlText, IReadOnlyList<(IssueName IssueName, object[] Params)> Ewis) MigrateInternal(
        string rawSql, string fileName,
        IReadOnlyList<string> norvevexComments,
        string lineageComponentName,
        IReadOnlyList<EtlVariableDefinition> variableDefinitions,
        string currentScopeName,
        IReadOnlyDictionary<string, SqlType> knownLobColumnTypes = null)
    {
        // An empty input returns null text and no issues.
        if (string.IsNullOrEmpty(rawSql))
            return (null, []);

        // Single-variable optimization
        var match = SingleVariableRegex.Match(rawSql);
        if (match.Success)
        {
            var varName = match.Groups[1].Value;
            // The lone-token shortcut renders the variable directly, with any comments prefixed by
            // "--" on lines above it, and reports no issues.
            var rendered = SqlPlaceholderUtils.RenderVariableToken(varName, variableDefinitions, currentScopeName);
            if (norvevexComments is { Count: > 0 })
                return (string.Join("\n", norvevexComments.Select(c => "--" + c)) + "\n" + rendered, []);
            return (rendered, []);
        }

        // Convert $$VarName / $VarName to SCPLACEHOLDERiVAR
        var (substitutedSql, variableTokens) = SqlPlaceholderUtils.SubstituteVariableTokens(rawSql);
        // The same definitions and scope are later given to ReplacePlaceholdersWithJinja, so the
        // mapping used during parsing and the final rendering resolve variables the same way.
        var placeholderMapping = SqlPlaceholderUtils.BuildPlaceholderMapping(
            variableTokens, variableDefinitions, currentScopeName);

        // Normalize bracket quoting of identifiers before parsing.
        substitutedSql = Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers.InfPcSqlServerIdentifierNormalizer
            .NormalizeBracketQuoting(substitutedSql) ?? substitutedSql;

        try
        {
            // The LOB-aware processor overload is called only when column types are supplied, and
            // then with a null implicit scope.
            var (astSourceBuilder, ewis) = knownLobColumnTypes == null
                ? sqlProcessor.TransformSqlQuery(
                    substitutedSql, fileName, implicitLineageContext: lineageComponentName,
                    etlVariablePlaceholderMapping: placeholderMapping)
                : sqlProcessor.TransformSqlQuery(
                    substitutedSql, fileName, implicitScope: null, implicitLineageContext: lineageComponentName,
                    etlVariablePlaceholderMapping: placeholderMapping,
                    knownLobColumnTypes: knownLobColumnTypes);

            // Comments are attached before the AST is printed so that they appear in the output
            // text.
            if (norvevexComments is { Count: > 0 })
                AttachNorvevexCommentsToAst(astSourceBuilder, norvevexComments);

            var sqlText = SqlPlaceholderUtils.AstToString(astSourceBuilder);

            // Remove NORVEVEX comments that the SQL parser hoisted into placeholder comments.
            if (variableTokens.Count > 0)
                sqlText = SqlPlaceholderUtils.RemovePlaceholderNorvevexComments(sqlText, variableTokens.Count);

            // Convert SCPLACEHOLDERiVAR back to Jinja expressions
            sqlText = SqlPlaceholderUtils.ReplacePlaceholdersWithJinja(
                sqlText, variableTokens, variableDefinitions, currentScopeName);

            // The text is trimmed and trailing semicolons removed, as in MigrateToJinjaBody, and
            // the issues are filtered by token count.
            return (sqlText.Trim().TrimEnd(';'), SqlPlaceholderUtils.FilterPlaceholderEwis(ewis, variableTokens.Count));
        }
        catch (Exception ex)
        {
            // On failure the untouched raw SQL is returned, still containing its "$" tokens, with
            // no issues.
            logger.LogWarning(ex, "Failed to migrate SQL value. Returning raw SQL. Language: {LanguageName}", [sqlProcessor.CurrentLanguageName]);
            return (rawSql, []);
        }
    }
}
