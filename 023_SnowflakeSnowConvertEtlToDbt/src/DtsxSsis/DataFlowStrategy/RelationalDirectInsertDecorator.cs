/*
 * Folds a narrow shape of SSIS data flow into a single Snowflake INSERT ... SELECT and hands every
 * other flow to the wrapped strategy. ProcessDataFlow first excludes flows inside a for-each-file
 * container, then ResolveEligibleFlow accepts either a direct relational source-to-target edge or
 * a three-node chain through a Data Conversion or Row Count, building one projection per target
 * column. BuildInsertSelect composes the statement, swapping in landing-table names where
 * ingestion identities exist, and BuildRowCountPostStatements adds a variable update read from
 * SQLROWCOUNT after the insert. Lineage and report registration happen only once a flow has been
 * accepted.
 */
using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.DataFlowStrategy;

/// <summary>
/// SQL-only direct-load specialization: SSIS source SELECT users, optional
/// Data Conversion unit, and target INSERT INTO ... SELECT users are folded
/// into one Snowflake INSERT statement.
/// </summary>
public class RelationalDirectInsertDecorator : IDataFlowOutputStrategy
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    /// <summary>
    /// Fallback for every flow this class declines; each rejection path returns its result
    /// unchanged.
    /// </summary>
    private readonly IDataFlowOutputStrategy innerStrategy;
    private readonly IEtlSqlProcessor sqlProcessor;
    private readonly ILogger logger;
    private readonly IIssueCommentGenerator issueCommentGenerator;

    public RelationalDirectInsertDecorator(
        IDataFlowOutputStrategy innerStrategy,
        IEtlSqlProcessor sqlProcessor,
        ILogger logger,
        IIssueCommentGenerator issueCommentGenerator)
    {
        ArgumentNullException.ThrowIfNull(innerStrategy);
        ArgumentNullException.ThrowIfNull(sqlProcessor);
        ArgumentNullException.ThrowIfNull(logger);
        ArgumentNullException.ThrowIfNull(issueCommentGenerator);

        this.innerStrategy = innerStrategy;
        this.sqlProcessor = sqlProcessor;
        this.logger = logger;
        this.issueCommentGenerator = issueCommentGenerator;
    }

    public DataFlowProcessingResult ProcessDataFlow(DataFlowProcessingContext context)
    {
        // Flows inside a for-each-file container always go to the inner strategy, whatever their
        // shape.
        if (context.ParentForEachFileContainer is not null)
            return innerStrategy.ProcessDataFlow(context);

        var eligibleFlow = ResolveEligibleFlow(context.TransformationDag);
        // A null result fails the positional pattern and falls back; otherwise the tuple is
        // deconstructed into four locals.
        if (eligibleFlow is not var (source, target, projections, rowCount))
            return innerStrategy.ProcessDataFlow(context);

        // insertSelect is reassigned below when a marker comment is attached, so it is not used
        // directly.
        var (insertSelect, displayName, ingestionIdentity) = BuildInsertSelect(source, target, projections);

        // Resolution-correlated marker: only when this direct-load relies on the
        // relational-landing inventory being complete (target resolved to a
        // landing table). Plain source->target flows still emit no markers.
        if (ingestionIdentity is not null)
        {
            // The same argument array feeds both the report entry and the SQL comment, so both
            // show identical names.
            var markerArgs = new object[] { displayName, RelationalLandingSqlNames.FormatDisplayName(ingestionIdentity) };
            context.ReportsBuilder.RegisterEwi(target.Id, IssueName.RELATIONAL_LANDING_DIRECT_LOAD, markerArgs);
            insertSelect = issueCommentGenerator.AddIssueCommentToSqlNode(
                insertSelect, (IssueName.RELATIONAL_LANDING_DIRECT_LOAD, markerArgs));
        }

        // Empty when the flow had no Row Count node, so no update follows the insert.
        var postStatements = BuildRowCountPostStatements(rowCount);

        // Falls back to the executable name when the path info carries no current file name.
        var sourceFileName = context.PathInfo.CurrentFileName ?? context.ExecutableName;
        var lineageId = SsisNameUtilities.FormatLineageIdForSourceAndId(
            context.DecoratedSource, sourceFileName, target.Id);
        // Registration runs only after eligibility is confirmed, so a declined flow leaves no
        // lineage or pending entries from this class.
        TargetTranslatorBase.RegisterTargetWriteLineage(target, sourceFileName, lineageId, sqlProcessor, logger);
        context.RegisterSnowflakeScriptTargetElements();
        context.ReportsBuilder.RegisterPendingEntries();

        logger.LogInformation(
            "Folded relational source data flow {Name} into direct INSERT SELECT",
            context.ExecutableName);

        return DataFlowProcessingResult.FromSnowflakeScript(insertSelect, postStatements: postStatements);
    }

    private static (SsisSourceTransformation Source, TargetTransformation Target,
        IReadOnlyList<SqlExpr> Projections, RowCountTransformation? RowCount)? ResolveEligibleFlow(
        DagPipeline<Transformation> dag)
    {
        // Two nodes and one edge is the passthrough shape; ResolvePassthroughFlow checks that the
        // edge really runs from a relational source to a relational target.
        if (dag.Nodes.Count == 2 && dag.Edges.Count == 1)
            return ResolvePassthroughFlow(dag.Edges[0]);

        // Any other shape is declined, for example a flow with a second branch or a fourth
        // component.
        if (dag.Nodes.Count != 3 || dag.Edges.Count != 2)
            return null;

        var sourceNodes = dag.Nodes.Where(IsRelationalSourceNode).ToList();
        var targetNodes = dag.Nodes.Where(IsRelationalTargetNode).ToList();
        // Exactly one source and one target are required, so a flow with two sources or two
        // destinations is declined here.
        if (sourceNodes.Count != 1 || targetNodes.Count != 1)
            return null;

        var sourceNode = sourceNodes[0];
        var targetNode = targetNodes[0];
        // The middle node is whichever remains after removing the source and target nodes.
        var transformationNode = dag.Nodes.Single(node => node != sourceNode && node != targetNode);
        // The type patterns bind typed variables, and the edges must run source to middle to
        // target; a reversed edge or one that skips the middle node rejects the flow.
        if (sourceNode.Element is not SsisSourceTransformation source ||
            targetNode.Element is not TargetTransformation target ||
            !dag.Edges.Any(edge => edge.From == sourceNode && edge.To == transformationNode) ||
            !dag.Edges.Any(edge => edge.From == transformationNode && edge.To == targetNode) ||
            !IsSupportedSourceAndTarget(source, target, targetNode.Type))
        {
            return null;
        }

        switch (transformationNode.Element)
        {
            case DataConversionTransformation conversion:
                // A conversion qualifies only with fail-component error handling and the target
                // fed from its normal output; the Row Count slot stays null so no post statement
                // is built.
                if (SsisDirectLoadEligibility.IsFailComponentDataConversion(conversion) &&
                    SsisDirectLoadEligibility.UsesNormalDataConversionOutput(dag, transformationNode, targetNode) &&
                    TryBuildDataConversionProjection(
                        source, conversion, target, out var conversionProjections))
                {
                    return (source, target, conversionProjections, null);
                }

                // Falls through to null, as does any middle node that is neither a Data Conversion
                // nor a Row Count.
                break;
            case RowCountTransformation rowCount:
                // A Row Count passes columns through unchanged, so the plain projection is used
                // and the transformation is returned to drive the post-insert variable update.
                if (SsisDirectLoadEligibility.HasOneOutputVariable(rowCount) &&
                    TryBuildProjection(source, target, out var projections))
                {
                    return (source, target, projections, rowCount);
                }

                break;
        }

        return null;
    }

    private static (SsisSourceTransformation Source, TargetTransformation Target,
        IReadOnlyList<SqlExpr> Projections, RowCountTransformation? RowCount)? ResolvePassthroughFlow(
        DagEdge<Transformation> edge)
    {
        if (!IsRelationalSourceNode(edge.From) ||
            !IsRelationalTargetNode(edge.To) ||
            edge.From.Element is not SsisSourceTransformation source ||
            edge.To.Element is not TargetTransformation target ||
            !IsSupportedSourceAndTarget(source, target, edge.To.Type) ||
            !TryBuildProjection(source, target, out var projections))
        {
            return null;
        }

        return (source, target, projections, null);
    }

    private static bool IsRelationalSourceNode(DagNode<Transformation> node)
    {
        return node.Element is SsisSourceTransformation &&
            node.Type is "Microsoft.OLEDBSource"
                or "Microsoft.SSISOracleSrc"
                or "Microsoft.DataReaderSourceAdapter"
                or "Microsoft.ADONETSource";
    }

    private static bool IsRelationalTargetNode(DagNode<Transformation> node)
    {
        // The or belongs to the string pattern, so both destination types also need a
        // TargetTransformation element.
        return node.Type is "Microsoft.OLEDBDestination"
                or "Microsoft.SSISOracleDst"
            && node.Element is TargetTransformation;
    }

    private static bool IsSupportedSourceAndTarget(
        SsisSourceTransformation source,
        TargetTransformation target,
        string targetType)
    {
        // The target needs a table name, at least one mapped column and a static table access mode
        // for its component type.
        return IsStaticTableRead(source) &&
            !string.IsNullOrWhiteSpace(target.TableName) &&
            target.Columns.Count > 0 &&
            SsisDirectLoadEligibility.HasStaticTableAccess(targetType, target.AccessMode);
    }

    private static bool IsStaticTableRead(SsisSourceTransformation source)
    {
        // Only access mode "0" with a table name and no query, variable references or parameter
        // bindings is accepted, since the source table becomes the FROM relation as is.
        return source.AccessMode == "0" &&
            !string.IsNullOrWhiteSpace(source.TableName) &&
            string.IsNullOrWhiteSpace(source.SqlQuery) &&
            source.SqlCommandVariableReference is null &&
            source.TableNameVariableReference is null &&
            source.ParameterBindings.Count == 0;
    }

    private static bool TryBuildProjection(
        SsisSourceTransformation source,
        TargetTransformation target,
        out IReadOnlyList<SqlExpr> projections)
    {
        // One expression per target column in target column order, matching the INSERT column list
        // built from the same collection in BuildInsertSelect.
        var projectionList = new List<SqlExpr>(target.Columns.Count);
        foreach (var targetColumn in target.Columns)
        {
            if (!TryBuildSourceColumnExpression(source, targetColumn.TableColumnReference, out var expression))
            {
                // A single unmappable column rejects the whole flow and discards the partial list.
                projections = [];
                return false;
            }

            projectionList.Add(ExternalMetadataCastHelper.Apply(expression, targetColumn));
        }

        projections = projectionList;
        return projectionList.Count > 0;
    }

    private static bool TryBuildDataConversionProjection(
        SsisSourceTransformation source,
        DataConversionTransformation conversion,
        TargetTransformation target,
        out IReadOnlyList<SqlExpr> projections)
    {
        var projectionList = new List<SqlExpr>(target.Columns.Count);
        foreach (var targetColumn in target.Columns)
        {
            var mappedName = targetColumn.TableColumnReference;
            // Matches the conversion whose output name equals the target mapping, ignoring case;
            // SingleOrDefault throws if two conversions share a name that differs only in case.
            var conversionColumn = conversion.ColumnConversions.SingleOrDefault(column =>
                string.Equals(column.TargetName, mappedName, StringComparison.OrdinalIgnoreCase));

            if (conversionColumn is null)
            {
                // Columns the conversion does not produce pass straight through from the source,
                // as in TryBuildProjection.
                if (!TryBuildSourceColumnExpression(source, mappedName, out var expression))
                {
                    projections = [];
                    return false;
                }

                projectionList.Add(ExternalMetadataCastHelper.Apply(expression, targetColumn));
                continue;
            }

            if (!TryBuildSourceColumnExpression(
                    source, conversionColumn.SourceName, out var conversionSourceExpression))
            {
                projections = [];
                return false;
            }

            // The conversion's own cast is applied first and the target metadata cast is layered
            // over it, so a converted column can carry two casts.
            var convertedExpression = Sql.ExplicitCast(
                conversionSourceExpression,
                DataTypeConverter.ConvertToSqlDataType(conversionColumn, Sql));
            projectionList.Add(ExternalMetadataCastHelper.Apply(convertedExpression, targetColumn));
        }

        projections = projectionList;
        return projectionList.Count > 0;
    }

    private static bool TryBuildSourceColumnExpression(
        SsisSourceTransformation source,
        string pipelineColumnName,
        out SqlExpr expression)
    {
        // A blank mapping name fails rather than matching a blank source column.
        if (string.IsNullOrWhiteSpace(pipelineColumnName))
        {
            expression = null!;
            return false;
        }

        // A source column matches by pipeline name or by table column reference, ignoring case;
        // the first match wins.
        var sourceColumn = source.OutputColumns.FirstOrDefault(column =>
            string.Equals(column.Name, pipelineColumnName, StringComparison.OrdinalIgnoreCase) ||
            string.Equals(column.TableColumnReference, pipelineColumnName, StringComparison.OrdinalIgnoreCase));
        if (sourceColumn is null)
        {
            expression = null!;
            return false;
        }

        // Prefers the physical column name because the SELECT reads the table directly; an output
        // "CustName" referencing "CUSTOMER_NAME" emits CUSTOMER_NAME, sanitized.
        var sourceName = sourceColumn.TableColumnReference;
        if (string.IsNullOrWhiteSpace(sourceName))
            sourceName = sourceColumn.Name;

        expression = Sql.SingleNameExpr(EtlNameUtilities.SanitizeIdentifier(sourceName, true));
        return true;
    }

    private static (ISqlStatement Statement, string DisplayName, RelationalLandingIdentity? IngestionIdentity) BuildInsertSelect(
        SsisSourceTransformation source,
        TargetTransformation target,
        IReadOnlyList<SqlExpr> projections)
    {
        // originalName is the insert relation unless a target landing replaces it; displayName is
        // kept for the marker text either way.
        var originalName = SsisDirectLoadEligibility.ComposeQualifiedName(
            target.Database, target.SchemaName, target.TableName);
        var displayName = RelationalLandingSqlNames.FormatDisplayName(
            target.Database, target.SchemaName, target.TableName);

        var relationName = originalName;
        var sourceRelationName = SsisDirectLoadEligibility.ComposeQualifiedName(
            source.DatabaseName, source.SchemaName, source.TableName);
        RelationalLandingIdentity? ingestionIdentity = null;
        var sourceLanding = source.IngestionLanding;
        // A source landing only redirects the FROM relation; it does not set ingestionIdentity, so
        // it alone raises no marker.
        if (sourceLanding is not null)
            sourceRelationName = RelationalLandingSqlNames.BuildQualifiedName(sourceLanding);
        var targetLanding = target.IngestionLanding;
        if (targetLanding is not null)
        {
            ingestionIdentity = targetLanding;
            relationName = RelationalLandingSqlNames.BuildQualifiedName(targetLanding);
        }

        // Insert columns use each target column's Name, in the same order as the projections.
        var columnNames = target.Columns.Select(column => column.Name).ToList();
        var insert = TargetTranslatorBase.BuildInsert(relationName, columnNames, projections, sourceRelationName);
        return (Sf.Stat(insert, semicolon: true), displayName, ingestionIdentity);
    }

    /// <summary>
    /// Builds the row-count variable update that runs after the INSERT.
    /// </summary>
    private static IReadOnlyList<ISqlStatement> BuildRowCountPostStatements(RowCountTransformation? rowCount)
    {
        if (rowCount is null)
            return [];

        // Eligibility required exactly one output variable, so Single finds one reference here.
        var variableReference = rowCount.VariableReferences.Single(reference => reference.IsOutput);
        var variable = variableReference.ReferencedVariable;
        // SQLROWCOUNT holds the rows affected by the preceding INSERT because post statements run
        // after it; the value is wrapped as a variant before updating the variable in its scope.
        var update = VariableCodeGenerationHelper.BuildUpdateControlVariableCallWithLiteralScope(
            variable.ConstantReference,
            VariableCodeGenerationHelper.WrapWithToVariant(Sql.SingleNameExpr("SQLROWCOUNT")),
            variable.Scope);

        return [update];
    }
}
