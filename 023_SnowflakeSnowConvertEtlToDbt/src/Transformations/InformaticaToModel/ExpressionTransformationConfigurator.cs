/*
 * Turns a PowerCenter instance of type "Expression" into a model transformation.
 * CreateAndConfigure reads the instance's definition fields into input, output and local-variable
 * columns, then rewrites compute-once local variables in place. It then asks the lagger detection
 * helpers whether any local variable reads a previous row, accumulates into itself, or is
 * referenced before it is defined. If any of these holds, it returns a lagger transformation that
 * carries lag, accumulator, carry-forward and section-counter specs, plus a row order taken from
 * an upstream sorter, the source qualifier's SQL query or sorted ports, or source primary keys.
 * Otherwise it returns the plain expression transformation, with unsupported accumulators flagged
 * as issues.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.Constants;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.Dialects;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Transformations.Common;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Snowflake.SnowConvert.InfExpr.AST;
using Snowflake.SnowConvert.InfExpr.Parser;
using Snowflake.SnowConvert.InfPc.AST;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

/// <summary>
/// Exported through MEF under the configurator interface, with metadata marking Snowflake Scripting
/// as supported.
/// </summary>
[Export(typeof(ITransformationConfigurator<InfPcInstanceElement, InformaticaProjectionContext>))]
[ExportMetadata("SupportsSnowflakeScripting", true)]
public class ExpressionTransformationConfigurator
    : BaseInformaticaPowerCenterConfigurator,
        ITransformationConfigurator<
            InfPcInstanceElement,
            InformaticaProjectionContext
        >
{
    /// <summary>
    /// Port type text for local variables, compared with exact equality after Trim; such fields
    /// become ColumnExpression with IsLocal set.
    /// </summary>
    private const string LocalVariablePortType = "LOCAL VARIABLE";
    /// <summary>
    /// Transformation types the upstream walk may pass through while looking for the Source
    /// Qualifier whose row order is assumed to reach this instance; the comparer is ordinal, so
    /// case must match exactly.
    /// </summary>
    private static readonly HashSet<string> OrderPreservingTransformationTypes = new(
        StringComparer.Ordinal)
    {
        "Lookup Procedure",
        "Expression",
        "Filter",
        "Router",
        "Update Strategy"
    };

    /// <summary>
    /// A lookup service is created from this factory on every CreateAndConfigure call and then
    /// passed to the order-extraction helpers.
    /// </summary>
    private readonly IPowrmartLookupServiceFactory powrmartLookupServiceFactory;
    /// <summary>
    /// Imported under the contract name "InfPcToDbtAndSnowflakeScripting" and handed to
    /// CollectVariableReferences.
    /// </summary>
    private readonly IEtlVariableReferenceExtractionService variableReferenceService;
    /// <summary>
    /// Parses a Source Qualifier's "Sql Query" attribute so that its top-level ORDER BY can be
    /// read.
    /// </summary>
    private readonly IMultiDialectEtlSqlProcessor sqlProcessor;
    /// <summary>
    /// Maps a source definition's database type and DBD name to the dialect used to parse that
    /// query.
    /// </summary>
    private readonly IEtlDialectCollectorService dialectCollector;
    private readonly ILogger logger;

    [ImportingConstructor]
    public ExpressionTransformationConfigurator(
        IPowrmartLookupServiceFactory powrmartLookupServiceFactory,
        [Import("InfPcToDbtAndSnowflakeScripting")]
        IEtlVariableReferenceExtractionService variableReferenceService,
        IMultiDialectEtlSqlProcessor sqlProcessor,
        IEtlDialectCollectorService dialectCollector,
        ILogger logger
    )
    {
        this.powrmartLookupServiceFactory = powrmartLookupServiceFactory;
        this.variableReferenceService = variableReferenceService;
        this.sqlProcessor = sqlProcessor;
        this.dialectCollector = dialectCollector;
        this.logger = logger;
    }

    /// <summary>
    /// Matches only when the transformation type text equals "Expression" exactly; a missing type
    /// value yields null and so false.
    /// </summary>
    public bool IsApplicable(
        InfPcInstanceElement instance,
        InformaticaProjectionContext context
    )
    {
        return instance.TransformationType.Value?.Value.AsString() == "Expression";
    }

    public ConfiguratorKind Kind => ConfiguratorKind.DefaultPipelineElement;

    public Transformation CreateAndConfigure(
        InfPcInstanceElement instance,
        InformaticaProjectionContext projectionContext
    )
    {
        // The same object is also reached through localContext, so columns assigned below are the
        // ones read by the detection helpers.
        var expressionTransformation = new ExpressionTransformation();

        // Common properties such as name and id are filled first, because the lagger copy below
        // reads them from localContext.
        SetupDefaultProperties(instance, expressionTransformation, projectionContext);

        var localContext = expressionTransformation;
        var powrmartLookupService = powrmartLookupServiceFactory.Create(projectionContext);
        // When no definition is found, the column-building and compute-once steps are skipped, but
        // lagger detection below still runs on whatever columns the transformation already has.
        if (powrmartLookupService.TryGetTransformationDefinition(
                instance,
                out var transformationDefinition,
                out var declarationName))
        {
            expressionTransformation.DeclarationName = declarationName;
            var declaringOrigin = powrmartLookupService.GetDeclaringOrigin(instance);
            expressionTransformation.DeclaringFolderName = declaringOrigin?.FolderName;
            // The declaring origin's transformation name takes priority; the definition's own name
            // is used only when the origin or its name is null.
            expressionTransformation.DeclaringDefinitionName =
                declaringOrigin?.TransformationName ??
                transformationDefinition.Name.Value.AsString();
            var columns = new List<Column>();
            var inputColumns = new List<Column>();
            var outputColumns = new List<Column>();

            // Each field becomes one Column in columns; its port type then decides whether it is
            // also listed as an input, an output expression, or both.
            foreach (var field in transformationDefinition.TransformFields)
            {
                // An unparsable or missing precision or scale leaves the declared value null,
                // while Precision itself is always set to 0.
                var precisionSuccess = int.TryParse(
                    field.Precision.Value?.AsString(),
                    out var precisionValue
                );
                var scaleSuccess = int.TryParse(
                    field.Scale.Value?.Value.AsString(),
                    out var scaleValue
                );
                var column = new Column
                {
                    Name = field.Name.Value.AsString(),
                    DataType = field.DataType.Value.AsString() ?? DefaultDataType,
                    Precision = 0,
                    // NOTE: take and preserve the precision value from XML
                    DeclaredPrecision = precisionSuccess ? precisionValue : null,
                    DeclaredScale = scaleSuccess ? scaleValue : null,
                };
                // Blank or whitespace-only defaults are ignored for plain columns.
                if (field.DefaultValue.HasValue &&
                    !string.IsNullOrWhiteSpace(field.DefaultValue.Value.Value.AsString()))
                {
                    column.DefaultValue = field.DefaultValue.Value.Value.AsString();
                }
                columns.Add(column);
                // Input is matched by substring, so any port type containing InputPortType goes to
                // inputColumns and skips the output/local branch; the separate check below can
                // still add the same column to outputColumns.
                var portType = field.PortType.Value.AsString().Trim();
                if (portType.Contains(InputPortType))
                {
                    inputColumns.Add(column);
                }
                else if (
                    portType == OutputPortType ||
                    portType == LocalVariablePortType
                )
                {
                    // Output and local-variable ports get an expression column; a missing
                    // expression becomes an empty string, and the SET*VARIABLE kind is detected
                    // from that same text.
                    var columnExpression = new ColumnExpression
                    {
                        Name = field.Name.Value.AsString(),
                        DataType = field.DataType.Value.AsString() ?? DefaultDataType,
                        Precision = 0,
                        // NOTE: take and preserve the precision value from XML
                        DeclaredPrecision = precisionSuccess ? precisionValue : null,
                        DeclaredScale = scaleSuccess ? scaleValue : null,
                        Expression = field.Expression.Value?.Value.AsString() ?? string.Empty,
                        IsLocal = portType == LocalVariablePortType,
                        SetVariableKind = DetectSetVariableKind(
                            field.Expression.Value?.Value.AsString() ?? string.Empty)
                    };
                    // Unlike plain columns, a local variable keeps even a blank default, and a
                    // null default becomes an empty string.
                    if (columnExpression.IsLocal &&
                        field.DefaultValue.HasValue)
                    {
                        columnExpression.DefaultValue = field.DefaultValue.Value.Value.AsString()
                            ?? string.Empty;
                    }
                    // A port that only includes InputPortType as a substring but equals
                    // InputOutputPortType is added here as the plain Column, not a
                    // ColumnExpression, so later OfType<ColumnExpression> passes skip it.
                    outputColumns.Add(columnExpression);
                }

                // NOTE: Include Input/Output in result set too.
                if (field.PortType.Value.AsString().Trim() == InputOutputPortType)
                {
                    outputColumns.Add(column);
                }
            }

            localContext.Columns = columns;
            localContext.InputColumns = inputColumns;
            // AddRange appends to the OutputColumns list already held by the transformation rather
            // than replacing it.
            localContext.OutputColumns.AddRange(outputColumns);

            // Locals, a lookup of them by name, and the non-local column names feed the
            // compute-once detector, which returns rewritten expressions keyed by local variable
            // name.
            var (localVariables, localVarLookup) =
                InfPcLaggerDetectionHelper.CollectLocalVariables(localContext);
            var nonLocalColumnNames =
                InfPcLaggerDetectionHelper.CollectNonLocalColumnNames(localContext);
            var computeOnceSimplifications =
                InfPcComputeOnceDetectionHelper.DetectComputeOnceSimplifications(
                    localVariables,
                    localVarLookup,
                    nonLocalColumnNames);

            // Second pass: rewrite each local variable's expression in place.
            foreach (var localVar in localVariables)
            {
                // Only locals with an entry are rewritten, before lagger detection runs, so the
                // detectors see the simplified text.
                if (computeOnceSimplifications.TryGetValue(
                        localVar.Name,
                        out var rewritten))
                {
                    localVar.Expression = rewritten;
                }
            }

            // Variable references are gathered after the rewrite, so they reflect the simplified
            // expressions.
            CollectVariableReferences(transformationDefinition, expressionTransformation,
                projectionContext, variableReferenceService);
        }

        // Detect lagger-shaped local variables and self-referential accumulators.
        var (laggedColumns, consumedLocalVarNames) =
            InfPcLaggerDetectionHelper.DetectLaggedColumns(localContext);

        // A lagger transformation is needed when there is any lagged column, any self-referential
        // run other than UnrecognizedWithoutIif, or a forward reference; runs that are only
        // UnrecognizedWithoutIif fall through to the plain path and get an issue instead.
        var detectedRuns = InfPcLaggerDetectionHelper.DetectSelfReferentialAccumulators(localContext);
        if (laggedColumns.Count > 0 ||
            detectedRuns.Any(match => match.Shape != SelfRefAccumulatorShape.UnrecognizedWithoutIif) ||
            InfPcLaggerDetectionHelper.HasForwardReference(localContext))
        {
            // Copies the name, id, declaration name, columns, input columns and variable
            // references from the built transformation, and adds the lag results.
            var laggerExpressionTransformation = new InfPcLaggerExpressionTransformation
            {
                Name = localContext.Name,
                Id = localContext.Id,
                DeclarationName = localContext.DeclarationName,
                Columns = localContext.Columns,
                InputColumns = localContext.InputColumns,
                VariableReferences = localContext.VariableReferences,
                LaggedColumns = laggedColumns,
                ConsumedLocalVarNames = consumedLocalVarNames
            };
            // The same column objects are shared with the plain transformation, not cloned.
            laggerExpressionTransformation.OutputColumns.AddRange(localContext.OutputColumns);
            // Collects the previous-key locals of section counters so they can be checked once
            // every run has been classified.
            var lastNonEmptyVarNames = new List<string>();
            foreach (var match in detectedRuns)
            {
                switch (match.Shape)
                {
                    // Both unrecognized shapes are only recorded by name, with no accumulator
                    // spec.
                    case SelfRefAccumulatorShape.Unrecognized:
                    case SelfRefAccumulatorShape.UnrecognizedWithoutIif:
                        laggerExpressionTransformation
                            .UnrecognizedSelfRefVarNames.Add(match.VarName);
                        break;
                    // Carry-forward stores the condition and increment text as a pair keyed by
                    // variable name.
                    case SelfRefAccumulatorShape.CarryForward:
                        laggerExpressionTransformation
                            .CarryForwardColumns[match.VarName] =
                                (match.ConditionText, match.IncrementText);
                        break;
                    // A sticky lookup cache is an accumulator that never increments on the true
                    // branch and keeps the match's StickyHit mode.
                    case SelfRefAccumulatorShape.StickyLookupCache:
                    {
                        laggerExpressionTransformation
                            .AccumulatorColumns[match.VarName] =
                                new AccumulatorSpec(
                                    ConditionText: match.ConditionText,
                                    IncrementText: match.IncrementText,
                                    IncrementOnTrueBranch: false,
                                    StickyLookupCache: true,
                                    StickyHit: match.StickyHit);
                        break;
                    }
                    case SelfRefAccumulatorShape.LookupSeededCounter when match.Section is { } counterSection:
                        // Counter-shaped lookup-default accumulator with a recognized
                        // section; without one it is handled like any other shape.
                        laggerExpressionTransformation
                            .LookupSeededCounterColumns[match.VarName] =
                                counterSection;
                        // The same variable is also listed as unrecognized, so it appears both as
                        // a lookup-seeded counter and in UnrecognizedSelfRefVarNames.
                        laggerExpressionTransformation
                            .UnrecognizedSelfRefVarNames.Add(match.VarName);
                        break;
                    default:
                        // A run with a recognized section becomes a section counter, and its
                        // previous-key locals are queued for the pruning loop below; a null
                        // PreviousKeyLocals adds nothing.
                        if (match.Section is { } section)
                        {
                            laggerExpressionTransformation
                                .SectionCounterColumns[match.VarName] = section;
                            lastNonEmptyVarNames.AddRange(
                                match.PreviousKeyLocals ?? Array.Empty<string>());
                        }
                        else
                        {
                            // Any other run becomes a generic accumulator; IncrementOnTrueBranch
                            // is true only for the IncrementOnTrueBranch shape, and the hit mode
                            // is fixed to FirstNonEmpty.
                            laggerExpressionTransformation
                                .AccumulatorColumns[match.VarName] =
                                    new AccumulatorSpec(
                                        ConditionText: match.ConditionText,
                                        IncrementText: match.IncrementText,
                                        IncrementOnTrueBranch:
                                            match.Shape ==
                                            SelfRefAccumulatorShape.IncrementOnTrueBranch,
                                        StickyLookupCache: false,
                                        StickyHit: StickyLookupHit.FirstNonEmpty);
                        }
                        break;
                }
            }

            // Previous-key locals read only by section counters need no
            // dedicated lag entry: drop the lag and consume the local var.
            foreach (var name in lastNonEmptyVarNames)
            {
                // A previous-key local that some other, non-section-counter output expression
                // still reads keeps its lag entry.
                if (IsReadOutsideSectionCounters(laggerExpressionTransformation, name))
                {
                    continue;
                }
                // Otherwise its lag is dropped and it is marked consumed; for example, if prev_key
                // is read only by a section counter, it leaves LaggedColumns.
                laggerExpressionTransformation.LaggedColumns.Remove(name);
                laggerExpressionTransformation.ConsumedLocalVarNames.Add(name);
            }

            // Sort order is resolved first; source-key order is tried afterwards and returns early
            // whenever order specifiers were already found.
            TryExtractLaggerSortOrder(
                instance, projectionContext, powrmartLookupService,
                laggerExpressionTransformation);
            TryExtractSourceKeyOrder(
                instance, projectionContext, powrmartLookupService,
                laggerExpressionTransformation);
            return laggerExpressionTransformation;
        }

        // Flag pure accumulators that have no IIF wrapper on their own column.
        foreach (var column in localContext.OutputColumns.OfType<ColumnExpression>())
        {
            // Names are matched case-insensitively against the unrecognized-without-IIF runs.
            if (detectedRuns.Any(match =>
                    match.Shape == SelfRefAccumulatorShape.UnrecognizedWithoutIif &&
                    string.Equals(match.VarName, column.Name, StringComparison.OrdinalIgnoreCase)))
            {
                // Builds a new issue list from the existing entries plus the
                // unsupported-accumulator issue, with no arguments.
                column.IssuesToAdd =
                [
                    .. column.IssuesToAdd,
                    (IssueName.InfPcSelfReferentialAccumulatorNotSupported, Array.Empty<object>())
                ];
            }
        }
        return expressionTransformation;
    }

    /// <summary>
    /// Returns true when any output expression other than the port's own, and other than
    /// section-counter columns, contains portName as a whole word; for example, if column TOTAL's
    /// expression mentions prev_key, it returns true.
    /// </summary>
    private static bool IsReadOutsideSectionCounters(
        InfPcLaggerExpressionTransformation transformation,
        string portName)
    {
        foreach (var column in transformation.OutputColumns.OfType<ColumnExpression>())
        {
            if (string.Equals(column.Name, portName, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }
            if (transformation.SectionCounterColumns.ContainsKey(column.Name))
            {
                continue;
            }
            if (InfPcLaggerDetectionHelper.ContainsWholeWord(
                    column.Expression, portName))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Order sources are tried in priority order: upstream sorter, then the Source Qualifier's SQL
    /// query ORDER BY, then its sorted ports. The first one that applies sets OrderSpecifiers and
    /// OrderSource.
    /// </summary>
    private void TryExtractLaggerSortOrder(
        InfPcInstanceElement instance,
        InformaticaProjectionContext context,
        IPowrmartLookupService powrmartLookupService,
        InfPcLaggerExpressionTransformation transformation)
    {
        // Once an upstream sorter order resolves, the method stops here even if mapping yields no
        // specifiers; in that case OrderSource is left unchanged and the Source Qualifier paths
        // are not tried.
        if (TryResolveUpstreamSortOrder(
                instance, context, powrmartLookupService, out var sortedSpecifiers))
        {
            transformation.OrderSpecifiers =
                MapSorterKeysToInputPorts(
                    instance, context, powrmartLookupService, sortedSpecifiers);
            if (transformation.OrderSpecifiers.Count > 0)
            {
                transformation.OrderSource = LaggerOrderSource.Sorter;
            }
            return;
        }

        // The Source Qualifier is searched upstream only through the order-preserving types, so
        // any other transformation in between ends the search with null.
        var sourceQualifier = context.GetFirstUpstreamTransformationOfTypeOnOrderPreservingPath(
            instance,
            "Source Qualifier",
            OrderPreservingTransformationTypes);
        if (sourceQualifier is null
            || !powrmartLookupService.TryGetTransformationDefinition(
                sourceQualifier, out var sourceQualifierDefinition, out _))
        {
            return;
        }

        // Input port names are compared case-insensitively when validating the order columns.
        var inputPortNames = transformation.InputColumns
            .Select(column => column.Name)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        // Path 1: top-level ORDER BY parsed from the SQ's "Sql Query"
        // TABLEATTRIBUTE.
        var sqlQuery = InformaticaProjectionHelper.GetAttributeValue(
            sourceQualifierDefinition.TableAttributes, "Sql Query");
        // A blank query passes null to the ORDER BY extractor; otherwise the query is parsed under
        // a file name made from the SQ name plus ".sql", in the dialect resolved from its sources.
        var maybeSpecifiers =
            InfPcLaggerOrderInferenceHelper.ExtractTopLevelOrderBy(
                string.IsNullOrWhiteSpace(sqlQuery)
                    ? null
                    : sqlProcessor.ParseSqlQuery(
                        sqlQuery,
                        sourceQualifier.Name.Value.AsString() + ".sql",
                        ResolveSourceQualifierDialect(
                            sourceQualifier, context, powrmartLookupService)));
        // The check is all or nothing: if any ORDER BY column is not an input port, the whole list
        // is discarded and the sorted-ports path is tried.
        var queryOrder = ValidateOrderAgainstInputPorts(maybeSpecifiers, inputPortNames);
        if (queryOrder.Count > 0)
        {
            transformation.OrderSpecifiers = queryOrder;
            transformation.OrderSource = LaggerOrderSource.SourceQualifierSqlQuery;
            return;
        }

        // Path 2: SQ Ports Properties "Sorted Port" TABLEATTRIBUTEs.
        var portSpecifiers =
            BuildSortedPortSpecifiers(sourceQualifierDefinition, inputPortNames);
        if (portSpecifiers.Count > 0)
        {
            transformation.OrderSpecifiers = portSpecifiers;
            transformation.OrderSource = LaggerOrderSource.SourceQualifierSortedPorts;
        }
    }

    /// <summary>
    /// Translates the sorter's key names into this instance's input port names, using connectors
    /// that come from the nearest preceding sorter. For example, a sorter key CUST_ID wired to port
    /// IN_CUST becomes OrderSpecifier("IN_CUST", direction, null handling, false).
    /// </summary>
    private static IReadOnlyList<OrderSpecifier> MapSorterKeysToInputPorts(
        InfPcInstanceElement instance,
        InformaticaProjectionContext context,
        IPowrmartLookupService powrmartLookupService,
        IReadOnlyList<OrderSpecifier> sorterKeys)
    {
        // Only the first preceding sorter is used; with none, no mapping is possible and an empty
        // list is returned.
        var sorterName = context
            .GetPrecedingTransformationOfType(instance, SorterTransformationType)
            .FirstOrDefault()?.Name.Value.AsString();
        if (sorterName is null)
        {
            return Array.Empty<OrderSpecifier>();
        }

        var fromNameByToName = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var connector in powrmartLookupService.GetConnectorsToInstance(instance))
        {
            var fromField = connector.FromField.Value.AsString();
            var toField = connector.ToField.Value.AsString();
            if (string.Equals(connector.FromInstance.Value.AsString(), sorterName, StringComparison.OrdinalIgnoreCase)
                && !string.IsNullOrEmpty(fromField)
                && !string.IsNullOrEmpty(toField))
            {
                // TryAdd keeps the first connector for a sorter field, so a field fanned out to
                // several ports maps to the first one seen.
                fromNameByToName.TryAdd(fromField, toField);
            }
        }

        var mapped = new List<OrderSpecifier>();
        foreach (var specifier in sorterKeys)
        {
            // A single unmapped sorter key discards the whole mapping, because a partial key list
            // would give a different order.
            if (!fromNameByToName.TryGetValue(specifier.ColumnName, out var inputPortName))
            {
                return Array.Empty<OrderSpecifier>();
            }

            mapped.Add(new OrderSpecifier(
                inputPortName, specifier.Direction, specifier.NullTreatedLow, false));
        }

        return mapped;
    }

    /// <summary>
    /// Records the SQ's <c>PRIMARY KEY</c>-flagged <c>SOURCE_FIELD</c> list
    /// on <paramref name="transformation"/> as a fallback identity-order
    /// alternative. Skipped when the lagger already has order specifiers.
    /// </summary>
    private void TryExtractSourceKeyOrder(
        InfPcInstanceElement instance,
        InformaticaProjectionContext context,
        IPowrmartLookupService powrmartLookupService,
        InfPcLaggerExpressionTransformation transformation)
    {
        if (transformation.OrderSpecifiers.Count > 0)
        {
            return;
        }

        var sourceQualifier = context
            .GetFirstUpstreamTransformationOfTypeOnOrderPreservingPath(
                instance, "Source Qualifier", OrderPreservingTransformationTypes);
        if (sourceQualifier is null)
        {
            return;
        }

        // Instances are indexed by case-insensitive name; unnamed instances are dropped, and for
        // duplicate names the first instance wins.
        var instancesByName = (context.Mapping?.Instances ?? Enumerable.Empty<InfPcInstanceElement>())
            .Where(i => !string.IsNullOrEmpty(i.Name.Value.AsString()))
            .GroupBy(i => i.Name.Value.AsString() ?? string.Empty, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);

        var sourceFieldNames = new HashSet<string>(
            transformation.InputColumns.Select(column => column.Name),
            StringComparer.OrdinalIgnoreCase);

        // Collects the fields of source definitions for the Source Qualifier's predecessors whose
        // key type contains "PRIMARY KEY" in any case, in source field order.
        var primaryKeyFields = powrmartLookupService
            .GetPredecessorInstances(sourceQualifier)
            .Where(instancesByName.ContainsKey)
            .Select(predecessorName => powrmartLookupService
                .GetSourceDefinition(instancesByName[predecessorName]))
            .Where(sourceDef => sourceDef is not null)
            .SelectMany(sourceDef => sourceDef!.SourceFields)
            .Where(field =>
                (field.KeyType.Value?.Value.AsString() ?? string.Empty)
                    .Contains("PRIMARY KEY", StringComparison.OrdinalIgnoreCase))
            .Select(field => field.Name.Value.AsString() ?? string.Empty)
            .Where(name => !string.IsNullOrEmpty(name))
            .ToList();

        // Every primary-key field must also be an input column name of the lagger; otherwise no
        // source-key order is recorded.
        if (primaryKeyFields.Count == 0
            || !primaryKeyFields.All(sourceFieldNames.Contains))
        {
            return;
        }

        // Source-key specifiers carry no direction and false for both flags.
        transformation.SourceKeyOrderSpecifiers = primaryKeyFields
            .Select(name => new OrderSpecifier(name, null, false, false))
            .ToList();
    }

    /// <summary>
    /// Returns the list unchanged only if every column is an input port; an empty list passes,
    /// because All is true on an empty sequence.
    /// </summary>
    private static IReadOnlyList<OrderSpecifier> ValidateOrderAgainstInputPorts(
        IReadOnlyList<OrderSpecifier> orderSpecifiers, HashSet<string> inputPortNames)
    {
        return orderSpecifiers.All(specifier => inputPortNames.Contains(specifier.ColumnName))
            ? orderSpecifiers
            : Array.Empty<OrderSpecifier>();
    }

    /// <summary>
    /// Collects one dialect per source definition of the Source Qualifier's named predecessors and
    /// reduces them with ReduceFirstWinsDialect, which is given the SQ name and the logger. When
    /// that yields null, the dialect mapped from an empty database type and a null DBD name is
    /// used.
    /// </summary>
    private Miberia.Snow.Common.SourceLanguage ResolveSourceQualifierDialect(
        InfPcInstanceElement sourceQualifier,
        InformaticaProjectionContext context,
        IPowrmartLookupService powrmartLookupService)
    {
        var allInstances = context.Mapping?.Instances ?? Enumerable.Empty<InfPcInstanceElement>();
        var instancesByName = allInstances
            .Where(i => !string.IsNullOrEmpty(i.Name.Value.AsString()))
            .GroupBy(i => i.Name.Value.AsString() ?? string.Empty, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);

        var predecessorNames = powrmartLookupService.GetPredecessorInstances(sourceQualifier);
        var dialects = predecessorNames
            .Where(instancesByName.ContainsKey)
            .Select(predecessorName =>
                powrmartLookupService.GetSourceDefinition(instancesByName[predecessorName]))
            .Where(sourceDef => sourceDef is not null)
            .Select(sourceDef => sourceDef!)
            .Select(sourceDef =>
                dialectCollector.MapDatabaseTypeToDialect(
                    sourceDef.DatabaseType.Value.AsString() ?? string.Empty,
                    sourceDef.DbdName.Value?.Value.AsString()));

        return Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.InfPcEmbeddedSqlEnumerator.ReduceFirstWinsDialect(
            sourceQualifier.Name.Value.AsString(),
            dialects,
            logger)
            ?? dialectCollector.MapDatabaseTypeToDialect(
                string.Empty,
                null);
    }

    /// <summary>
    /// Classifies an expression by the first SETMAXVARIABLE, SETMINVARIABLE, SETVARIABLE or
    /// SETCOUNTVARIABLE call found in the parsed tree, matched case-insensitively. If there is no
    /// such call, or parsing throws, the result is None.
    /// </summary>
    private SetVariableKind DetectSetVariableKind(string expression)
    {
        try
        {
            var ast = new InfExprParser().ParseExpr(expression);
            // When several calls are present, the first one in DescendentCompounds order decides
            // the kind.
            var setCall = ast?.DescendentCompounds(false)
                .OfType<InfExprCall>()
                .FirstOrDefault(c =>
                    string.Equals(c.FunctionName.Text, "setmaxvariable", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(c.FunctionName.Text, "setminvariable", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(c.FunctionName.Text, "setvariable", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(c.FunctionName.Text, "setcountvariable", StringComparison.OrdinalIgnoreCase));
            if (setCall == null)
            {
                return SetVariableKind.None;
            }
            if (string.Equals(setCall.FunctionName.Text, "setmaxvariable", StringComparison.OrdinalIgnoreCase))
            {
                return SetVariableKind.SetMax;
            }
            if (string.Equals(setCall.FunctionName.Text, "setminvariable", StringComparison.OrdinalIgnoreCase))
            {
                return SetVariableKind.SetMin;
            }
            if (string.Equals(setCall.FunctionName.Text, "setcountvariable", StringComparison.OrdinalIgnoreCase))
            {
                return SetVariableKind.SetCount;
            }
            // Only setvariable can reach this point, since the other three names were checked
            // above.
            return SetVariableKind.SetVariable;
        }
        catch (Exception ex)
        {
            // A parse failure is logged with the expression text rather than thrown, so column
            // building continues.
            logger.LogError(ex,
                "Failed to parse expression for SET*VARIABLE detection: {Expression}",
                expression);
            return SetVariableKind.None;
        }
    }
}
