namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Configurators;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.Dialects;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

/// <summary>
/// Translates a <see cref="DsxConnectorSourceTransformation"/> into a dbt staging
/// <see cref="StagingQueryForDbt"/> model that reads from dbt sources, together with the
/// <see cref="DbtSourceEntry"/> items the model reads from.
/// </summary>
/// <remarks>
/// <para>
/// The branch is driven by the connector's <see cref="DsxConnectorReadKind"/>:
/// </para>
/// <para>
/// <b>TablePath</b> — the <c>TableName</c> resolves to a source identifier. The model is a
/// straight <c>SELECT &lt;output columns&gt; FROM &lt;source&gt;</c> over the source macro.
/// </para>
/// <para>
/// <b>QueryPath</b> — the authored <c>SelectStatement</c> is converted through the dialect's
/// ETL SQL processor and its table references are rewritten into dbt source references.
/// </para>
/// </remarks>
[Export(typeof(IEtlIrElementToDbtArtifactTranslator))]
public class DsxConnectorSourceTranslator : BaseEtlElementTranslator
{
    readonly IMultiDialectEtlSqlProcessor sqlProcessor;
    readonly IEtlSqlDialectConverterRegistry converterRegistry;

    [ImportingConstructor]
    public DsxConnectorSourceTranslator(
        IMultiDialectEtlSqlProcessor sqlProcessor,
        IEtlSqlDialectConverterRegistry converterRegistry)
    {
        this.sqlProcessor = sqlProcessor;
        this.converterRegistry = converterRegistry;
    }

    public override string TypeNameToApplyTo => typeof(DsxConnectorSourceTransformation).FullName;

    public override ITranslationResult[] Translate(Transformation transformation, IEtlIrToDbtContext ctx)
    {
        if (transformation is not DsxConnectorSourceTransformation connector)
        {
            throw new System.InvalidOperationException();
        }

        // Unknown or future read kinds fall through to the unsupported translation rather than
        // failing the run.
        return connector.ReadDecision.Kind switch
        {
            // No reproducible read: an issue naming the cause, never a fabricated read.
            DsxConnectorReadKind.Unreproducible => TranslateUnreproducible(connector, ctx),
            DsxConnectorReadKind.TablePath => TranslateTablePath(connector, ctx),
            DsxConnectorReadKind.QueryPath => TranslateQueryPath(connector, ctx),
            _ => TranslateAsUnsupported(connector, ctx),
        };
    }

    /// <summary>
    /// Handles <see cref="DsxConnectorReadKind.Unreproducible"/>: registers a conversion-level
    /// issue naming the decision's cause and produces no artifact.
    /// </summary>
    static ITranslationResult[] TranslateUnreproducible(
        DsxConnectorSourceTransformation connector, IEtlIrToDbtContext ctx)
    {
        // A decision with no recorded cause still registers an issue, naming the cause
        // "unspecified".
        return RegisterUnreproducible(connector, ctx, connector.ReadDecision.UnreproducibleCause ?? "unspecified");
    }

    /// <summary>
    /// Registers the conversion-level issue and the not-reproduced component status for an
    /// unreproducible connector, naming <paramref name="cause"/>. Produces no artifact.
    /// </summary>
    static ITranslationResult[] RegisterUnreproducible(
        DsxConnectorSourceTransformation connector, IEtlIrToDbtContext ctx, string cause)
    {
        ctx.RegisterConversionLevelIssue(IssueName.EtlConnectorReadUnspecified, connector.FullName, cause);
        ctx.AssessmentReportsServiceForContainer.RegisterStatus(
            connector.Id,
            EtlReplatformStatus.NotSupported);

        // An empty result is the signal for no artifact; the issue and the NotSupported status
        // are the only output.
        return System.Array.Empty<ITranslationResult>();
    }

    /// <summary>
    /// Fallback that translates the connector as an unsupported transformation.
    /// </summary>
    static ITranslationResult[] TranslateAsUnsupported(
        DsxConnectorSourceTransformation connector, IEtlIrToDbtContext ctx)
    {
        // The connector's column sets are carried over so the unsupported translation keeps the
        // same shape.
        var unsupported = new UnsupportedTransformation
        {
            Name = connector.Name,
            Id = connector.Id,
            Columns = connector.Columns,
            InputColumns = connector.InputColumns,
            OutputColumns = connector.OutputColumns,
            IssueCodeForNotConverted = IssueName.EtlUnsupportedComponent,
        };
        var translator = new UnsupportedTransformationTranslator();
        return translator.Translate(unsupported, ctx);
    }

    /// <summary>
    /// Whether the parsed authored query is a read: a set query, or a query that contains one.
    /// </summary>
    static bool IsSelectRead(ICompound node)
    {
        if (node is null)
        {
            return false;
        }

        return IsSelectReadStatement(SqlUtils.UnwrapSingleStatement(node));
    }

    static bool IsSelectReadStatement(ICompound node)
    {
        // Termination wrappers are peeled off, nesting included, before the statement kind is
        // tested.
        while (node is SqlStatementWithTermination { Statement: { } statement })
        {
            node = statement;
        }

        if (node is SqlSetQuery)
        {
            return true;
        }

        // A query node counts as a read only when some descendant is a set query, so this check
        // must come before the DML test.
        if (node is ISqlQuery)
        {
            return node.Children(false).Cast<Compound>().Any(IsSelectReadStatement);
        }

        // A DML statement is never a read, even if it contains a SELECT (for example INSERT ...
        // SELECT), so its children are not searched.
        if (node is ISqlDml)
        {
            return false;
        }

        // Any other node, such as a wrapper or a block, is a read when any child is one.
        return node.Children(false).Cast<Compound>().Any(IsSelectReadStatement);
    }

    /// <summary>
    /// Table-path read reproduction (<see cref="DsxConnectorReadKind.TablePath"/>): a straight
    /// <c>SELECT &lt;output columns&gt; FROM &lt;source&gt;</c> over the source macro call.
    /// The table name is split into its database, schema and identifier parts; the source
    /// key is built from the identifier.
    /// </summary>
    static ITranslationResult[] TranslateTablePath(
        DsxConnectorSourceTransformation connector, IEtlIrToDbtContext ctx)
    {
        var tableName = connector.TableName;
        if (string.IsNullOrWhiteSpace(tableName))
        {
            // The decision engine always resolves a table name for the table path; defend
            // against an empty one rather than emit an empty source reference.
            return TranslateAsUnsupported(connector, ctx);
        }

        // When the identifier is bound to a job parameter it becomes a Jinja expression;
        // the dbt source key stays static.
        var (databaseName, schemaName, identifier) = SplitTableName(tableName);
        // The source key is always built from the raw identifier, so a parameter-bound name still
        // gives a static key.
        var sourcePartKey = DsxJobParameterResolver.BuildPartKey(identifier);
        var identifierExpression = DsxJobParameterResolver.BuildIdentifierExpression(identifier);
        // The identifier override is set only when the resolver changed the text; a plain name
        // leaves it null and dbt uses the key itself.
        string? identifierJinjaExpression =
            identifierExpression == identifier ? null : identifierExpression;
        // Database and schema qualifiers become Jinja expressions; a schema qualifier also
        // names the source origin.
        string? databaseJinjaExpression = null;
        string? schemaJinjaExpression = null;
        // With no schema qualifier every table-path source shares the raw origin.
        var origin = RawSourceOrigin;
        if (databaseName is not null)
        {
            databaseJinjaExpression = DsxJobParameterResolver.BuildIdentifierExpression(databaseName);
        }

        if (schemaName is not null)
        {
            schemaJinjaExpression = DsxJobParameterResolver.BuildIdentifierExpression(schemaName);
            // The origin comes from the schema's part key, so tables in one schema are grouped
            // under one source, for example raw_ plus the key of SALES.
            origin = "raw_" + DsxJobParameterResolver.BuildPartKey(schemaName);
        }

        // Output columns reproduce the read's projection; without any the select falls
        // back to `*`.
        var hasOutputColumns = connector.OutputColumns.Count > 0;
        var outputExprs = hasOutputColumns
            ? connector.OutputColumns.Select(c => Sql.SingleNameExpr((SqlIdent)c.Name)).ToArray()
            : [Sql.SingleNameExpr((SqlIdent)"*")];

        var sourceCall = CreateSourceCall(sourcePartKey, sourcePartKey, origin);
        var fromClause = Sql.FromClause(true, new SqlFromElement[] { sourceCall });
        var selectBody = Sql.SelectBody(null, outputExprs, new SqlSelectBodyClause[] { fromClause });
        var select = Sql.Select(selectBody);
        if (!hasOutputColumns)
        {
            // A `*` projection may not match the declared output columns, so the model carries an
            // issue.
            select = ctx.AddIssueToElement(select, IssueName.EtlGenericTablePathNoOutputColumns);
        }

        // A discarded authored query is surfaced on the emitted model.
        if (connector.ReadDecision.Branch == 2
            && connector.ReadDecision.DiscardedQuery is { } discardedQuery)
        {
            select = ctx.AddIssueToElement(
                select,
                IssueName.EtlGenericTablePathDiscardedQuery,
                discardedQuery);
        }

        // The row limit is not reproduced; the model names it with the discarded-query issue and
        // the value "LimitRows".
        if (connector.LimitRowsEnabled)
        {
            select = ctx.AddIssueToElement(
                select,
                IssueName.EtlGenericTablePathDiscardedQuery,
                "LimitRows");
        }

        if (connector.UnresolvedTableIdentityParameter is { } unresolvedParameter)
        {
            // The table identity is bound to a job parameter the resolver could not reduce
            // to a single concrete name; the gap is named on the emitted model.
            select = ctx.AddIssueToElement(
                select,
                IssueName.EtlTableIdentityParameterized,
                unresolvedParameter);
        }

        var modelName = ctx.GetModelName(connector);
        var model = new StagingQueryForDbt(
            select,
            modelName,
            connector,
            new DbtArtifactMetadata(null, null, null, null, null, null, null, null, null, null, null, null, false, null, null, null, true));
        var sourceEntry = new DbtSourceEntry(
            sourcePartKey,
            origin,
            databaseJinjaExpression,
            schemaJinjaExpression,
            identifierJinjaExpression);
        return [model, sourceEntry];
    }

    /// <summary>
    /// Splits a table name through <see cref="DsxConnectorTableNameParser"/> into its
    /// <c>database.schema.identifier</c> parts; missing qualifiers are <c>null</c>.
    /// </summary>
    static (string? DatabaseName, string? SchemaName, string Identifier) SplitTableName(string tableName)
    {
        var segments = DsxConnectorTableNameParser.Parse(tableName);
        return segments.Count switch
        {
            0 => (null, null, tableName),
            1 => (null, null, segments[0].Text),
            2 => (null, segments[0].Text, segments[1].Text),
            _ => (segments[0].Text, segments[1].Text, segments[segments.Count - 1].Text),
        };
    }

    /// <summary>
    /// Query-path read reproduction (<see cref="DsxConnectorReadKind.QueryPath"/>): the authored
    /// <c>SelectStatement</c> has its job-parameter tokens replaced by constant placeholders,
    /// is converted through the dialect's ETL SQL processor, and its table references are
    /// rewritten into dbt source references. One <see cref="DbtSourceEntry"/> is emitted per
    /// referenced source.
    /// </summary>
    ITranslationResult[] TranslateQueryPath(
        DsxConnectorSourceTransformation connector, IEtlIrToDbtContext ctx)
    {
        var query = connector.SelectStatement;
        var dialect = connector.Dialect;
        if (string.IsNullOrWhiteSpace(query) || dialect is null)
        {
            // The decision engine always resolves a non-empty query and a supported dialect
            // for the query path; defend against either being absent.
            return TranslateAsUnsupported(connector, ctx);
        }

        // This is checked before parsing so that a missing converter is reported with its own
        // cause.
        if (!converterRegistry.HasConverter(dialect.Value))
        {
            // No ETL SQL dialect converter is registered for the connector's database type,
            // so the authored query cannot be converted: the connector is unreproducible.
            return RegisterUnreproducible(connector, ctx, $"no {dialect.Value} converter is registered for this DataStage run");
        }

        var (processedQuery, placeholders) = DsxJobParameterResolver.SubstituteTokens(query);
        // These maps use case-insensitive keys because the converter may change the placeholder's
        // case.
        var constants = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
        var jinja = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
        var placeholderToToken = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
        for (var i = 0; i < placeholders.Count; i++)
        {
            // Placeholder i maps to the i-th token; for example the second token found becomes
            // SCPLACEHOLDER1VAR standing for #P#.
            var placeholder = $"SCPLACEHOLDER{i}VAR";
            var token = "#" + placeholders[i] + "#";
            constants[placeholder] = token;
            jinja[placeholder] = DsxJobParameterResolver.BuildIdentifierExpression(token);
            placeholderToToken[placeholder] = placeholders[i];
        }

        // The authored text is parsed first: a statement that is not a SELECT read, or a
        // parse fault, makes the connector unreproducible.
        var ingested = sqlProcessor.ParseSqlQuery(
            processedQuery,
            ctx.CurrentFileName,
            dialect.Value);
        // A null parse result or a null root counts the same as a query that is not a read.
        if (ingested?.Root is not { } parsedQuery || !IsSelectRead(parsedQuery))
        {
            return RegisterUnreproducible(connector, ctx, "the authored query is not a SELECT read");
        }

        // Then the same processed text is converted, with the constant placeholders standing
        // in for the resolved job-parameter tokens.
        AstSourceBuilder builder;
        System.Collections.Generic.IEnumerable<(Miberia.Snow.Issues.IssueName Code, object[] Values)> issues;
        try
        {
            (builder, issues) = sqlProcessor.TransformSqlQuery(
                processedQuery,
                ctx.CurrentFileName,
                dialect.Value,
                etlVariablePlaceholderMapping: constants);
        }
        catch (System.NotSupportedException)
        {
            // Only NotSupportedException is turned into an unreproducible connector; any other
            // exception propagates.
            return RegisterUnreproducible(connector, ctx, "the authored query could not be converted (not a SELECT read)");
        }
        var root = builder.Root;
        // Converter issues are attached to the root before references are rewritten, so they stay
        // on the emitted model.
        foreach (var (code, values) in issues)
        {
            root = ctx.AddIssueToElement(root, code, values);
        }

        // The root is written back because AddIssueToElement returns the annotated node.
        builder.Root = root;

        // Table references bound to a resolved token become dbt source keys; parameterized
        // schema groups supply the origin and schema of their sources.
        var schemaGroups = DsxJobParameterResolver.FindParameterizedSchemaGroups(query);
        var identifierBySourceName = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
        var (rewrittenBuilder, referencedSources, _) = RewriteTableReferences(
            builder,
            simpleName =>
            {
                // Names that are not placeholders stay as they are and become source keys under
                // their own name.
                if (!placeholderToToken.TryGetValue(simpleName, out var parameter))
                {
                    return simpleName;
                }

                var token = "#" + parameter + "#";
                var sourceName = DsxJobParameterResolver.BuildPartKey(token);
                // The last write wins when two placeholders map to the same part key.
                identifierBySourceName[sourceName] = DsxJobParameterResolver.BuildIdentifierExpression(token);
                return sourceName;
            },
            (tableOrQuery, _) => tableOrQuery.Options.ToArray(),
            null,
            false,
            null,
            name => schemaGroups.TryGetValue(name, out var group) ? group.Item1 : null);

        // The Jinja map is applied after formatting, so the placeholders appear as plain text in
        // the rendered SQL and are replaced there.
        var renderStringQuery = SqlPlaceholderUtils.ApplyPlaceholderJinjaMap(
            Snowflake.SnowConvert.EtlToDbt.Dbt.DbtSqlFormatter.FormatSqlQuery(rewrittenBuilder.Root, null),
            jinja);
        var modelName = ctx.GetModelName(connector);
        // Rendering uses RawContentsOverride, so the Jinja-bearing text is what ends up in the
        // model rather than the AST.
        var model = new StagingQueryForDbt(
            rewrittenBuilder.Root,
            modelName,
            connector,
            new DbtArtifactMetadata(null, null, null, null, null, null, null, null, null, null, null, null, false, null, null, null, true))
        {
            RawContentsOverride = renderStringQuery,
        };

        // One source entry per referenced source table, rendered beside the model.
        var sourceEntries = new List<ITranslationResult>();
        foreach (var sourceName in referencedSources)
        {
            // When no token is bound, the identifier expression is null and the source key is used
            // as the table name.
            identifierBySourceName.TryGetValue(sourceName, out var identifierExpression);
            if (schemaGroups.TryGetValue(sourceName, out var schemaGroup))
            {
                sourceEntries.Add(new DbtSourceEntry(sourceName, schemaGroup.Item1, null, schemaGroup.Item2, identifierExpression));
            }
            else
            {
                sourceEntries.Add(new DbtSourceEntry(sourceName, RawSourceOrigin, null, null, identifierExpression));
            }
        }

        // The model always comes first, followed by the source entries in reference order.
        return [model, .. sourceEntries];
    }
}
