using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Translates <see cref="FlatFileSourceTransformation"/> IR elements into
/// <see cref="FlatFileStagingQueryForDbt"/> models paired with sibling
/// <see cref="FileFormatScriptResult"/> results. The IR carries the parsed
/// SSIS Flat File connection-manager metadata; the translator combines that
/// with the package-scoped NormalizeFile stage path
/// (<see cref="FlatFileStageHelper.BuildSsisBoundLandStagePath"/>) to produce
/// the staging SELECT's <c>FROM @&lt;landed-stage-path&gt;</c> clause.
/// </summary>
/// <remarks>
/// Task locator: each downstream Data Flow Task carries its own DTSX binding
/// and projects its own copy of the shared FlatFileSource artifacts. Duplicate
/// names are byte-identical and expected.
/// </remarks>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class FlatFileSourceTranslator : BaseGenericTransformationTranslator<FlatFileSourceTransformation>
{
    private const string ConnectionStringProperty = "ConnectionString";
    private const string MultiFlatFileCreationName = "MULTIFLATFILE";

    // Jinja delimiters that wrap a rendered SSIS variable expression, plus the
    // companion filter applied to string-typed variables to double any embedded
    // single quote at the dbt render step.
    private const string JinjaExpressionOpen = "{{ ";
    private const string JinjaExpressionClose = " }}";
    private const string JinjaQuoteDoublingFilter = " | replace(\"'\", \"''\")";

    protected override ITranslationResult[] Translate(FlatFileSourceTransformation src, IEtlIrToDbtContext ctx)
    {
        if (!src.IsConnectionManagerResolved)
        {
            return TranslateConnectionManagerNotFound(src, ctx);
        }

        // Multi-flat-file connection managers fall back to a placeholder before any format or
        // layout check runs.
        if (string.Equals(src.ConnectionManagerCreationName, MultiFlatFileCreationName, StringComparison.OrdinalIgnoreCase))
        {
            return TranslateWithFallback(
                src,
                ctx,
                ReportedIssues.FlatFileSourceDelimitedAttributeUsesConnectionDefault,
                "MULTIPLE FLAT FILES CONNECTION MANAGER");
        }

        if (!SsisFixedWidthLayout.IsLandableFormat(src.Format))
        {
            return TranslateUnsupportedFormat(src, ctx);
        }

        // A fixed-width source without a complete column layout cannot be landed, so it falls back
        // to a placeholder.
        if (SsisFixedWidthLayout.IsFixedWidthFormat(src.Format)
            && !SsisFixedWidthLayout.HasCompleteLayout(src.FlatFileColumns))
        {
            return TranslateIncompleteFixedWidthLayout(src, ctx);
        }

        // Resolve this Data Flow Task's staged FROM target. A ForEach file binding
        // takes precedence, then a connection-string expression, then the file-name
        // expression, and finally the static package-scoped path.
        var formatName = SsisFlatFileStageRead.BuildFileFormatName(src);
        ForEachFileDbtBinding? forEachFileBinding = (ctx as SsisSpecificDbtGenerationContext)?.ForEachFileBinding;
        string connectionStringExpression = SsisPathExpressionUtils.GetConnectionStringExpression(src.PropertyExpressions);
        bool isExpressionLocation = false;
        Dictionary<string, string> placeholderJinja = null;

        string boundStagePath;
        if (forEachFileBinding is not null)
        {
            boundStagePath = forEachFileBinding.StagePath;
        }
        else if (SsisPathExpressionUtils.TryBuildRuntimeLandPath(
            connectionStringExpression,
            SsisNameUtilities.BuildLandPrefix(
                src.LandPackageName,
                src.ConnectionManagerName,
                src.IsProjectLevelConnection,
                src.ConnectionManagerDtsId,
                src.ProjectScope),
            out boundStagePath,
            out string sentinelExpression,
            out IReadOnlyList<string> tokenMap))
        {
            isExpressionLocation = true;
            var ssisVariableBag = (ctx as Context.IContextWithVariables)?.AllDefinitions;
            (string expr, var substitutions) = SsisPathExpressionUtils.SubstituteVariableTokens(sentinelExpression);
            boundStagePath = expr;
            placeholderJinja = SqlPlaceholderUtils.BuildPlaceholderJinjaMap(substitutions, ssisVariableBag, ctx.CurrentContextName);
            RenderFileNameVariableAsBaseName(placeholderJinja, boundStagePath);
        }
        else if (src.FileNameExpression is { } runtimeVariable)
        {
            isExpressionLocation = true;
            string prefix = FlatFileStageHelper.BuildSsisBoundLandStagePath(
                src.LandPackageName,
                src.ConnectionManagerName,
                src.IsProjectLevelConnection,
                src.ConnectionManagerDtsId,
                src.ProjectScope);
            // This branch only ever uses one sentinel, so its index is fixed at 0. The key must
            // match the token written into the path, or ApplyPlaceholderJinjaMap would leave the
            // token in place.
            const int sentinelIndex = 0;
            string sentinel = $"SCPLACEHOLDER{sentinelIndex}VAR";
            boundStagePath = prefix + sentinel;
            string staticTail = runtimeVariable.StaticFileName;
            // A static file name is inlined into the path and no Jinja map is built, so
            // placeholderJinja stays null and no RawContentsOverride is set.
            if (staticTail is not null)
            {
                boundStagePath = prefix + staticTail;
            }
            else
            {
                string dbtRef = runtimeVariable.RenderJinja(token => RenderVariable(token, ctx));
                placeholderJinja = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
                {
                    [sentinel] = JinjaExpressionOpen + dbtRef + JinjaExpressionClose,
                };
            }
        }
        else
        {
            boundStagePath = FlatFileStageHelper.BuildSsisBoundLandStageFilePath(
                src.LandPackageName,
                src.ConnectionString,
                src.ConnectionManagerName,
                src.IsProjectLevelConnection,
                src.ConnectionManagerDtsId,
                src.ProjectScope);
        }

        ICompound selectAst = BuildSelectAst(src, formatName, boundStagePath, forEachFileBinding, isExpressionLocation);

        // Only the static-path branch can lack a file name. ForEach and expression locations
        // supply the file at runtime, so they are excluded here.
        if (forEachFileBinding is null && !isExpressionLocation && !FlatFileStageHelper.HasResolvableFileName(src.ConnectionString))
        {
            selectAst = ctx.AddIssueToElement(selectAst, ReportedIssues.FlatFileSourceConnectionManagerMissingFileName, "@" + boundStagePath);
        }

        foreach (var (propertyName, _) in src.PropertyExpressions)
        {
            // The expression-resolved connection string binds the staged input above,
            // so the generic "configured through expression" EWI would be a false positive.
            if (string.Equals(propertyName, ConnectionStringProperty, StringComparison.OrdinalIgnoreCase) && isExpressionLocation)
            {
                continue;
            }

            // When a ForEach binding is present, the ConnectionString expression is recorded once
            // against the container and not attached to the query, so the query carries no
            // duplicate issue.
            if (string.Equals(propertyName, ConnectionStringProperty, StringComparison.OrdinalIgnoreCase)
                && forEachFileBinding is not null)
            {
                // Reported at the container level.
                ctx.AssessmentReportsServiceForContainer.RegisterEwi(
                    src.Id,
                    ReportedIssues.NotPortedConnectionManagerPropertyExpression,
                    propertyName);
                continue;
            }

            selectAst = ctx.AddIssueToElement(
                selectAst,
                ReportedIssues.NotPortedConnectionManagerPropertyExpression,
                propertyName);
        }

        if (SsisFlatFileStageRead.HasNonStandardHeaderRowDelimiter(src))
        {
            selectAst = ctx.AddIssueToElement(selectAst, ReportedIssues.FlatFileSourceHeaderRowDelimiterIgnored);
        }

        // The per-column delimiter and text-qualifier checks apply only to delimited formats. A
        // fixed-width layout has no delimiters or qualifiers to report.
        if (!SsisFixedWidthLayout.IsFixedWidthFormat(src.Format)
            && SsisFlatFileStageRead.HasMixedColumnDelimiters(src))
        {
            selectAst = ctx.AddIssueToElement(
                selectAst,
                ReportedIssues.FlatFileSourceDelimitedAttributeUsesConnectionDefault,
                "PER-COLUMN DELIMITERS");
        }

        if (!SsisFixedWidthLayout.IsFixedWidthFormat(src.Format)
            && SsisFlatFileStageRead.HasMixedTextQualified(src))
        {
            selectAst = ctx.AddIssueToElement(
                selectAst,
                ReportedIssues.FlatFileSourceDelimitedAttributeUsesConnectionDefault,
                "PER-COLUMN TEXT QUALIFIED SETTINGS");
        }

        if (!SsisFixedWidthLayout.IsFixedWidthFormat(src.Format)
            && SsisFlatFileStageRead.HasMultiCharacterTextQualifier(src))
        {
            selectAst = ctx.AddIssueToElement(
                selectAst,
                ReportedIssues.FlatFileSourceDelimitedAttributeUsesConnectionDefault,
                "MULTI-CHARACTER TEXT QUALIFIER");
        }

        if (SsisFlatFileStageRead.HasUnsupportedCodePage(src))
        {
            selectAst = ctx.AddIssueToElement(
                selectAst,
                ReportedIssues.FlatFileSourceDelimitedAttributeUsesConnectionDefault,
                $"CODEPAGE {src.CodePage}");
        }

        if (SsisFlatFileStageRead.HasUnsupportedLocale(src))
        {
            selectAst = ctx.AddIssueToElement(
                selectAst,
                ReportedIssues.FlatFileSourceDelimitedAttributeUsesConnectionDefault,
                $"LOCALEID {src.LocaleId}");
        }

        string ddl = SsisFlatFileStageRead.GenerateFileFormatDdl(src, formatName);

        var modelName = ctx.GetModelName(src);
        var queryForDbt = new FlatFileStagingQueryForDbt(
            selectAst,
            modelName,
            src,
            // Land output is transient file-shape data: no source lineage, no
            // schema columns and no output path.
            new DbtArtifactMetadata(Materialization: DbtModelMaterialization.Ephemeral));

        if (placeholderJinja is not null)
        {
            // This runs after RenderFileNameVariableAsBaseName, so the quote-doubling filter wraps
            // the base-name expression. Both the primary and the error-output models share this
            // mutated map.
            DoubleQuotesInRenderedValues(placeholderJinja);
            queryForDbt.RawContentsOverride = RenderWithVariables(selectAst, ctx, placeholderJinja);
        }

        var fileFormatResult = new FileFormatScriptResult(formatName, ddl);

        // Emit the error-output model when the source splits its error rows.
        if (src.HasSplitErrorOutput)
        {
            // A split error output with no redirect predicate produces no error model. Only the
            // primary model and the file format are returned.
            SqlExpr redirectPredicate = SsisFlatFileStageRead.BuildRedirectPredicate(src);
            if (redirectPredicate is not null)
            {
                var errorOutputModel = CreateErrorOutputModel(src, ctx, formatName, boundStagePath, forEachFileBinding, redirectPredicate, isExpressionLocation);
                // The error model reuses the same placeholder map, so both models resolve the
                // staged path to the same runtime file.
                if (placeholderJinja is not null)
                {
                    errorOutputModel.RawContentsOverride = RenderWithVariables(errorOutputModel.SqlQueryAst, ctx, placeholderJinja);
                }

                // Result order: the primary model, then the error model, then the file-format
                // script.
                return new ITranslationResult[] { queryForDbt, errorOutputModel, fileFormatResult };
            }
        }

        return new ITranslationResult[] { queryForDbt, fileFormatResult };
    }

    private static string RenderWithVariables(
        ICompound selectAst,
        IEtlIrToDbtContext ctx,
        IReadOnlyDictionary<string, string> placeholderJinja)
    {
        string generatedSql = DbtSqlFormatter.FormatSqlQuery(selectAst, ctx.Logger);
        // The trailing semicolon is stripped before placeholder substitution so the override reads
        // as a dbt model body.
        string trimmedSql = DbtSqlFormatter.StripTrailingSemicolon(generatedSql);
        return SqlPlaceholderUtils.ApplyPlaceholderJinjaMap(trimmedSql, placeholderJinja);
    }

    private static void DoubleQuotesInRenderedValues(Dictionary<string, string> placeholderJinja)
    {
        // Double any embedded single quote in each rendered value.
        foreach (var (name, jinja) in placeholderJinja.ToList())
        {
            if (TryUnwrapJinja(jinja, out string expr))
            {
                // The inner expression is wrapped in parentheses before the filter is applied, so
                // the filter acts on the whole expression and not only on its last operand.
                placeholderJinja[name] = JinjaExpressionOpen + "(" + expr + ")" + JinjaQuoteDoublingFilter + JinjaExpressionClose;
            }
        }
    }

    /// <summary>
    /// Resolves a SCPLACEHOLDER{index}VAR sentinel token into the dbt-consumable
    /// var('&lt;key&gt;') reference, normalising the SSIS variable name via
    /// SsisVariableReferenceUtils first and then resolving against the project's
    /// flat-key bag via SqlPlaceholderUtils.ResolveVarKey.
    /// </summary>
    private static string RenderVariable(string token, IEtlIrToDbtContext ctx)
    {
        string embeddedReference = SsisVariableReferenceUtils.ConvertToDbtConstantReference(token);
        var ssisVariableBag = (ctx as Context.IContextWithVariables)?.AllDefinitions;
        string varKey = SqlPlaceholderUtils.ResolveVarKey(embeddedReference, ssisVariableBag, ctx.CurrentContextName);
        // The resolved key is inserted between single quotes unescaped, so it must not contain a
        // quote.
        return "var('" + varKey + "')";
    }

    /// <summary>
    /// Strips the JinjaExpressionOpen / JinjaExpressionClose wrapper to recover the inner
    /// expression. Returns false when the input string does not bear the full wrapper.
    /// </summary>
    private static bool TryUnwrapJinja(string jinja, out string expression)
    {
        expression = string.Empty;
        // The length check rejects strings shorter than "{{ " plus " }}" (six characters). Without
        // it, a string such as "{{ }}" could match both the start and the end with overlapping
        // text, and the range slice below would throw.
        if (jinja.Length < JinjaExpressionOpen.Length + JinjaExpressionClose.Length
            || !jinja.StartsWith(JinjaExpressionOpen, StringComparison.Ordinal)
            || !jinja.EndsWith(JinjaExpressionClose, StringComparison.Ordinal))
        {
            return false;
        }
        expression = jinja[JinjaExpressionOpen.Length..^JinjaExpressionClose.Length];
        return true;
    }

    /// <summary>
    /// Materializes the supplementary Flat-File error-output model. The model projects
    /// the raw row, the error code and a null error column, gated by
    /// <c>WHERE (&lt;redirect-predicate&gt;)</c>.
    /// </summary>
    private static FlatFileStagingQueryForDbt CreateErrorOutputModel(
        FlatFileSourceTransformation src,
        IEtlIrToDbtContext ctx,
        string formatName,
        string boundStagePath,
        ForEachFileDbtBinding? forEachFileBinding,
        SqlExpr redirectPredicate,
        bool isExpressionLocation)
    {
        var rawRowProjection = ctx.AddIssueToElement(
            Sql.ExprAlias(
                SsisFlatFileStageRead.BuildRawRow(src),
                Sql.AsClause(
                    Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier("Flat File Source Error Output Column"))
                )),
            ReportedIssues.ColumnTypeForErrorOutputWillUseNonDefaultLength);
        SqlExpr errorCodeProjection = SsisErrorOutputColumns.ErrorCode(
            SsisFlatFileStageRead.BuildErrorCode(src),
            ctx);
        SqlExpr errorColumnProjection = SsisErrorOutputColumns.NullErrorColumn();

        var errorOutputClauses = SsisFlatFileStageRead.BuildStageSelectBodyClauses(
            src,
            boundStagePath,
            formatName,
            forEachFileBinding,
            Sql.ParenthesizedExpr(new[] { redirectPredicate }),
            isExpressionLocation);

        var errorOutputSelect = Sql.Select(Sql.SelectBody(
            null,
            new SqlExpr[] { rawRowProjection, errorCodeProjection, errorColumnProjection },
            errorOutputClauses.ToArray()));

        // Keep the model name distinct from the primary model so the two do not collide.
        return new FlatFileStagingQueryForDbt(
            errorOutputSelect,
            SsisSpecificDbtGenerationContext.SanitizeModelNameForDbt(src.Name + "_error_output"),
            src,
            // Same transient staging artifact as the primary model.
            new DbtArtifactMetadata(Materialization: DbtModelMaterialization.Ephemeral)
        )
        {
            SourceElementOutput = "Flat File Source Error Output",
        };
    }

    /// <summary>
    /// Appends a base-name filter to the Jinja entry registered for the sentinel that
    /// ends the staged path, so only the file-name part of the variable's value is used.
    /// Skipped silently when no such entry is registered.
    /// </summary>
    private static void RenderFileNameVariableAsBaseName(Dictionary<string, string> placeholderJinja, string boundStagePath)
    {
        // The sentinel key is the last path segment of the substituted stage path. LastIndexOf
        // returns -1 when there is no '/', so the whole path becomes the key. Example:
        // "@stage/pkg/SCPLACEHOLDER0VAR" gives "SCPLACEHOLDER0VAR".
        string sentinelKey = boundStagePath[(boundStagePath.LastIndexOf('/') + 1)..];
        if (!placeholderJinja.TryGetValue(sentinelKey, out string jinja)
            || !TryUnwrapJinja(jinja, out string expr))
        {
            return;
        }

        // Backslashes are turned into '/' before splitting, so both Windows and forward-slash
        // paths reduce to their last segment. Example: a value "C:\in\a.csv" renders as "a.csv".
        // The C# literal "\\\\" emits two backslashes, which Jinja reads as one escaped backslash.
        placeholderJinja[sentinelKey] = JinjaExpressionOpen + expr + ".replace('\\\\', '/').split('/') | last }}";
    }

    private static ITranslationResult[] TranslateConnectionManagerNotFound(
        FlatFileSourceTransformation src,
        IEtlIrToDbtContext ctx)
    {
        return TranslateWithFallback(src, ctx, ReportedIssues.ConnectionManagerNotFound);
    }

    private static ITranslationResult[] TranslateUnsupportedFormat(
        FlatFileSourceTransformation src,
        IEtlIrToDbtContext ctx)
    {
        return TranslateWithFallback(src, ctx, ReportedIssues.FlatFileSourceUnsupportedFormat, src.Format);
    }

    private static ITranslationResult[] TranslateIncompleteFixedWidthLayout(
        FlatFileSourceTransformation src,
        IEtlIrToDbtContext ctx)
    {
        return TranslateWithFallback(
            src,
            ctx,
            ReportedIssues.FlatFileSourceFixedWidthRequiresCompleteLayout);
    }

    /// <summary>
    /// Emits the standard <c>SELECT NULL ...</c> fallback model for an
    /// unsupported Flat File source: one SqlExprAlias per output column of
    /// <see cref="FlatFileSourceTransformation.OutputColumns"/>, EWI attached,
    /// no FILE_FORMAT.
    /// </summary>
    private static ITranslationResult[] TranslateWithFallback(
        FlatFileSourceTransformation src,
        IEtlIrToDbtContext ctx,
        IssueName issueName,
        params object[] issueArgs)
    {
        // One NULL column per output column keeps the fallback model's shape the same as the real
        // source, so downstream models still resolve. No file-format result is emitted.
        var nullProjections = src.OutputColumns
            .Select(col => Sql.ExprAlias(
                Sql.LiteralExpr(Sql.Literal(LiteralValue.Null)),
                Sql.AsClause(Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(col.Name)))))
            .ToArray();

        var selectAst = Sql.Select(Sql.SelectBody(null, nullProjections));

        selectAst = ctx.AddIssueToElement(selectAst, issueName, issueArgs);

        var modelName = ctx.GetModelName(src);
        var queryForDbt = new FlatFileStagingQueryForDbt(
            selectAst,
            modelName,
            src,
            // The fallback is transient as well.
            new DbtArtifactMetadata(Materialization: DbtModelMaterialization.Ephemeral));

        return new ITranslationResult[] { queryForDbt };
    }

    private static ICompound BuildSelectAst(
        FlatFileSourceTransformation src,
        string formatName,
        string boundStagePath,
        ForEachFileDbtBinding? forEachFileBinding,
        bool isExpressionLocation)
    {
        var columnExpressions = SsisFlatFileStageRead.BuildColumnExpressions(src);

        SqlExpr reverseRedirect = null;
        // The primary model keeps rows where the redirect predicate is false, and the error model
        // keeps rows where it is true. The parenthesized NOT makes the two sets disjoint. With no
        // predicate, every row is kept.
        SqlExpr redirectPredicate = SsisFlatFileStageRead.BuildRedirectPredicate(src);
        if (redirectPredicate is not null)
        {
            reverseRedirect = Sql.Not(Sql.ParenthesizedExpr(new[] { redirectPredicate }));
        }

        var selectBodyClauses = SsisFlatFileStageRead.BuildStageSelectBodyClauses(
            src,
            boundStagePath,
            formatName,
            forEachFileBinding,
            reverseRedirect,
            isExpressionLocation);

        var selectBody = Sql.SelectBody(null, columnExpressions, selectBodyClauses.ToArray());
        return Sql.Select(selectBody);
    }
}
