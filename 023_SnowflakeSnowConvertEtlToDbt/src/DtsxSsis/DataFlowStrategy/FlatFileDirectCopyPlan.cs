/*
 * Decides whether an SSIS data flow that reads a flat file can become one Snowflake COPY INTO, and
 * if so builds the SQL for it. TryResolve checks the transformation DAG, and the parent Foreach
 * File Enumerator container when there is one. On success it returns an immutable plan holding the
 * source, the target, per-column projections, an optional row count and stage-path details.
 * BuildArtifacts turns that plan into the COPY statement, the file format DDL and any post
 * statements. RegisterTargetWriteLineage records table-target lineage from the same plan, so both
 * calls must come after a successful TryResolve.
 */
using System;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using System.Runtime.InteropServices;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.DataFlowStrategy;

public sealed class FlatFileDirectCopyPlan
{
    /// <summary>
    /// Both the error and the truncation disposition of every column conversion must match this
    /// value, ignoring case, before a Data Conversion step can become a plain cast.
    /// </summary>
    private const string FailComponentDisposition = "FailComponent";
    /// <summary>
    /// Searched as a substring of the edge's SSIS_PATH_START metadata to tell an error-output path
    /// from the normal output.
    /// </summary>
    private const string DataConversionErrorOutputName = "Data Conversion Error Output";
    /// <summary>
    /// Option names used only when building the unload options for a flat-file (stage) destination.
    /// </summary>
    private const string FieldDelimiterOption = "FIELD_DELIMITER";
    private const string FieldOptionallyEnclosedByOption = "FIELD_OPTIONALLY_ENCLOSED_BY";
    private const string RecordDelimiterOption = "RECORD_DELIMITER";
    private const string HeaderOption = "HEADER";
    private const string OverwriteOption = "OVERWRITE";
    private const string SingleOption = "SINGLE";
    /// <summary>
    /// Emitted as a bare keyword, not a string literal, for FORCE, HEADER, OVERWRITE and SINGLE.
    /// </summary>
    private const string TrueLiteral = "TRUE";

    /// <summary>
    /// Shared emitter instances; every SQL node in this class is built through these two.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    public required FlatFileSourceTransformation Source { get; init; }
    public required TargetTransformation Target { get; init; }
    /// <summary>
    /// One expression per target column, in the same order as Target.Columns. BuildCopyInto lists
    /// the column names in that order, and BuildCopyIntoStage pairs the two lists by position.
    /// </summary>
    public required IReadOnlyList<SqlExpr> Projections { get; init; }

    /// <summary>
    /// Null unless the middle node of a three-node flow is a row count with exactly one output
    /// variable; when set, BuildArtifacts emits a post statement that stores the loaded row count.
    /// </summary>
    public RowCountTransformation RowCount { get; init; }

    /// <summary>
    /// Regex Snowflake applies to file names during <c>COPY INTO ... PATTERN = '...'</c>.
    /// Present only when the flow originates from a collapsible Foreach File Enumerator
    /// (Folder + FileSpec from the container, RecurseFolders taken into account).
    /// <c>null</c> indicates a load with no pattern filter.
    /// </summary>
    public string CopyPattern { get; init; }

    /// <summary>
    /// RefId of the Foreach File Enumerator container when it holds a single enabled Data Flow Task
    /// with no property expressions or event handlers and is structurally isolated in its package.
    /// In that case the per-file <c>COPY INTO</c> uses <see cref="CopyPattern"/> instead of a
    /// per-iteration stage path. Null otherwise.
    /// </summary>
    public string CollapsedForEachContainerRefId { get; init; }

    /// <summary>
    /// RefId of the originating Foreach File Enumerator container. Null for straight-line file sources.
    /// </summary>
    public string ForEachContainerRefId { get; init; }

    /// <summary>
    /// Set only on the Foreach path, where it is built from the enumerator folder. When null,
    /// BuildArtifacts derives a file path from the source connection instead.
    /// </summary>
    public string ForEachFileStagePath { get; init; }

    /// <summary>
    /// Set only on the Foreach path when the container is not collapsed. When present, BuildSource
    /// reads from this expression instead of the static stage path.
    /// </summary>
    public SqlExpr DynamicStagePath { get; init; }

    /// <summary>
    /// Has two branches: a flow inside a Foreach File Enumerator, and a straight-line flow. The out
    /// value is non-null exactly when true is returned.
    /// </summary>
    public static bool TryResolve(DataFlowProcessingContext context, [NotNullWhen(true)] out FlatFileDirectCopyPlan plan)
    {
        plan = null;

        if (context.ParentForEachFileContainer is { } parentContainer)
        {
            // Rejects the container when its enumerator cannot be read. This happens when a
            // property expression targets anything but Directory, when it has not exactly one
            // variable mapping, or when it is not a file enumerator.
            if (!TryGetForEachFileOptions(parentContainer, out var folder, out var fileSpec, out var traverseSubfolders, out var retrieveMode, out var mappedVariable)) return false;

            // Foreach flows resolve without requiring a resolvable file name and never allow a
            // flat-file destination, because ResolveEligibleFlow is called with its default of
            // false for stage destinations.
            if (!TryResolveForEachEligibleFlow(
                    context.TransformationDag,
                    retrieveMode,
                    mappedVariable,
                    out var source,
                    out var target,
                    out var projections,
                    out var rowCount)) return false;

            var containerRefId = parentContainer.RefId.Value.AsString();
            // Built from the enumerator folder rather than from a single file, so one path covers
            // every file the loop would visit.
            var forEachStagePath = FlatFileStageHelper.BuildSsisBoundForEachLandStagePath(
                source.LandPackageName,
                source.ConnectionManagerName,
                source.IsProjectLevelConnection,
                source.ConnectionManagerDtsId,
                source.ProjectScope,
                folder);
            string copyPattern = null;
            string collapsedForEachContainerRefId = null;
            SqlExpr dynamicStagePath = null;
            // A row count always forces the non-collapsed branch. A collapsed load also needs a
            // single enabled pipeline child, no expressions or event handlers, and a container
            // that nothing depends on.
            if (rowCount is null && CanCollapseContainer(context.PackageExecutable, parentContainer))
            {
                // Collapsed: one COPY INTO filters the folder with a regex made from FileSpec and
                // the recurse flag, and no dynamic path is set.
                copyPattern = SsisForEachFileEnumeratorUtils.BuildCopyPattern(fileSpec, traverseSubfolders);
                collapsedForEachContainerRefId = containerRefId;
            }
            else
            {
                var packageName = source.PackageName;
                // A scoped package name, when present, takes precedence over the plain package
                // name in the variable that holds the per-iteration path.
                if (source.ScopedPackageName is { } scopedName)
                {
                    packageName = SsisNameUtilities.ObjectPackageName(scopedName);
                }

                // Not collapsed: the load reads from the STAGE_FILE_PATH field of a per-container
                // row variable, so each iteration picks its own file at run time.
                dynamicStagePath = BuildForEachStagePathExpression(packageName, containerRefId);
            }

            plan = new FlatFileDirectCopyPlan
            {
                Source = source,
                Target = target,
                Projections = projections,
                RowCount = rowCount,
                CopyPattern = copyPattern,
                CollapsedForEachContainerRefId = collapsedForEachContainerRefId,
                ForEachContainerRefId = containerRefId,
                ForEachFileStagePath = forEachStagePath,
                DynamicStagePath = dynamicStagePath,
            };
            return true;
        }

        // Straight-line flows keep the default that requires a resolvable file name, and they may
        // also end in a flat-file destination, which makes the COPY an unload to a stage.
        if (ResolveEligibleFlow(context.TransformationDag, allowStageDestination: true) is not var (directSource, directTarget, directProjections, directRowCount))
            return false;

        plan = new FlatFileDirectCopyPlan
        {
            Source = directSource,
            Target = directTarget,
            Projections = directProjections,
            RowCount = directRowCount,
        };
        return true;
    }

    public (ISqlStatement CopyStatement, string FileFormatDdl, IReadOnlyList<ISqlStatement> PostStatements) BuildArtifacts()
    {
        var formatName = SsisFlatFileStageRead.BuildFileFormatName(Source);
        // The Foreach path supplies a folder path. Otherwise the file path comes from the
        // connection string and connection manager identity.
        var stagePath = ForEachFileStagePath ?? FlatFileStageHelper.BuildSsisBoundLandStageFilePath(
            Source.LandPackageName,
            Source.ConnectionString,
            Source.ConnectionManagerName,
            Source.IsProjectLevelConnection,
            Source.ConnectionManagerDtsId,
            Source.ProjectScope);
        // A flat-file destination produces an unload into the destination's stage. Every other
        // target produces a table load, which also applies any CopyPattern.
        ISqlStatement copyStatement = Target is SsisFlatFileDestinationTransformation flatFileTarget
            ? BuildCopyIntoStage(flatFileTarget, Projections, stagePath, DynamicStagePath, formatName)
            : BuildCopyInto(Target, Projections, stagePath, DynamicStagePath, formatName, CopyPattern);
        var fileFormatDdl = SsisFlatFileStageRead.GenerateCopyFileFormatDdl(
            Source,
            formatName);
        // Yields an empty list when there is no row count.
        var postStatements = BuildRowCountPostStatements(RowCount);
        return (copyStatement, fileFormatDdl, postStatements);
    }

    public void RegisterTargetWriteLineage(
        DataFlowProcessingContext context,
        Services.SqlProcessing.IEtlSqlProcessor sqlProcessor,
        Microsoft.Extensions.Logging.ILogger logger)
    {
        // The current file name wins over the executable name, so lineage ids from the same
        // package stay tied to the file being converted.
        var sourceFileName = context.PathInfo.CurrentFileName ?? context.ExecutableName;
        var lineageId = SsisNameUtilities.FormatLineageIdForSourceAndId(context.DecoratedSource, sourceFileName, Target.Id);
        // Stage destinations have no table to record, so the id computed above is not used for
        // them.
        if (Target is SsisFlatFileDestinationTransformation)
        {
            return;
        }

        TargetTranslatorBase.RegisterTargetWriteLineage(Target, sourceFileName, lineageId, sqlProcessor, logger);
    }

    /// <summary>
    /// Accepts only two DAG shapes. The first is source→target, which goes to
    /// ResolvePassthroughFlow. The second is source→middle→target, where the middle node is either
    /// a fail-on-error Data Conversion or a row count. Returns null for anything else.
    /// </summary>
    private static (FlatFileSourceTransformation Source, TargetTransformation Target, IReadOnlyList<SqlExpr> Projections, RowCountTransformation RowCount)? ResolveEligibleFlow(
        DagPipeline<Transformation> dag,
        bool requireResolvableFileName = true,
        bool allowStageDestination = false,
        string forEachMappedVariable = null)
    {
        if (dag.Nodes.Count == 2 && dag.Edges.Count == 1)
            return ResolvePassthroughFlow(dag.Edges[0], requireResolvableFileName, allowStageDestination, forEachMappedVariable);
        // Any other node or edge count, such as a four-node flow with a Sort in the middle, cannot
        // be a direct copy.
        if (dag.Nodes.Count != 3 || dag.Edges.Count != 2) return null;

        var sourceNodes = dag.Nodes.Where(node =>
            node.Type == "Microsoft.FlatFileSource"
            && node.Element is FlatFileSourceTransformation).ToList();
        if (sourceNodes.Count != 1) return null;

        // The three-node shape accepts only OLE DB or Oracle table destinations; flat-file
        // destinations are handled only in the two-node shape.
        var targetNodes = dag.Nodes.Where(node =>
            (node.Type is "Microsoft.OLEDBDestination" or "Microsoft.SSISOracleDst")
            && node.Element is TargetTransformation).ToList();
        if (targetNodes.Count != 1) return null;

        var sourceNode = sourceNodes[0];
        var targetNode = targetNodes[0];
        // The source and target come from disjoint type filters, so with three nodes exactly one
        // node is left as the middle step.
        var transformationNode = dag.Nodes.Single(node => node != sourceNode && node != targetNode);
        var source = sourceNode.Element as FlatFileSourceTransformation;
        var target = targetNode.Element as TargetTransformation;
        // With only two edges, these checks pin the chain to source→middle→target, so no branch or
        // reversed edge can pass.
        if (source is null
            || target is null
            || !dag.Edges.Any(edge => edge.From == sourceNode && edge.To == transformationNode)
            || !dag.Edges.Any(edge => edge.From == transformationNode && edge.To == targetNode)
            || !IsSupportedSourceAndTarget(source, target, targetNode.Type, requireResolvableFileName, forEachMappedVariable))
            return null;

        // A Data Conversion qualifies only when every column fails the component on error and
        // truncation, and only when the edge to the target leaves the normal output. Under those
        // conditions a SQL cast keeps the same all-or-nothing outcome.
        if (transformationNode.Element is DataConversionTransformation conversion
            && IsFailComponentDataConversion(conversion)
            && UsesNormalDataConversionOutput(dag, transformationNode, targetNode)
            && TryBuildDataConversionProjection(source, conversion, target, out var conversionProjections))
            return (source, target, conversionProjections, null);

        // A row count passes rows through unchanged, so the projections are those of a plain copy
        // and the row count is kept for the post statement.
        if (transformationNode.Element is RowCountTransformation rowCount
            && HasOneOutputVariable(rowCount)
            && SsisFlatFileStageRead.TryBuildCopyProjection(source, target, out var projections))
            return (source, target, projections, rowCount);

        // Any other middle transformation, or a failed projection, disqualifies the flow.
        return null;
    }

    private static (FlatFileSourceTransformation Source, TargetTransformation Target, IReadOnlyList<SqlExpr> Projections, RowCountTransformation RowCount)? ResolvePassthroughFlow(
        DagEdge<Transformation> edge,
        bool requireResolvableFileName = true,
        bool allowStageDestination = false,
        string forEachMappedVariable = null)
    {
        // The edge must start at a flat-file source and end at some target transformation; the
        // concrete target type is checked below.
        if (edge.From.Type != "Microsoft.FlatFileSource"
            || edge.From.Element is not FlatFileSourceTransformation source
            || edge.To.Element is not TargetTransformation target)
            return null;

        // Tried first, and only when the caller allows stage destinations.
        if (allowStageDestination && edge.To.Type == "Microsoft.FlatFileDestination"
            && target is SsisFlatFileDestinationTransformation flatFileTarget
            && IsSupportedStageDestination(source, flatFileTarget, requireResolvableFileName)
            && SsisFlatFileStageRead.TryBuildCopyProjection(source, target, out var stageProjections))
            return (source, target, stageProjections, null);

        // Otherwise only OLE DB or Oracle destinations with static table access and a buildable
        // projection are accepted.
        if ((edge.To.Type is not ("Microsoft.OLEDBDestination" or "Microsoft.SSISOracleDst")
            || !IsSupportedSourceAndTarget(source, target, edge.To.Type, requireResolvableFileName, forEachMappedVariable)
            || !SsisFlatFileStageRead.TryBuildCopyProjection(source, target, out var projections)))
        {
            return null;
        }

        return (source, target, projections, null);
    }

    private static bool IsSupportedStageDestination(
        FlatFileSourceTransformation source,
        SsisFlatFileDestinationTransformation target,
        bool requireResolvableFileName)
    {
        // The unload needs a bound landing stage, overwrite mode and at least one column; without
        // columns the zipped select list would be empty.
        return SsisFlatFileStageRead.IsDirectCopySupported(
            source,
            requireResolvableFileName)
            && target.HasBoundLandStage
            && target.Overwrite
            && target.Columns.Count > 0;
    }

    /// <summary>
    /// Requires exactly one output variable with both a name and a scope. Passing this check is
    /// what lets BuildRowCountPostStatements call Single safely.
    /// </summary>
    private static bool HasOneOutputVariable(RowCountTransformation rowCount)
    {
        var outputs = rowCount.VariableReferences.Where(reference => reference.IsOutput).ToList();
        return outputs.Count == 1
            && !string.IsNullOrWhiteSpace(outputs[0].ReferencedVariable.ConstantReference)
            && !string.IsNullOrWhiteSpace(outputs[0].ReferencedVariable.Scope);
    }

    private static IReadOnlyList<ISqlStatement> BuildRowCountPostStatements(RowCountTransformation rowCount)
    {
        if (rowCount is null) return [];
        // Only plans whose row count passed HasOneOutputVariable reach this point, so exactly one
        // output reference exists.
        var output = rowCount.VariableReferences.Single(reference => reference.IsOutput).ReferencedVariable;
        var loadedRows = BuildLoadedRowCountExpression();
        // The count is wrapped as a variant and written to the control variable under its literal
        // scope.
        return[VariableCodeGenerationHelper.BuildUpdateControlVariableCallWithLiteralScope(
            output.ConstantReference,
            VariableCodeGenerationHelper.WrapWithToVariant(loadedRows),
            output.Scope)];
    }

    /// <summary>
    /// RESULT_SCAN(LAST_QUERY_ID()) reads the result of the previous query, so this statement must
    /// run directly after the COPY INTO. COALESCE turns an empty result into 0, for example when no
    /// files matched.
    /// </summary>
    private static SqlExpr BuildLoadedRowCountExpression()
    {
        return Sql.LiteralExpr(Sql.Literal(
            "(SELECT COALESCE(SUM(rows_loaded), 0) FROM TABLE(RESULT_SCAN(LAST_QUERY_ID())))"));
    }

    /// <summary>
    /// Builds one projection per target column. A column produced by a conversion becomes an
    /// explicit cast of its source column, for example a target column amount mapped from
    /// conversion source AmountText becomes CAST(AmountText expression AS converted type). Any
    /// other column is read straight from the file under its own name.
    /// </summary>
    private static bool TryBuildDataConversionProjection(
        FlatFileSourceTransformation source,
        DataConversionTransformation conversion,
        TargetTransformation target,
        out IReadOnlyList<SqlExpr> projections)
    {
        var result = new List<SqlExpr>(target.Columns.Count);
        foreach (var targetColumn in target.Columns)
        {
            var mappedName = targetColumn.TableColumnReference;
            // The conversion output name is matched to the target column's mapped name, ignoring
            // case.
            var conversionColumn = conversion.ColumnConversions.SingleOrDefault(column =>
                string.Equals(column.TargetName, mappedName, StringComparison.OrdinalIgnoreCase));
            if (conversionColumn is not null)
            {
                if (!SsisFlatFileStageRead.TryBuildCopyColumnExpression(source, conversionColumn.SourceName, out var sourceExpression))
                {
                    // If any source column cannot be read from the staged file, the whole
                    // projection is abandoned.
                    projections = [];
                    return false;
                }

                var cast = Sql.ExplicitCast(
                    sourceExpression,
                    DataTypeConverter.ConvertToSqlDataType(conversionColumn, Sql));
                // The target's external metadata may add another cast on top of the conversion
                // cast.
                result.Add(ExternalMetadataCastHelper.Apply(cast, targetColumn));
                continue;
            }

            if (!SsisFlatFileStageRead.TryBuildCopyColumnExpression(source, mappedName, out var targetExpression))
            {
                projections = [];
                return false;
            }

            result.Add(ExternalMetadataCastHelper.Apply(targetExpression, targetColumn));
        }

        projections = result;
        // A target with no columns yields false even though the loop never failed.
        return result.Count > 0;
    }

    private static bool IsFailComponentDataConversion(DataConversionTransformation conversion)
    {
        // An empty conversion list is rejected, so a Data Conversion with no columns is never
        // treated as a pass-through.
        return conversion.ColumnConversions.Count > 0
            && conversion.ColumnConversions.All(column =>
                string.Equals(column.ErrorRowDisposition, FailComponentDisposition, StringComparison.OrdinalIgnoreCase)
                && string.Equals(column.TruncationRowDisposition, FailComponentDisposition, StringComparison.OrdinalIgnoreCase));
    }

    private static bool UsesNormalDataConversionOutput(
        DagPipeline<Transformation> dag,
        DagNode<Transformation> conversionNode,
        DagNode<Transformation> targetNode)
    {
        var edge = dag.Edges.Single(edge => edge.From == conversionNode && edge.To == targetNode);
        // Treated as the normal output when the path has no start metadata, or when that metadata
        // does not mention the error output.
        return !edge.TryGetMetadata("SSIS_PATH_START", out var start) ||
               start?.Contains(DataConversionErrorOutputName, StringComparison.OrdinalIgnoreCase) != true;
    }

    private static bool IsSupportedSourceAndTarget(
        FlatFileSourceTransformation source,
        TargetTransformation target,
        string targetType,
        bool requireResolvableFileName = true,
        string forEachMappedVariable = null)
    {
        // The source must support a direct copy, and the target needs a non-blank table name, at
        // least one column and a static access mode.
        return SsisFlatFileStageRead.IsDirectCopySupported(
            source,
            requireResolvableFileName,
            forEachMappedVariable)
            && !string.IsNullOrWhiteSpace(target.TableName)
            && target.Columns.Count > 0
            && HasStaticTableAccess(targetType, target.AccessMode);
    }

    private static bool HasStaticTableAccess(string targetType, string accessMode)
    {
        // Oracle destinations must have no access mode at all; OLE DB destinations accept only the
        // values "0" and "3".
        return targetType == "Microsoft.SSISOracleDst"
            ? accessMode is null
            : accessMode is "0" or "3";
    }

    /// <summary>
    /// First tries the generic shapes. If none fits, it accepts one extra shape: source→Derived
    /// Column→table, where the Derived Column adds only the file name held in the loop's mapped
    /// variable, and that value is then taken from METADATA$FILENAME.
    /// </summary>
    private static bool TryResolveForEachEligibleFlow(
        DagPipeline<Transformation> dag,
        RetrieveFileNameMode retrieveMode,
        string mappedVariable,
        out FlatFileSourceTransformation source,
        out TargetTransformation target,
        out IReadOnlyList<SqlExpr> projections,
        out RowCountTransformation rowCount)
    {
        if (ResolveEligibleFlow(dag, requireResolvableFileName: false, forEachMappedVariable: mappedVariable) is var (resolvedSource, resolvedTarget, resolvedProjections, resolvedRowCount))
        {
            source = resolvedSource;
            target = resolvedTarget;
            projections = resolvedProjections;
            rowCount = resolvedRowCount;
            return true;
        }

        // Outputs are reset before the fallback so that every false return leaves them empty.
        source = null;
        target = null;
        projections = [];
        rowCount = null;

        if (dag.Nodes.Count != 3 || dag.Edges.Count != 2)
            return false;

        // Exactly one node of each role must be present; otherwise the node stays null and the
        // check below fails.
        var sourceNode = dag.Nodes.SingleOrDefault(node =>
            node.Type == "Microsoft.FlatFileSource" && node.Element is FlatFileSourceTransformation);
        var expressionNode = dag.Nodes.SingleOrDefault(node =>
            node.Type == "Microsoft.DerivedColumn" && node.Element is ExpressionTransformation);
        var targetNode = dag.Nodes.SingleOrDefault(node =>
            node.Type is "Microsoft.OLEDBDestination" or "Microsoft.SSISOracleDst" && node.Element is TargetTransformation);
        var folderSource = sourceNode?.Element as FlatFileSourceTransformation;
        if (folderSource is null || expressionNode?.Element is not ExpressionTransformation outputExpression
            || targetNode?.Element is not TargetTransformation folderTarget
            || !dag.Edges.Any(edge => edge.From == sourceNode && edge.To == expressionNode)
            || !dag.Edges.Any(edge => edge.From == expressionNode && edge.To == targetNode)
            || !IsSupportedSourceAndTarget(folderSource, folderTarget, targetNode.Type, requireResolvableFileName: false, forEachMappedVariable: mappedVariable))
            return false;

        var outputColumns = outputExpression.OutputColumns.OfType<ColumnExpression>().ToList();
        var variableReferences = dag.Nodes.SelectMany(node => node.Element.VariableReferences).ToList();
        // The Derived Column must add exactly one column whose expression is exactly
        // @[mappedVariable], for example @[User::FileName], and there must be just one variable
        // reference in the whole DAG.
        if (outputColumns.Count != 1 || variableReferences.Count != 1
            || !string.Equals(outputColumns[0].Expression, $"@[{mappedVariable}]", StringComparison.Ordinal))
            return false;

        // Counts the target columns filled from the file name; the check after the loop requires
        // exactly one.
        var metadataCount = 0;
        var metadataProjections = new List<SqlExpr>(folderTarget.Columns.Count);
        foreach (var targetColumn in folderTarget.Columns)
        {
            // A column that exists in the file is copied from it.
            if (SsisFlatFileStageRead.TryBuildCopyColumnExpression(folderSource, targetColumn.TableColumnReference, out var columnExpression))
            {
                metadataProjections.Add(ExternalMetadataCastHelper.Apply(columnExpression, targetColumn));
                continue;
            }

            // A column not in the file must be the derived file-name column, otherwise no direct
            // copy is possible.
            if (!string.Equals(targetColumn.TableColumnReference, outputColumns[0].Name, StringComparison.OrdinalIgnoreCase))
                return false;

            // METADATA$FILENAME is trimmed to the form the enumerator would have returned: fully
            // qualified, name with extension, or name only.
            var metadataExpression = SsisForEachFileEnumeratorUtils.EmitFileNameExtractionExpression(
                retrieveMode,
                Sql.SingleNameExpr("METADATA$FILENAME"));
            metadataProjections.Add(ExternalMetadataCastHelper.Apply(
                metadataExpression,
                targetColumn));
            metadataCount++;
        }

        // Zero means the derived column never reached the target, so the data flow does not fit
        // this shape.
        if (metadataCount != 1)
            return false;

        source = folderSource;
        target = folderTarget;
        projections = metadataProjections;
        return true;
    }

    internal static bool TryGetForEachFileOptions(
        DtsxControlFlowExecutable container,
        out string folder,
        out string fileSpec,
        out bool traverseSubfolders,
        out RetrieveFileNameMode retrieveMode,
        out string mappedVariable)
    {
        // Defaults stand when the enumerator has no entry for a field: an empty folder, the "*.*"
        // spec, no recursion and fully qualified names.
        folder = string.Empty;
        fileSpec = "*.*";
        traverseSubfolders = false;
        retrieveMode = RetrieveFileNameMode.FullyQualified;
        mappedVariable = string.Empty;
        var enumerator = container.ForEachEnumerator.SingleOrDefault();
        // Blank mapping names are dropped before the count check, so the container needs exactly
        // one named mapping.
        var mappings = container.ForEachVariableMappings.Select(mapping => mapping.VariableName.Value.AsString()).Where(name => !string.IsNullOrWhiteSpace(name)).ToList();
        // Only a Directory property expression is tolerated; an expression on any other property
        // makes the result unpredictable at conversion time.
        var expressionPropertyNames = enumerator?.PropertyExpressions.ToPropertyExpressionDictionary().Keys.ToList() ?? [];
        if (enumerator is null
            || expressionPropertyNames.Any(name => !string.Equals(name, "Directory", StringComparison.OrdinalIgnoreCase))
            || mappings.Count != 1
            || enumerator.ObjectData.ForeachElement.HasValue is not true
            || enumerator.ObjectData.ForeachElement.Value is not DtsxForEachFileEnumeratorProperties enumeratorProperties)
            return false;

        // Entries are applied in order, so a later entry for the same field overwrites an earlier
        // one.
        foreach (var property in enumeratorProperties.Properties)
        {
            // The else-if chain reads only the first field present in each entry.
            if (property.Folder.HasValue)
                folder = property.Folder.Value.Value.AsString() ?? string.Empty;
            else if (property.FileSpec.HasValue)
                fileSpec = property.FileSpec.Value.Value.AsString();
            else if (property.Recurse.HasValue)
            {
                var recurse = property.Recurse.Value.Value.AsString();
                // Both "-1" and "True" (any case) turn recursion on; any other value, such as "0"
                // or "False", turns it off.
                traverseSubfolders = recurse == "-1" || string.Equals(recurse, bool.TrueString, StringComparison.OrdinalIgnoreCase);
            }
            else if (property.FileNameRetrievalType.HasValue)
            {
                // "1" maps to name and extension and "2" to name only; any other value, including
                // "0", falls back to fully qualified.
                retrieveMode = property.FileNameRetrievalType.Value.Value.AsString() switch
                {
                    "1" => RetrieveFileNameMode.NameAndExtension,
                    "2" => RetrieveFileNameMode.NameOnly,
                    _ => RetrieveFileNameMode.FullyQualified,
                };
            }
        }
        mappedVariable = mappings[0];
        return true;
    }

    private static bool CanCollapseContainer(DtsxExecutable package, DtsxControlFlowExecutable container)
    {
        // Disabled children are ignored, so a container with one enabled pipeline and several
        // disabled tasks can still collapse.
        var children = container.Executables
            .SelectMany(executables => executables.Executables)
            .Where(child => !child.IsDisabled())
            .ToList();

        return children.Count == 1
            && children[0].ExecutableType.Value.AsString() is "Microsoft.Pipeline"
            && !children[0].PropertyExpressions.Any()
            && !children[0].EventHandlers.Any()
            && !container.PropertyExpressions.Any()
            && !container.EventHandlers.Any()
            && IsStructurallyIsolatedContainer(package, container);
    }

    /// <summary>
    /// The container may collapse only if the package has no expressions or event handlers, holds
    /// it as a direct child, and every enabled executable is the container or runs before it.
    /// </summary>
    private static bool IsStructurallyIsolatedContainer(
        DtsxExecutable package,
        DtsxControlFlowExecutable container)
    {
        if (package.PropertyExpressions.Any() || package.EventHandlers.Any())
            return false;
        if (!package.Executables.HasValue)
            return false;
        var executables = package.Executables.Value.Executables.ToList();
        // A container nested deeper than the package's top level is never considered isolated.
        if (!executables.Any(executable => executable == container))
            return false;

        // Grows the set of names from the container back through precedence constraints, adding
        // each constraint's initial task whenever its final task is already in the set.
        var predecessorNames = new HashSet<string>(StringComparer.Ordinal) { container.RefId.Value.AsString() };
        var changed = true;
        // Repeats until a full pass adds nothing. The set only grows and is bounded by the
        // constraint count, so the loop ends.
        while (changed)
        {
            changed = false;
            foreach (var constraint in package.PrecedenceConstraints)
            {
                if (!predecessorNames.Contains(constraint.GetFinalTaskName()))
                    continue;
                if (predecessorNames.Add(constraint.GetInitialTaskName()))
                    changed = true;
            }
        }

        // With A→B→Container the set is {Container, B, A}; an enabled task D after the container,
        // or one with no constraint to it, is not in the set, so the result is false.
        return executables
            .Where(executable => !executable.IsDisabled())
            .All(executable => predecessorNames.Contains(executable.RefId.Value.AsString()));
    }

    /// <summary>
    /// Builds COPY INTO table (columns) FROM (SELECT projections FROM stage), with an optional
    /// PATTERN and FORCE = TRUE.
    /// </summary>
    private static ISqlStatement BuildCopyInto(TargetTransformation target, IReadOnlyList<SqlExpr> projections, string stagePath, SqlExpr dynamicStagePath, string formatName, string copyPattern)
    {
        var statBuilder = new SfStat.Builder
        {
            Semicolon = true,
        };
        var copyIntoBuilder = statBuilder.GetStatBuilder(SfCopyInto.Factory);

        copyIntoBuilder.TargetName = ComposeCopyTargetName(target);
        // Column names follow Target.Columns order, which is the same order as the projections.
        copyIntoBuilder.ColNames = Sf.CopyIntoColNames(
            Sequence.Create<SqlExpr, SqlComma>(
                target.Columns.Select(BuildTargetColumnExpression).ToList()));

        copyIntoBuilder.SetSourceBuilder(BuildSource(
            projections,
            stagePath,
            dynamicStagePath,
            formatName));

        var copyOptions = new List<ISfCopyIntoOption>();
        if (!string.IsNullOrEmpty(copyPattern))
        {
            // Snowflake applies the regex to the staged file name during COPY INTO.
            copyOptions.Add(Sf.NameExprValue(
                Sql.SimpleName("PATTERN"),
                equal: true,
                value: Sql.LiteralExpr(Sql.Literal(
                    SsisForEachFileEnumeratorUtils.EscapeSqlStringLiteralContent(copyPattern)))));
        }
        // FORCE is added on every table load, whether or not a pattern is set.
        copyOptions.Add(Sf.NameExprValue(
            Sql.SimpleName("FORCE"),
            // TRUE is a reserved keyword, not a dbt variable — emit a bare keyword expression.
            equal: true,
            value: Sql.SingleNameExpr(TrueLiteral)));
        copyIntoBuilder.Options = Sequence.Create<ISfCopyIntoOption>(copyOptions);
        return statBuilder.Build();
    }

    /// <summary>
    /// Joins the database, schema and table with dots and skips blank parts. For example, an empty
    /// database, schema dbo and table My Table give dbo."My Table".
    /// </summary>
    private static SqlName ComposeCopyTargetName(TargetTransformation target)
    {
        SqlName fullName = null;
        foreach (var part in new[] { target.Database, target.SchemaName, target.TableName })
        {
            if (string.IsNullOrWhiteSpace(part))
                continue;
            var partName = Sql.SimpleName(QuoteWhenNotBareIdentifier(part));
            fullName = fullName is null
                ? partName
                : Sql.DotName(fullName, partName);
        }

        // Reached only when every part is blank, giving a single name from the table name or an
        // empty string.
        return fullName ?? Sql.SimpleName(target.TableName ?? string.Empty);
    }

    /// <summary>
    /// Double-quotes a SQL identifier unless it is already quoted or contains only
    /// alphanumeric characters.
    /// </summary>
    private static string QuoteWhenNotBareIdentifier(string identifier)
        => CommonUtils.StartsAndEndsWithDoubleQuotes(identifier)
            || CommonUtils.ContainsOnlyAlphaNumericCharacters(identifier)
                ? identifier
                : EtlIdentifierQuoting.Quote(identifier);

    /// <summary>
    /// Builds an unload: COPY INTO the destination's landing stage FROM a SELECT over the source
    /// stage, with every projection aliased to a target column name.
    /// </summary>
    private static ISqlStatement BuildCopyIntoStage(SsisFlatFileDestinationTransformation target, IReadOnlyList<SqlExpr> projections, string sourceStagePath, SqlExpr dynamicSourceStagePath, string sourceFormatName)
    {
        var statBuilder = new SfStat.Builder
        {
            Semicolon = true,
        };
        var copyIntoBuilder = statBuilder.GetStatBuilder(SfCopyInto.Factory);

        var targetStagePath = FlatFileStageHelper.BuildSsisBoundLandStagePath(target.PackageName);
        copyIntoBuilder.TargetName = Sql.SimpleName(Sql.Ident($"@{targetStagePath}"));
        // Pairs projections and target columns by position; Zip stops at the shorter list.
        var selectItems = projections.Zip(target.Columns,
                (expression, column) => Sql.ExprAlias(
                    expression,
                    Sql.AsClause(Sql.SimpleName(EtlNameUtilities.SanitizeIdentifier(column.Name)))))
            .Cast<SqlExpr>()
            .ToList();

        copyIntoBuilder.SetSourceBuilder(BuildSource(selectItems, sourceStagePath, dynamicSourceStagePath, sourceFormatName));
        copyIntoBuilder.Options = BuildStageUnloadOptions(target);

        return statBuilder.Build();
    }

    private static List<ISfCopyIntoOption> BuildStageUnloadOptions(SsisFlatFileDestinationTransformation target)
    {
        // The field delimiter is always written; enclosure and record delimiter are added only
        // when set.
        var formatOptions = new List<SqlNameExprValue> {
            LiteralOption(FieldDelimiterOption, target.FieldDelimiter)
        };

        if (target.FieldOptionallyEnclosedBy is not null)
            formatOptions.Add(LiteralOption(FieldOptionallyEnclosedByOption, target.FieldOptionallyEnclosedBy));

        if (target.RecordDelimiter is not null)
            formatOptions.Add(LiteralOption(RecordDelimiterOption, target.RecordDelimiter, escapeBackslash: false));

        var fileFormat = Sf.FileFormatClause(
            Sf.FileFormat(
                Sf.FileTypeKeyword(FileType.Csv),
                Sequence.Create(formatOptions)),
            true,
            true);

        // HEADER follows the destination's first-row-names flag, and OVERWRITE and SINGLE are
        // always TRUE.
        return [
            fileFormat,
            IdentifierOption(HeaderOption, target.ColumnNamesInFirstDataRow ? TrueLiteral : "FALSE"),
            IdentifierOption(OverwriteOption, TrueLiteral),
            IdentifierOption(SingleOption, TrueLiteral)
        ];
    }

    /// <summary>
    /// The value is emitted as a bare name, so it must be a keyword such as TRUE or FALSE and not
    /// arbitrary text.
    /// </summary>
    private static SfNameExprValue IdentifierOption(string name, string value)
        => Sf.NameExprValue(Sql.SimpleName(name), equal: true, value: Sql.SingleNameExpr(value));

    private static SfNameExprValue LiteralOption(string name, string value, bool escapeBackslash = true)
    {
        // Backslashes are doubled before quotes, so the quote doubling is not affected: a\b
        // becomes a\\b, and then a'b becomes a''b.
        var literalValue = escapeBackslash ? value.Replace(@"\", @"\\") : value;
        literalValue = literalValue.Replace("'", "''");
        return Sf.NameExprValue(Sql.SimpleName(name), equal: true, value: Sql.LiteralExpr(Sql.Literal(literalValue)));
    }

    private static SqlExpr BuildTargetColumnExpression(Column column) =>
        Sql.SingleNameExpr(EtlNameUtilities.SanitizeIdentifier(column.Name));

    /// <summary>
    /// Wraps the projections in a parenthesised SELECT whose FROM clause reads the stage with the
    /// named file format.
    /// </summary>
    private static SfCopyIntoFromClause.Builder BuildSource(IReadOnlyList<SqlExpr> projections, string stagePath, SqlExpr dynamicStagePath, string formatName)
    {
        var subQueryBuilder = new SqlSubQuery.Builder
        {
            Lpar = true,
            Rpar = true,
        };

        var selectBodyBuilder = subQueryBuilder
            .GetQueryExpressionBuilder(SfQuerySyntax.Factory)
            .GetQueryBuilder(SqlSelect.Factory)
            .GetSelectBodyBuilder(SqlSelectBody.Factory);
        selectBodyBuilder.Columns = projections.ToList();

        // The dynamic path replaces the static one when present; the static stagePath argument is
        // then unused.
        if (dynamicStagePath is null)
        {
            selectBodyBuilder.SelectBodyClausesBuilder.AddRange(
                SsisFlatFileStageRead.BuildCopyStageSelectBodyClauses(stagePath, formatName));
        }
        else
        {
            selectBodyBuilder.SelectBodyClausesBuilder.AddRange(
                SsisFlatFileStageRead.BuildCopyStageSelectBodyClauses(dynamicStagePath, formatName));
        }

        var copyIntoFromClauseBuilder = new SfCopyIntoFromClause.Builder();

        copyIntoFromClauseBuilder.SetSubQueryBuilder(subQueryBuilder);

        return copyIntoFromClauseBuilder;
    }

    /// <summary>
    /// Produces :&lt;variable&gt;_row.STAGE_FILE_PATH. The variable name joins the package name and
    /// the container's component name with a backslash, then formats the result as an SSIS
    /// identifier.
    /// </summary>
    private static SqlExpr BuildForEachStagePathExpression(string packageName, string containerRefId)
    {
        var componentName = SsisNameUtilities.GetComponentNameWithoutPackage(containerRefId ?? string.Empty);
        var variableName = SsisNameUtilities.GetFormattedSsisIdentifier($"{packageName}\\{componentName}");

        var variableReference = Sql.SingleNameExpr($":{variableName}_row");
        return Sql.QualifiedNameExpr(variableReference, Sql.SingleNameExpr("STAGE_FILE_PATH"));
    }
}
