/*
 * Turns an SSIS source transformation into a dbt staging query and the dbt source entries that
 * query reads from. The public Translate accepts only SsisSourceTransformation and picks a query
 * builder by AccessMode. "3" wraps a SQL-command variable in a CTE, "1" selects from a table named
 * by a variable, and "2" parses and converts the SQL command text. Any other mode selects from the
 * table name or the ingestion landing. In mode "2", '?' markers and expression placeholders become
 * dbt variable calls and redundant identifier delimiters are dropped, and a failed conversion
 * falls back to a replacement statement. Tables found in the converted command become extra
 * sources, and the access mode is recorded in the assessment report.
 */
#nullable enable
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// OLE DB Source translator
/// </summary>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class SsisSourceTranslator : BaseEtlElementTranslator
{
    /// <summary>
    /// Fallback table name, used when there is no TableName, the variable value is empty, or the
    /// last name segment is empty.
    /// </summary>
    private const string DefaultTableName = "table_name";

    /// <summary>
    /// SQL processor used to parse and transform source queries
    /// </summary>
    private readonly IEtlSqlProcessor sqlProcessor;

    ///<inheritdoc/>
    [ImportingConstructor]
    public SsisSourceTranslator(IEtlSqlProcessor sqlProcessor)
    {
        // The processor is only used in the mode "2" path, to parse and convert the SQL command
        // and to name the source language.
        this.sqlProcessor = sqlProcessor;
    }

    ///<inheritdoc/>
    public override string TypeNameToApplyTo => typeof(SsisSourceTransformation).FullName;

    ///<inheritdoc/>
    public override ITranslationResult[] Translate(Transformation transformation, IEtlIrToDbtContext ctx)
    {
        // Any other Transformation type is rejected with an InvalidOperationException that has no
        // message.
        if (transformation is SsisSourceTransformation sourceTransformation)
        {
            return Translate(sourceTransformation, ctx);
        }

        // We just want Ole Db Source transformations
        throw new InvalidOperationException();
    }

    /// <summary>
    /// The result order is fixed: the staging query comes first, then the primary source entry
    /// (except in mode "2"), then one raw source entry per table the converted SQL referenced.
    /// </summary>
    private ITranslationResult[] Translate(
        SsisSourceTransformation sourceTransformation,
        IEtlIrToDbtContext ctx)
    {
        (ICompound query, IReadOnlySet<string> referencedSources, bool isUnsupported) = GetQueryAndSourcesByAccessMode(
            sourceTransformation, ctx);

        // The model name and a fresh, empty metadata object are shared by the staging query built
        // below.
        var modelName = ctx.GetModelName(sourceTransformation);
        var metadata = new DbtArtifactMetadata();
        var stagingQuery = new StagingQueryForDbt(SqlQueryAst: query, modelName, sourceTransformation, metadata);

        // isUnsupported is true only when the mode "2" conversion failed. The staging model then
        // takes the formatted replacement statement, without its trailing semicolon, as its
        // literal contents.
        if (isUnsupported)
        {
            stagingQuery.RawContentsOverride =
                DbtSqlFormatter.StripTrailingSemicolon(DbtSqlFormatter.FormatSqlQuery(query, ctx.Logger));
        }

        // Start with the staging query result (this is the main output of the transformation)
        var results = new List<ITranslationResult>
        {
            stagingQuery
        };

        // SqlCommand sources (AccessMode=2) query their own tables, which are
        // collected as referenced sources; emitting the generic <table_name> source
        // would produce duplicated business sources in those cases.
        if (sourceTransformation.AccessMode != "2")
        {
            // The landing is also used by GetTableAccessQuery, so the source entry here matches
            // the source call in the table-access query.
            var landingIdentity = sourceTransformation.IngestionLanding;
            if (landingIdentity is not null)
            {
                // When the source has a pre-resolved ingestion landing, emit the
                // primary source using the real landing database/schema/table so the
                // generated project does not reference the generic <table_name> placeholder.
                results.Add(new DbtSourceEntry(
                    landingIdentity.Table,
                    group: LandingSourceOrigin,
                    landingIdentity.Database,
                    landingIdentity.Schema,
                    null));
            }
            else
            {
                // Map from the staging query result to dbt source
                results.Add(new DbtSourceEntry(GetSourceTableName(sourceTransformation), group: RawSourceOrigin));
            }
        }

        // Enqueue other sources as DbtSourceEntry entries
        results.AddRange(referencedSources.Select(sourceName => new DbtSourceEntry(sourceName, group: RawSourceOrigin)));
        // Reporting runs after the result list is complete and has no effect on the returned
        // entries.
        ReportAccessMode(sourceTransformation, ctx);
        return results.ToArray();
    }

    /// <summary>
    /// Records the raw AccessMode string under the key "accessMode" for this transformation's Id.
    /// </summary>
    private static void ReportAccessMode(SsisSourceTransformation sourceTransformation, IEtlIrToDbtContext ctx)
    {
        // A null or blank mode is not reported, although the switch still sends it down the
        // table-access path.
        if (string.IsNullOrWhiteSpace(sourceTransformation.AccessMode))
        {
            return;
        }

        ctx.AssessmentReportsServiceForContainer.RegisterAdditionalInfo(
            sourceTransformation.Id,
            "accessMode",
            sourceTransformation.AccessMode);
    }

    /// <summary>
    /// Dispatch on the raw AccessMode string, where null, empty and unknown values all fall to
    /// table access. Mode "2" prefers the expression's SQL template over the plain SqlQuery. Only
    /// mode "2" can return true as the third item, because the other builders are wrapped by
    /// WithoutSqlFallback.
    /// </summary>
    private (ICompound, IReadOnlySet<string>, bool) GetQueryAndSourcesByAccessMode(SsisSourceTransformation sourceTransformation, IEtlIrToDbtContext ctx) =>
        sourceTransformation.AccessMode switch
        {
            "3" => WithoutSqlFallback(GetSqlCommandFromVariableQuery(sourceTransformation, ctx)),
            "2" => TransformSqlCommandQueryToAst(sourceTransformation.SqlCommandExpression?.SqlTemplate
                                                 ?? sourceTransformation.SqlQuery, sourceTransformation, ctx),
            "1" => WithoutSqlFallback(GetVariableTableQuery(sourceTransformation, ctx)),
            _ => WithoutSqlFallback(GetTableAccessQuery(sourceTransformation, ctx)),
        };

    /// <summary>
    /// Normalizes the <c>(query, sources)</c> pair produced by the AST helpers
    /// (<see cref="GetSqlCommandFromVariableQuery"/>, <see cref="GetVariableTableQuery"/>,
    /// <see cref="GetTableAccessQuery"/>) into the 3-tuple shape consumed by
    /// <c>Translate(...)</c>. Those helpers never emit an unsupported fallback — they
    /// construct the query AST directly — so the trailing flag is always <c>false</c>.
    /// </summary>
    private static (ICompound, IReadOnlySet<string>, bool) WithoutSqlFallback((ICompound, IReadOnlySet<string>) pair) =>
        (pair.Item1, pair.Item2, false);


    /// <summary>
    /// Mode "3": without a variable reference this behaves like table access. Otherwise the query
    /// selects from a CTE whose body is the dbt reference to the variable holding the SQL command,
    /// and it reports no referenced sources.
    /// </summary>
    private (ICompound, IReadOnlySet<string>) GetSqlCommandFromVariableQuery(SsisSourceTransformation sourceTransformation, IEtlIrToDbtContext ctx)
    {
        if (sourceTransformation.SqlCommandVariableReference is null)
        {
            return GetTableAccessQuery(sourceTransformation, ctx);
        }

        // The variable becomes a dbt variable expression, so the command text is resolved when dbt
        // renders the model rather than at translation time.
        var variableReference = DbtUtils.CreateDbtVariableReference(sourceTransformation.SqlCommandVariableReference);

        // SELECT @variable
        var selectBody = Sql.SelectBody(startOptions: null, new SqlExpr[] { variableReference });
        var selectStmt = Sql.Select(selectBody, null, null, null);

        // WITH __source_data__ AS (SELECT @variable)
        // SELECT <columns>
        // FROM __source_data__
        var cteStatement = Sql.CommonTableExpression(
            Sql.SimpleName(SourceDataName),
            selectStmt,
            null,
            null,
            true);
        var tableRef = Sql.TableOrQueryFactor(Sql.SimpleName(SourceDataName));
        var columns = GetSelectColumns(sourceTransformation);
        // Use output column aliases if present, otherwise star
        var fromClause = Sql.FromClause(true, new SqlFromElement[] { tableRef });
        var selectBody2 = Sql.SelectBody(startOptions: null, columns, new[] { fromClause });
        var cteQuery = Sql.Select(selectBody2, null, null, null);
        // The single CTE element is wrapped in a comma-separated sequence, as the WITH clause
        // expects.
        var result = Sql.WithCte(cteQuery, null, new SqlWithElement[] { cteStatement }.ToSeq<SqlWithElement, SqlComma>());
        return (result, new HashSet<string>());
    }

    /// <summary>
    /// Mode "1": without a TableNameVariableReference this falls back to table access. Otherwise it
    /// selects the output columns from a source call built from the variable, with no referenced
    /// sources.
    /// </summary>
    private (ICompound, IReadOnlySet<string>) GetVariableTableQuery(SsisSourceTransformation sourceTransformation,
        IEtlIrToDbtContext ctx)
    {
        if (sourceTransformation.TableNameVariableReference is null)
        {
            return GetTableAccessQuery(sourceTransformation, ctx);
        }

        var sourceTableCtfSource =
            CreateSourceCallFromVariable(sourceTransformation.TableNameVariableReference, null, null);
        var columns = GetSelectColumns(sourceTransformation);
        var fromClause = Sql.FromClause(true, new SqlFromElement[] { sourceTableCtfSource });
        var selectBody = Sql.SelectBody(startOptions: null, columns, new[] { fromClause });
        return (Sql.Select(selectBody, null, null, null), new HashSet<string>());
    }

    /// <summary>
    /// Default path: it selects the output columns from a source call on TableName, or on the
    /// default name when TableName is null. A pre-resolved ingestion landing replaces that with the
    /// landing table under the landing origin.
    /// </summary>
    private (ICompound, IReadOnlySet<string>) GetTableAccessQuery(SsisSourceTransformation sourceTransformation,
        IEtlIrToDbtContext ctx)
    {
        // This call is built even when a landing exists, and the landing branch just below then
        // overwrites it.
        var sourceTableCtfSource = CreateSourceCall(sourceTransformation.TableName ?? DefaultTableName, null, null);
        if (sourceTransformation.IngestionLanding is { } ingestionLanding)
        {
            sourceTableCtfSource = CreateSourceCall(
                ingestionLanding.Table,
                sourceOrigin: LandingSourceOrigin);
        }

        var columns = GetSelectColumns(sourceTransformation);
        var fromClause = Sql.FromClause(true, new SqlFromElement[] { sourceTableCtfSource });
        var selectBody = Sql.SelectBody(startOptions: null, columns, new[] { fromClause });
        return (Sql.Select(selectBody, null, null, null), new HashSet<string>());
    }


    /// <summary>
    /// The SELECT list is a single "*" when there are no output columns. Otherwise each output
    /// column is read from its TableColumnReference, or from its Name when that is null, and
    /// aliased to Name. For example, Name CustName with reference CustomerName gives CustomerName
    /// AS CustName.
    /// </summary>
    private SqlExpr[] GetSelectColumns(SsisSourceTransformation sourceTransformation)
    {
        if (!sourceTransformation.OutputColumns.Any())
        {
            return [Sql.SingleNameExpr("*")];
        }

        var columns = sourceTransformation.OutputColumns.Select(outputColumn =>
            Sql.ExprAlias(Sql.SingleNameExpr(Sql.IdentMultipleLines(outputColumn.TableColumnReference ?? outputColumn.Name)),
                Sql.AsClause(Sql.SimpleName(Sql.IdentMultipleLines(outputColumn.Name)),
                    true))).ToArray();
        // The aliases keep the output column names, so downstream models see the names the SSIS
        // outputs used.
        return columns;
    }

    /// <summary>
    /// For mode "1" the table name comes from the variable's current value; an empty value or other
    /// modes fall back to the table name, then to the default table name.
    /// </summary>
    private string GetSourceTableName(SsisSourceTransformation sourceTransformation)
    {
        // Extract the table name from a variable on TableNameVariableReference
        if (sourceTransformation.AccessMode == "1" &&
            sourceTransformation.TableNameVariableReference != null)
        {
            // Uses the variable's current design-time value; a null value becomes null here and
            // falls through to TableName.
            var variableValue = sourceTransformation.TableNameVariableReference.ReferencedVariable.Value?.ToString();
            if (!string.IsNullOrEmpty(variableValue))
            {
                // The value goes through ExtractTableName, so a qualified value gives only its
                // final name part.
                return ExtractTableName(variableValue);
            }
        }

        // Reached for every mode other than "1", and for mode "1" when there is no variable
        // reference or its value is empty.
        return sourceTransformation.TableName ?? DefaultTableName;
    }

    /// <summary>
    /// Also passed as the table-name preprocessor to ReplaceTableReferences, so referenced tables
    /// in mode "2" keep only their last segment too.
    /// </summary>
    private string ExtractTableName(string fullTableName)
    {
        // An empty input gives the default name rather than reaching the split.
        if (string.IsNullOrEmpty(fullTableName))
            return DefaultTableName;

        // Surrounding whitespace is trimmed first and single quotes second. For example, "
        // 'Orders'  " becomes Orders before it is split.
        var segments = SsisNameUtilities
            .SplitQualifiedName(fullTableName.Trim().Trim('\''));

        // The last segment is taken with an index from the end, and the delimiters are removed
        // from it.
        var lastSegment = SsisNameUtilities.CleanIdentifierDelimiters(segments[^1]);

        // A last segment that is empty after cleaning falls back to the default name.
        return !string.IsNullOrEmpty(lastSegment) ? lastSegment : DefaultTableName;
    }

    /// <summary>
    /// Mode "2" pipeline: mark the parameters, parse, convert, rewrite table references, replace
    /// parameter and expression placeholders, then normalize delimiters. Each failure and any
    /// thrown exception return the unsupported replacement with an empty source set and a true
    /// flag.
    /// </summary>
    private (ICompound parsedQuery, IReadOnlySet<string> referencedSources, bool IsUnsupportedSql) TransformSqlCommandQueryToAst(string sqlCommand,
        SsisSourceTransformation sourceTransformation,
        IEtlIrToDbtContext ctx)
    {
        try
        {
            // The check is character-based, so every '?' in the text counts, wherever it appears.
            var hasPlaceholderMarkers = sqlCommand.Contains('?');
            var hasParameterBindings = sourceTransformation.ParameterBindings.Count > 0;
            // Markers are renamed whenever a '?' exists, so the parser sees ordinary identifiers
            // named SCPARAMn instead of ordinal markers.
            var sqlForParsing = hasPlaceholderMarkers
                ? ReplaceParameterMarkersForSource(sqlCommand)
                : sqlCommand;

            Dictionary<string, string>? placeholderMap = null;
            if (hasPlaceholderMarkers && hasParameterBindings)
            {
                // Keys use the binding index and markers use their textual order, so binding i
                // maps to the i-th '?'.
                placeholderMap = BuildPlaceholderToVariableMap(sourceTransformation.ParameterBindings);
                var placeholderCount = sqlCommand.Count(c => c == '?');
                // A binding with no usable variable is left out of the map. For example, three '?'
                // and bindings [A, unnamed, B] give 2 entries against 3 markers, so the parameters
                // are not replaced.
                if (placeholderMap.Count != placeholderCount)
                {
                    ctx.Logger.LogWarning(
                        "Parameter count mismatch in OLE DB Source '{SourceName}': SQL contains {PlaceholderCount} '?' but only {BindingCount} valid bindings resolved. Skipping parameter replacement.",
                        sourceTransformation.Name,
                        placeholderCount,
                        placeholderMap.Count);
                    placeholderMap = null;
                }
            }

            // The lineage id is passed to TransformSqlQuery along with the source's database name.
            var lineageId = ctx.GetLineageIdForTransformation(sourceTransformation);

            // Only whether the parse result or its root is null is checked here; the query is
            // converted again from the same text just below.
            var parsedQuery = sqlProcessor.ParseSqlQuery(sqlForParsing, ctx.CurrentFileName);
            if (parsedQuery is null || parsedQuery.Root is null)
            {
                ctx.Logger.LogWarning("ParseSqlQuery returned null for SQL: {Sql}", sqlForParsing);
                return (CreateReplacementForUnsupportedSqlStatement(
                        sqlCommand,
                        ctx,
                        sqlProcessor.CurrentLanguageName,
                        IssueName.SsisSourceCouldNotModifyExtractionQuery),
                    new HashSet<string>(),
                    true);
            }

            // The returned issues are reported only if every later step succeeds.
            var (transformedQuery, issues) = sqlProcessor.TransformSqlQuery(
                sqlForParsing,
                ctx.CurrentFileName,
                sourceTransformation.DatabaseName,
                lineageId,
                null);
            if (transformedQuery is null || transformedQuery.Root is null)
            {
                ctx.Logger.LogWarning("TransformSqlQuery returned null for SQL: {Sql}", sqlCommand);
                return (CreateReplacementForUnsupportedSqlStatement(
                        sqlCommand,
                        ctx,
                        sqlProcessor.CurrentLanguageName,
                        IssueName.SsisSourceCouldNotModifyExtractionQuery),
                    new HashSet<string>(),
                    true);
            }

            // Each table keeps only its last name part (the conversion prefixed the Initial Catalog), as a
            // table-access source does; the helper returns the tables it found so they can be emitted as
            // separate dbt sources.
            var (replacedQuery, referenceTables) = ReplaceTableReferences(
                transformedQuery,
                ExtractTableName);

            // Runs after the table references are rewritten and only when the map survived the
            // count check.
            if (placeholderMap is { Count: > 0 })
            {
                replacedQuery = ReplaceParameterPlaceholdersWithDbtVars(replacedQuery, placeholderMap, ctx);
            }

            // Expression placeholders are only considered when the SQL came from an SSIS
            // expression.
            if (sourceTransformation.SqlCommandExpression is { } commandExpression)
            {
                var canReplaceExpressionPlaceholders = ReplaceSqlCommandExpressionPlaceholders(
                    replacedQuery,
                    commandExpression,
                    referenceTables,
                    ctx);

                // A null result means the placeholders did not match the expression's variables
                // one to one, so the query is treated as unsupported.
                if (canReplaceExpressionPlaceholders is null)
                {
                    ctx.Logger.LogWarning(
                        "The SqlCommand expression of source '{SourceName}' does not keep its variables in place after conversion",
                        sourceTransformation.Name);
                    return (CreateReplacementForUnsupportedSqlStatement(
                            sqlCommand,
                            ctx,
                            sqlProcessor.CurrentLanguageName,
                            IssueName.SsisSourceCouldNotModifyExtractionQuery),
                        new HashSet<string>(),
                        true);
                }

                replacedQuery = canReplaceExpressionPlaceholders;
            }

            // Normalize redundant double-quoted or bracketed identifiers so the
            // emitted Snowflake SQL keeps delimiters only where they are needed.
            replacedQuery = NormalizeQuotedIdentifiers(replacedQuery);

            // EWIs from the conversion are registered only on this success path.
            BaseEtlElementTranslator.ReportEwisInQueryConversion(sourceTransformation, ctx, issues.ToList());
            // The caller receives the root node of the builder, together with the tables collected
            // during reference replacement.
            return (replacedQuery.Root, referenceTables, false);
        }
        catch (Exception e)
        {
            // Any exception in the steps above, including ones thrown by the SQL processor, is
            // logged and turned into the unsupported replacement.
            ctx.Logger.LogError(e, "Exception while transforming SQL command query for source: {SourceName}", sourceTransformation.Name);
            return (CreateReplacementForUnsupportedSqlStatement(
                    sqlCommand,
                    ctx,
                    sqlProcessor.CurrentLanguageName,
                    IssueName.SsisSourceCouldNotModifyExtractionQuery),
                new HashSet<string>(),
                true);
        }
    }

    /// <summary>
    /// Maps SCPARAM{index} to the ConstantReference of each bound variable and skips bindings whose
    /// variable is null or has a blank name. For example, [A, unnamed, B] gives SCPARAM0 and
    /// SCPARAM2.
    /// </summary>
    private Dictionary<string, string> BuildPlaceholderToVariableMap(
        IReadOnlyList<EtlParameterBindingReference> parameterBindings)
    {
        var placeholderMap = new Dictionary<string, string>();
        for (var i = 0; i < parameterBindings.Count; i++)
        {
            var variable = parameterBindings[i].ReferencedVariable;
            if (variable is null || string.IsNullOrWhiteSpace(variable.Name))
            {
                continue;
            }

            var placeholder = $"SCPARAM{i}";
            placeholderMap[placeholder] = variable.ConstantReference;
        }

        return placeholderMap;
    }

    /// <summary>
    /// Replaces ordinal OLE DB/ADO.NET SQL placeholders ('?') with deterministic
    /// identifier placeholders that are later mapped to DBT variables.
    /// </summary>
    private string ReplaceParameterMarkersForSource(string sql)
    {
        // The counter gives each '?' a sequential number. For example, "a = ? AND b = ?" becomes
        // "a = SCPARAM0 AND b = SCPARAM1".
        var index = 0;
        // Pre-size builder with some room for the expanded placeholders
        var sb = new StringBuilder(sql.Length + 50);
        foreach (var c in sql)
        {
            if (c == '?')
            {
                sb.Append($"SCPARAM{index++}");
            }
            else
            {
                sb.Append(c);
            }
        }

        return sb.ToString();
    }
    /// <summary>
    /// Walks the AST and replaces every identifier that is a map key with a dbt variable reference.
    /// That reference is built from a temporary variable definition whose Name is the map value.
    /// The root of the builder passed in is updated, and the same builder is returned.
    /// </summary>
    private AstSourceBuilder ReplaceParameterPlaceholdersWithDbtVars(
        AstSourceBuilder querySourceBuilder,
        Dictionary<string, string> placeholderMap,
        IEtlIrToDbtContext ctx)
    {
        var replacementSearcher = new ReplaceSearcher();

        replacementSearcher.Spec =
            RSpec<ReplaceState>.New<SqlSingleNameExpr, SqlExpr>(nameExpr =>
            {
                var identifierText = nameExpr.Name.Text;
                if (!string.IsNullOrEmpty(identifierText) &&
                    placeholderMap.TryGetValue(identifierText, out var variableReference))
                {
                    return DbtUtils.CreateDbtVariableReference(
                        new EtlVariableReference { ReferencedVariable = new EtlVariableDefinition { Name = variableReference } });
                }

                return nameExpr;
            })
            | RSpec<ReplaceState>.New<SqlQualifiedNameExpr, SqlExpr>(qualNameExpr =>
            {
                // A qualified name is matched on its last part only, and on a match the whole
                // qualified expression is replaced.
                var identifierText = qualNameExpr.GetEnd().Text;
                if (!string.IsNullOrEmpty(identifierText) &&
                    placeholderMap.TryGetValue(identifierText, out var variableReference))
                {
                    return DbtUtils.CreateDbtVariableReference(
                        new EtlVariableReference { ReferencedVariable = new EtlVariableDefinition { Name = variableReference } });
                }
                return qualNameExpr;
            })
            | RSpec<ReplaceState>.New<TSqlSingleNameExpr, SqlExpr>(tsqlNameExpr =>
            {
                // T-SQL name nodes are checked as well, because the converted tree can still hold
                // them.
                var identifierText = tsqlNameExpr.Name.Text;
                if (!string.IsNullOrEmpty(identifierText) &&
                    placeholderMap.TryGetValue(identifierText, out var variableReference))
                {
                    return DbtUtils.CreateDbtVariableReference(
                        new EtlVariableReference { ReferencedVariable = new EtlVariableDefinition { Name = variableReference } });
                }
                return tsqlNameExpr;
            });

        // Apply the main replacement
        var root = querySourceBuilder.Root;
        // Execute takes the root by reference because a replacement can return a new root node.
        replacementSearcher.Execute(ref root);
        querySourceBuilder.Root = root;

        return querySourceBuilder;
    }

    /// <summary>
    /// Returns null when any identified source table matches the placeholder regex, or when the
    /// count of distinct placeholder matches in the printed query differs from the number of
    /// VariableKeys. For example, two keys with only one surviving placeholder give null. Otherwise
    /// it returns the query with SCPLACEHOLDER{i}VAR mapped to the i-th key.
    /// </summary>
    private AstSourceBuilder? ReplaceSqlCommandExpressionPlaceholders(
        AstSourceBuilder query,
        SsisSqlCommandExpression expression,
        IReadOnlySet<string> identifiedSources,
        IEtlIrToDbtContext ctx)
    {
        var printedQuery = CommonUtils.PrettyPrint(query.Root, null);
        if (identifiedSources.Any(i => SqlPlaceholderUtils.PlaceholderSplitRegex.IsMatch(i)) ||
            SqlPlaceholderUtils.PlaceholderSplitRegex
                .Matches(printedQuery)
                .Select(m => m.Value)
                .Distinct()
                .Count() != expression.VariableKeys.Count)
        {
            return null;
        }

        // Placeholder lookup ignores case, unlike the mode "2" parameter map.
        var placeholderMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        for (var i = 0; i < expression.VariableKeys.Count; i++)
        {
            placeholderMap[$"SCPLACEHOLDER{i}VAR"] = expression.VariableKeys[i];
        }

        // Identifier occurrences are replaced first; occurrences inside string literals are
        // handled by the second pass below.
        query = ReplaceParameterPlaceholdersWithDbtVars(query, placeholderMap, ctx);

        // Placeholders embedded in string literals become dbt variable calls inside the literal.
        var replacementSearcher = new ReplaceSearcher();
        replacementSearcher.Spec =
                RSpec<ReplaceState>.New<SqlLiteralExpr, SqlExpr>(literalExpr =>
                {
                    var literalText = literalExpr.Literal.Text;
                    if (!SqlPlaceholderUtils.PlaceholderSplitRegex.IsMatch(literalText))
                    {
                        return literalExpr;
                    }

                    // Quotes are stripped and embedded single quotes doubled before substitution,
                    // so the quotes added inside __dbt_var__('...') are not doubled.
                    var literalContent = LiteralEmitterUtils.RemoveQuotes(literalText)
                        .Replace("'", "''");

                    // For example, content Orders_SCPLACEHOLDER0VAR with key K becomes
                    // Orders___dbt_var__('K') inside the new literal.
                    var replacedContent = SqlPlaceholderUtils.PlaceholderSplitRegex.Replace(
                        literalContent,
                        match => $"__dbt_var__('{placeholderMap[match.Value]}')");
                    return Sql.LiteralExpr(Sql.NlString(replacedContent));
                });
        var root = query.Root;
        replacementSearcher.Execute(ref root);
        query.Root = root;

        return query;
    }

    /// <summary>
    /// Matches identifiers that need no delimiters in Snowflake.
    /// </summary>
    private static readonly Regex PlainSnowflakeIdentifierRegex = new("^[A-Za-z_][A-Za-z0-9_$]*$", RegexOptions.Compiled);

    /// <summary>
    /// Delegates to the shared SSIS helper and passes this translator, which returns the rewritten
    /// query together with the table names it found.
    /// </summary>
    override protected (AstSourceBuilder querySourceBuilder, IReadOnlySet<string> IdentifiedSources) ReplaceTableReferences(
        AstSourceBuilder querySourceBuilder,
        Func<string, string> tableNamePreprocessFunction) =>
        SsisTranslatorTableReferencesHelper.ReplaceTableReferences(querySourceBuilder, tableNamePreprocessFunction, this);

    /// <summary>
    /// Drops redundant delimiters on aliases and single names, and turns changed T-SQL names into
    /// ANSI name nodes.
    /// </summary>
    private static AstSourceBuilder NormalizeQuotedIdentifiers(AstSourceBuilder querySourceBuilder)
    {
        var replacementSearcher = new ReplaceSearcher();
        replacementSearcher.Spec =
            RSpec<ReplaceState>.New<SqlExprAlias, SqlExpr>(node =>
                NormalizeQuotedAlias(node))
            | RSpec<ReplaceState>.New<SqlSingleNameExpr, SqlExpr>(node =>
                NormalizeNameExpr(node))
            | RSpec<ReplaceState>.New<TSqlSingleNameExpr, SqlExpr>(node =>
                NormalizeTSqlNameExpr(node));

        var root = querySourceBuilder.Root;
        replacementSearcher.Execute(ref root);
        querySourceBuilder.Root = root;
        return querySourceBuilder;
    }


    /// <summary>
    /// Aliasless expressions, empty alias names and names that need no change return the original
    /// node; otherwise a new alias is built over the same expression.
    /// </summary>
    private static SqlExpr NormalizeQuotedAlias(SqlExprAlias exprAlias)
    {
        if (!exprAlias.Alias.HasValue)
        {
            return exprAlias;
        }

        var aliasName = exprAlias.Alias.Value.Name.GetName(NameFormat.Normalized);
        if (string.IsNullOrEmpty(aliasName))
        {
            return exprAlias;
        }

        var normalized = NormalizeDelimitedName(aliasName);
        if (normalized == aliasName)
        {
            return exprAlias;
        }

        // Produce a fresh alias node with the normalized name.
        return Sql.ExprAlias(
            exprAlias.Expr,
            Sql.AsClause(Sql.SimpleName(normalized), true));
    }


    /// <summary>
    /// Same rule for ANSI single names, which are rebuilt only when the text actually changes.
    /// </summary>
    private static SqlExpr NormalizeNameExpr(SqlSingleNameExpr nameExpr)
    {
        var name = nameExpr.Name.Text;
        if (string.IsNullOrEmpty(name))
        {
            return nameExpr;
        }

        var normalized = NormalizeDelimitedName(name);
        if (normalized == name)
        {
            return nameExpr;
        }

        // Produce a fresh name node with the normalized identifier.
        return Sql.SingleNameExpr(normalized);
    }

    /// <summary>
    /// Same rule for T-SQL names, with the result built as an ANSI name node.
    /// </summary>
    private static SqlExpr NormalizeTSqlNameExpr(TSqlSingleNameExpr tsqlNameExpr)
    {
        var name = tsqlNameExpr.Name.Text;
        if (string.IsNullOrEmpty(name))
        {
            return tsqlNameExpr;
        }

        var normalized = NormalizeDelimitedName(name);
        if (normalized == name)
        {
            return tsqlNameExpr;
        }

        // Replace the T-SQL name node with an ANSI name node.
        return Sql.SingleNameExpr(normalized);
    }


    /// <summary>
    /// Removes the delimiters when the inner text is a plain identifier that is not reserved. A
    /// double-quoted name that still needs them is kept as is, and a bracketed one is requoted with
    /// "]]" unescaped. For example, "Amount" gives Amount, and [a]]b] gives the quoted form of a]b.
    /// </summary>
    private static string NormalizeDelimitedName(string name)
    {
        // The length check stops a one-character name from counting as both opening and closing
        // delimiter.
        var wasDoubleQuoted = name.Length >= 2 && name[0] == '"' && name[^1] == '"';
        var wasBracketed = name.Length >= 2 && name[0] == '[' && name[^1] == ']';
        if (!wasDoubleQuoted && !wasBracketed)
        {
            return name;
        }

        var inner = name[1..^1];
        if (PlainSnowflakeIdentifierRegex.IsMatch(inner) && !IsReservedColumnIdentifier(inner))
        {
            return inner;
        }

        if (wasDoubleQuoted)
        {
            return name;
        }

        return EtlIdentifierQuoting.Quote(inner.Replace("]]", "]"));
    }

    /// <summary>
    /// Any one of the three keyword or reserved-column checks keeps the delimiters.
    /// </summary>
    private static bool IsReservedColumnIdentifier(string name)
    {
        return SnowflakeReservedKeywords.Instance.IsAnAnsiOrSnowflakeReservedKeyword(name) ||
               SnowflakeReservedKeywords.Instance.IsASnowflakeReservedColumnName(name) ||
               SnowflakeReservedKeywords.Instance.IsAReservedColumnReference(name);
    }
}
