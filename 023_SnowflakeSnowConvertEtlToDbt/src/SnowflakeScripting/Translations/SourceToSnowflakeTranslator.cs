namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Issues;
using Microsoft.Extensions.Logging;
using Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Utils;

[Export(typeof(IEtlIrElementToSnowflakeSqlTranslator<ISsisSnowflakeScriptContext>))]
public class SourceToSnowflakeTranslator : SsisBaseSnowflakeElementTranslator
{
    private readonly IEtlSqlProcessor sqlProcessor;

    [ImportingConstructor]
    public SourceToSnowflakeTranslator(IEtlSqlProcessor sqlProcessor)
    {
        this.sqlProcessor = sqlProcessor;
    }
    public override string TypeNameToApplyTo => typeof(SsisSourceTransformation).FullName;

    /// <summary>
    /// Paths are tried in order: embedded SQL command, then variable references, then a plain table
    /// read; each dead end returns the unsupported stub.
    /// </summary>
    public override SnowflakeTranslationResult Translate(
        Transformation transformation,
        ISsisSnowflakeScriptContext context)
    {
        if (transformation is not SsisSourceTransformation source)
            return UnsupportedStub(transformation, context);

        // An OLE DB Source can also carry a SQL command; translate the embedded SQL into a CTE before
        // the variable-reference and table-name paths.
        if (!string.IsNullOrEmpty(source.SqlQuery))
            return TranslateSqlCommand(source, context);

        // A table or command chosen through a variable is known only at run time, so no static
        // SELECT can be built.
        if (source.SqlCommandVariableReference != null || source.TableNameVariableReference != null)
        {
            context.Logger.LogInformation(
                "Source {Name} uses variable references; emitting unsupported stub", source.Name);
            return UnsupportedStub(source, context);
        }

        var fullTableName = GetFullTableName(source);
        if (string.IsNullOrEmpty(fullTableName))
        {
            context.Logger.LogWarning(
                "Source {Name} has no table name; emitting unsupported stub", source.Name);
            return UnsupportedStub(source, context);
        }

        var cteName = context.GenerateCteName(transformation);

        // With no output columns known, the CTE selects every column with "*".
        IEnumerable<SqlExpr> columnList = source.OutputColumns.Count > 0
            ? CreateColumnExpressions(source.OutputColumns)
            : [Sql.SingleNameExpr("*")];

        var tableReference = CreateTableReference(fullTableName);
        var selectStatement = CreateSimpleSelect(columnList, tableReference);
        var cte = CreateCte(cteName, selectStatement);

        return SnowflakeTranslationResult.FromCte(cte);
    }

    /// <summary>
    /// Translates an OLE DB Source that carries a SQL command into a CTE that wraps the converted query.
    /// Anything that cannot be converted falls back to the unsupported stub.
    /// </summary>
    private SnowflakeTranslationResult TranslateSqlCommand(
        SsisSourceTransformation source,
        ISsisSnowflakeScriptContext context)
    {
        // A null query means conversion was declined; any issues collected so far are discarded
        // with it.
        var (convertedQuery, conversionIssues) = ConvertSqlCommandToSelect(source, context);
        if (convertedQuery is null)
        {
            return UnsupportedStub(
                source,
                context,
                IssueName.ConversionNotImplemented,
                sqlProcessor.CurrentLanguageName);
        }

        var cte = CreateCte(context.GenerateCteName(source), convertedQuery);

        // Issues are registered only once the CTE exists, so a stubbed source does not also report
        // conversion issues.
        ReportConversionIssues(source, context, conversionIssues);
        return SnowflakeTranslationResult.FromCte(cte);
    }

    /// <summary>
    /// Registers each issue produced while converting an OLE DB Source's embedded SQL command under the
    /// source's id.
    /// </summary>
    private static void ReportConversionIssues(
        SsisSourceTransformation source,
        ISsisSnowflakeScriptContext context,
        IReadOnlyList<(IssueName Issue, object[] Args)> conversionIssues)
    {
        // An empty issue list registers nothing.
        foreach (var (issue, args) in conversionIssues)
            context.AssessmentReportsServiceForContainer.RegisterEwi(source.Id, issue, args);
    }

    /// <summary>
    /// Converts an OLE DB Source's embedded SQL command into a translated SELECT through the generic
    /// <c>TransformSqlQuery</c> path. Parameter markers are substituted and bound to the resolved variable
    /// names. Returns <c>(null, [])</c> when the command cannot be converted to a SELECT (unbound parameters,
    /// no AST, no single query, or a conversion failure), so the caller falls back to the unsupported stub.
    /// </summary>
    private (SqlSelect Select, IReadOnlyList<(IssueName Issue, object[] Args)> Issues) ConvertSqlCommandToSelect(
        SsisSourceTransformation source,
        ISsisSnowflakeScriptContext context)
    {
        var noIssues = System.Array.Empty<(IssueName Issue, object[] Args)>();
        var sourceSql = source.SqlQuery;
        var markerCount = SsisEmbeddedSqlCommandHelper.CountParameterMarkers(sourceSql);
        var placeholderToVariable =
            SsisEmbeddedSqlCommandHelper.BuildPlaceholderToVariableMap(source.ParameterBindings);

        // A parameter marker that could not be resolved to a variable cannot be bound; fall back.
        if (markerCount > 0 && placeholderToVariable.Count != markerCount)
        {
            context.Logger.LogWarning(
                "OLE DB Source '{SourceName}' has {MarkerCount} parameter markers but {BindingCount} resolved bindings; cannot translate its SQL command",
                source.Name, markerCount, placeholderToVariable.Count);
            // Lineage is still captured so the tables the declined command reads still appear in
            // the lineage report.
            RegisterDeclinedCommandLineage(source, context);
            return (null, noIssues);
        }

        // Placeholders are substituted ahead of parsing; the placeholder-to-variable map is applied to the
        // resulting AST as a separate pass.
        var preparedSql = markerCount > 0
            ? SsisEmbeddedSqlCommandHelper.SubstituteParameterMarkers(sourceSql)
            : sourceSql;

        try
        {
            // The sanitized file name gives each source's converted query a stable name in reports
            // and lineage.
            var queryName = EmbeddedSqlFileNameFor(source);
            var (astBuilder, collectedIssues) = sqlProcessor.TransformSqlQuery(
                preparedSql,
                queryName,
                source.DatabaseName,
                context.GetLineageIdForTransformation(source),
                null);
            // A null builder and a builder with no root are treated alike, as an unconvertible
            // command.
            if (astBuilder?.Root is null)
            {
                context.Logger.LogWarning(
                    "Embedded SQL command of OLE DB Source '{SourceName}' did not convert to an AST",
                    source.Name);
                return (null, noIssues);
            }

            // Placeholders are replaced only after parsing, because the variable names are bound
            // into the AST rather than into the text.
            if (placeholderToVariable.Count > 0)
                astBuilder = SsisEmbeddedSqlCommandHelper.ResolveParameterPlaceholders(astBuilder, placeholderToVariable);

            var query = SsisEmbeddedSqlCommandHelper.ExtractSelect(astBuilder);
            // Only a command that yields a single query has a rowset that a CTE can wrap.
            if (query is null)
            {
                context.Logger.LogWarning(
                    "Embedded SQL command of OLE DB Source '{SourceName}' is not a single query; it has no rowset a CTE could wrap",
                    source.Name);
                return (null, noIssues);
            }

            // Issues are copied into a list so the result owns a fixed snapshot rather than a
            // deferred sequence.
            return (query, collectedIssues.ToList());
        }
        catch (System.Exception ex)
        {
            // Any failure in parsing or transforming is logged and turned into a decline, so one
            // bad command stubs this source without stopping the run.
            context.Logger.LogError(
                ex, "Failed to convert the embedded SQL command of OLE DB Source '{SourceName}'", source.Name);
            return (null, noIssues);
        }
    }

    /// <summary>
    /// Registers the lineage of a declined SQL command whose parameter markers could not all be resolved
    /// to bindable variables.
    /// </summary>
    private void RegisterDeclinedCommandLineage(
        SsisSourceTransformation source,
        ISsisSnowflakeScriptContext context)
    {
        var dataFlowName = context.GetLineageIdForTransformation(source);
        // Without a lineage id there is nothing to register the tables under, so capture is
        // skipped.
        if (dataFlowName is null)
            return;

        // '?' markers are not valid identifiers; substitute them so the command still parses and its
        // tables still register.
        sqlProcessor.TryCaptureLineage(
            SsisEmbeddedSqlCommandHelper.SubstituteParameterMarkers(source.SqlQuery),
            EmbeddedSqlFileNameFor(source),
            dataFlowName,
            source.DatabaseName,
            context.Logger,
            $"the declined SQL command of OLE DB Source '{source.Name}'");
    }

    private static string EmbeddedSqlFileNameFor(SsisSourceTransformation source)
    {
        // For example, a source named "Load Orders" produces a file name of the form
        // "OleDbSource_<sanitized name>.sql".
        return "OleDbSource_" + EtlNameUtilities.SanitizeIdentifier(source.Name, true) + ".sql";
    }

    private string GetFullTableName(SsisSourceTransformation source)
    {
        // When no table name is set, the source's own name serves as the table name.
        var tableName = source.TableName ?? source.Name;

        // Only a non-empty schema is prefixed, for example "dbo" and "Orders" give "dbo.Orders".
        if (!string.IsNullOrEmpty(source.SchemaName))
            return $"{source.SchemaName}.{tableName}";

        return tableName;
    }
}
