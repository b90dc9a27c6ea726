/*
 * Converts an Informatica PowerCenter mapplet into a Snowflake Scripting procedure that returns a
 * table, or decides whether a mapplet built around a single union or router can be inlined
 * instead. All three public entry points first go through TryProjectMapplet. It linearizes the
 * mapplet, builds its DAG, rejects a missing interface transformation or a cyclic graph, projects
 * the nodes to transformations and orders them topologically. BuildMappletProcedure then
 * translates that order into one statement and splits it into preamble statements and a final set
 * query. It appends abort checks and wraps everything with parameters and a RETURNS TABLE clause.
 * Issues are recorded on the per-mapplet assessment builder that projection creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Utilities;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.DagLinearization;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;
using Snowflake.SnowConvert.InfPc.AST;
using SqlCompoundStat = Miberia.AnsiSql.AST.SqlCompoundStat;
using ISqlSetQuery = Miberia.AnsiSql.AST.ISqlSetQuery;
using SqlReturnsClause = Miberia.AnsiSql.AST.SqlReturnsClause;
using SqlSimpleDataType = Miberia.AnsiSql.AST.SqlSimpleDataType;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

/// <summary>
/// MEF-exported converter that turns an <see cref="InfPcMapplet"/> into a
/// Snowflake scripting stored procedure that returns a table.
/// Internally it linearizes the mapplet, builds and projects its DAG through
/// <c>InformaticaProjectionContext</c>, topologically sorts the projected DAG, and then
/// delegates the translation of the data flow to the element translator, using its
/// final <see cref="ISqlStatement"/> as the procedure body.
/// </summary>
[Export(typeof(IInfPcMappletScriptingConverter))]
public class InfPcMappletScriptingConverter : IInfPcMappletScriptingConverter
{
    /// <summary>
    /// Used twice: passed into the linearizator, and used to build the DAG and its execution order
    /// from the linearized container.
    /// </summary>
    private readonly IDagBuilder<IInfPcPipelineContainer, InfPcInstanceElement> dagBuilder;
    private readonly IDagProjectorService<InfPcInstanceElement, Transformation, InformaticaProjectionContext>
        dagProjectorService;
    /// <summary>
    /// Resolved through the named MEF contract, so only the export registered under that name is
    /// injected here.
    /// </summary>
    private readonly Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations.IEtlIrToSnowflakeTranslator elementTranslator;
    private readonly IEtlEwiService ewiService;
    private readonly IMultiDialectEtlSqlProcessor sqlProcessor;
    private readonly ISfCreateProcedureEmitter procedureEmitter;
    /// <summary>
    /// Records, per formatted procedure name, whether the generated procedure declares the scope
    /// parameter.
    /// </summary>
    private readonly IInfPcMappletTracker mappletTracker;
    private readonly IMappletIssueRegistry mappletIssueRegistry;
    private readonly ILogger logger;

    [ImportingConstructor]
    public InfPcMappletScriptingConverter(
        IDagBuilder<IInfPcPipelineContainer, InfPcInstanceElement> dagBuilder,
        IDagProjectorService<InfPcInstanceElement, Transformation, InformaticaProjectionContext> dagProjectorService,
        [Import("InfPcToDbtAndSnowflakeScripting")]
        Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations.IEtlIrToSnowflakeTranslator elementTranslator,
        IEtlEwiService ewiService,
        IMultiDialectEtlSqlProcessor sqlProcessor,
        ISfCreateProcedureEmitter procedureEmitter,
        IInfPcMappletTracker mappletTracker,
        IMappletIssueRegistry mappletIssueRegistry,
        ILogger logger)
    {
        this.dagBuilder = dagBuilder ?? throw new ArgumentNullException(nameof(dagBuilder));
        this.dagProjectorService =
            dagProjectorService ?? throw new ArgumentNullException(nameof(dagProjectorService));
        this.elementTranslator = elementTranslator ?? throw new ArgumentNullException(nameof(elementTranslator));
        this.ewiService = ewiService ?? throw new ArgumentNullException(nameof(ewiService));
        this.sqlProcessor = sqlProcessor ?? throw new ArgumentNullException(nameof(sqlProcessor));
        this.procedureEmitter = procedureEmitter ?? throw new ArgumentNullException(nameof(procedureEmitter));
        this.mappletTracker = mappletTracker ?? throw new ArgumentNullException(nameof(mappletTracker));
        this.mappletIssueRegistry = mappletIssueRegistry ?? throw new ArgumentNullException(nameof(mappletIssueRegistry));
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    /// <summary>
    /// Shorthands for the singleton emitters that build every AST node in this class.
    /// </summary>
    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    /// <inheritdoc />
    public ISqlStatement? BuildMappletProcedure(
        InfPcMapplet mapplet,
        InfPcMappletConversionContext context,
        out IReadOnlyCollection<ISnowflakeEtlOrchestrationUnit> extraUnits)
    {
        extraUnits = Array.Empty<ISnowflakeEtlOrchestrationUnit>();

        var mappletName = mapplet.Name.GetName();

        // Mapplets with multiple inputs or outputs are not supported by the
        // native procedure converter.
        if (mapplet.IsUnsupportedPattern())
        {
            logger.LogError(
                "Mapplet {MappletName} contains unsupported patterns (multiple inputs or outputs) and cannot be converted to a Snowflake Scripting procedure.",
                mappletName);
            return null;
        }

        // Null here covers two cases: the linearized container has no mapplet interface
        // transformation, or its execution order is cyclic.
        var projection = TryProjectMapplet(mapplet, context);
        if (projection is null)
        {
            logger.LogWarning(
                "Mapplet {MappletName} has no interface transformation or contains cycles; cannot build scripting procedure.",
                mappletName);
            return null;
        }

        var (pipeline, executionOrder, assessmentBuilder) = projection.Value;
        // Only the first OutputTransformation in topological order defines the returned columns.
        var output = executionOrder.TopologicalOrder.OfType<OutputTransformation>().FirstOrDefault();
        if (output is null)
        {
            logger.LogWarning(
                "Mapplet {MappletName} projected no Output Transformation node; cannot build procedure.", mappletName);
            // Issues are still registered on this failure path so the mapplet's assessment is not
            // lost. The earlier null returns have no assessment builder to register on.
            RegisterMappletIssues(assessmentBuilder, mappletName, context);
            return null;
        }

        var unconnectedLookups = InfPcAstUtilities.BuildUnconnectedLookupByName(pipeline);
        // An empty lookup map is passed to the context as null rather than as an empty dictionary.
        IReadOnlyDictionary<string, InfPcUnconnectedLookup>? unconnectedLookupsParameter = null;
        if (unconnectedLookups.Count > 0)
        {
            unconnectedLookupsParameter = unconnectedLookups;
        }

        var scriptContext = new InfPcEtlIrToSnowflakeContext(
            inner: new InfPcSnowflakeScriptContext(pipeline, logger)
            {
                MappingName = mappletName,
                UnconnectedLookups = unconnectedLookupsParameter
            },
            assessmentReportsServiceForContainer: assessmentBuilder,
            ewiService: ewiService,
            sqlProcessor: sqlProcessor,
            currentFileName: context.SourceFileName,
            mappingName: mappletName,
            folderName: context.Folder.Name.GetName(),
            orderedTargetInstanceNames: Array.Empty<string>(),
            variableDefinitions: context.AllDefinitions)
        {
            // Marks the translation as running inside a mapplet procedure body rather than a
            // mapping.
            IsInMappletBody = true
        };

        var isPassiveMapplet = mapplet.IsPassiveMapplet();
        // Stored on the context before translation so the translator can see it. The same flag
        // later adds the __row_id column to the RETURNS clause.
        scriptContext.SetIsPassiveMapplet(isPassiveMapplet);

        var (finalStatement, bodyUnits) = elementTranslator.TranslateDataFlow(
            executionOrder.TopologicalOrder, scriptContext);
        extraUnits = bodyUnits;
        // Without a final statement the procedure body can't be built.
        if (finalStatement is null)
        {
            logger.LogWarning(
                "Mapplet {MappletName} produced no final statement; cannot build procedure body.", mappletName);
            RegisterMappletIssues(assessmentBuilder, mappletName, context);
            return null;
        }

        // Flag mapping variables that native mapplet procedures do not support.
        if (mapplet.MappingVariables.Any(variable => !InfPcMappletVariableEligibility.IsSupported(variable)))
        {
            // Registered once for the whole mapplet, as soon as any single mapping variable fails
            // the eligibility check.
            assessmentBuilder.RegisterEwi(mappletName, IssueName.MappingVariablesInMappletsAreNotYetSupported, mappletName);
        }

        // Registered before the body is split, so issues are recorded even when the split below
        // fails and returns null.
        RegisterMappletIssues(assessmentBuilder, mappletName, context);

        if (!TrySplitBodyStatement(
                finalStatement,
                out var preambleStatements,
                out var bodyQuery))
        {
            logger.LogWarning(
                "Mapplet {MappletName} internal DAG produced an unexpected statement shape; cannot build procedure body.", mappletName);
            return null;
        }

        // Abort checks are derived from the preamble and the final query and are placed after the
        // existing preamble statements. The reassignment materializes the combined sequence into
        // an array.
        var abortChecks = InfPcAbortGate.BuildRaisesWhenReached(preambleStatements, bodyQuery);
        preambleStatements = preambleStatements
            .Concat(abortChecks)
            .ToArray();

        var returnsClause = BuildReturnsClause(output, isPassiveMapplet);

        // IN_TABLE is added for mapplets with input transformations; the scope
        // parameter only when the body resolves variable references.
        var bodyResolvesInTable = InfPcMappletProcedureBuilder.HasResolvableVariableReferences(
            bodyQuery, preambleStatements, context.AllDefinitions);
        var parameters = new List<SqlParameterDeclaration>();
        // Parameter order is fixed: in_table first, then the scope parameter. For example, a
        // mapplet with input transformations and resolvable variable references gets (in_table
        // VARIANT, scope). One with neither gets no parameters.
        if (mapplet.HasInputTransformations())
        {
            parameters.Add(BuildInTableParameter());
        }

        if (bodyResolvesInTable)
        {
            parameters.Add(InfPcMappletProcedureBuilder.BuildScopeParameter());
        }

        var folderName = context.Folder.Name.GetName();
        var procedureName = InfPcMappletProcedureBuilder.FormatProcedureName(folderName, mappletName);
        // Recorded under the same formatted name the procedure builder uses, so later lookups by
        // procedure name see the same flag.
        mappletTracker.SetHasScopeParameter(procedureName, bodyResolvesInTable);

        // An empty preamble is passed as null, and the definitions are passed only when variable
        // references were found.
        return InfPcMappletProcedureBuilder.BuildProcedure(
            folderName,
            mappletName,
            bodyQuery,
            returnsClause,
            parameters,
            procedureEmitter,
            preambleStatements.Count > 0 ? preambleStatements : null,
            bodyResolvesInTable ? context.AllDefinitions : null);
    }

    /// <inheritdoc />
    public bool TryGetInlineUnionMapplet(
        InfPcMapplet mapplet,
        InfPcMappletConversionContext context,
        out InfPcMappletInlinePlan? plan)
    {
        plan = null;

        // These checks skip the cost of linearizing and projecting when the mapplet cannot
        // qualify.
        if (!mapplet.HasUnionTransformation() || mapplet.IsUnsupportedPattern())
        {
            return false;
        }

        // Each call projects the mapplet again and asks the file builder for another mapplet
        // assessment builder, which this method then discards.
        var projection = TryProjectMapplet(mapplet, context);
        if (projection is null)
        {
            return false;
        }

        // Item2 is the execution order result; the inline plan works on its topological node list.
        var topological = projection.Value.Item2.TopologicalOrder;
        // Exactly one union is required; zero or several unions reject inlining.
        if (topological.OfType<UnionTransformation>().Count() != 1)
        {
            return false;
        }

        // Only unions fed by inputs, outputs, source qualifiers and sources are inlined.
        if (topological.Any(node => node
                is not UnionTransformation
                and not InputTransformation
                and not OutputTransformation
                and not SourceQualifier
                and not Source))
        {
            return false;
        }

        // Item1 is the projected pipeline, kept alongside the ordered nodes for the caller.
        plan = new InfPcMappletInlinePlan(topological, projection.Value.Item1);
        return true;
    }

    /// <inheritdoc />
    public bool TryGetInlineRouter(
        InfPcMapplet mapplet,
        InfPcMappletConversionContext context,
        out InfPcRouterTransformation? router)
    {
        router = null;

        if (!mapplet.HasRouterTransformation())
        {
            return false;
        }

        var projection = TryProjectMapplet(mapplet, context);
        if (projection is null)
        {
            return false;
        }

        // Exactly one router must remain after projection; zero or several return false with
        // router still null.
        var routers = projection.Value.Item2.TopologicalOrder
            .OfType<InfPcRouterTransformation>()
            .ToList();
        if (routers.Count != 1)
        {
            return false;
        }

        // Only routers combined with inputs, outputs and expressions are inlined.
        if (projection.Value.Item2.TopologicalOrder.Any(node => node
                is not InfPcRouterTransformation
                and not InputTransformation
                and not OutputTransformation
                and not ExpressionTransformation))
        {
            return false;
        }

        router = routers[0];
        return true;
    }

    /// <summary>
    /// Returns the projected pipeline, its topological order and the mapplet's assessment builder,
    /// or null when no interface transformation exists or the DAG has a cycle.
    /// </summary>
    private ValueTuple<DagPipeline<Transformation>, ExecutionOrderResult<Transformation>, IEtlAssessmentBuilderForPipelineContainer>? TryProjectMapplet(
        InfPcMapplet mapplet,
        InfPcMappletConversionContext context)
    {
        // Linearize the mapplet before building its DAG.
        var linearizedContainer = LinearizeMapplet(mapplet, context);
        // The container checked here may be the original mapplet if linearization threw.
        if (linearizedContainer.GetMappletInterfaceTransformation() is null)
        {
            return null;
        }

        var dagPipeline = dagBuilder.BuildDag(linearizedContainer);
        // Acyclicity is checked on the pre-projection container; the final order is computed
        // afterwards on the projected pipeline.
        var executionOrderResult = dagBuilder.GetExecutionOrderResult(linearizedContainer);
        if (!executionOrderResult.IsAcyclic)
        {
            return null;
        }

        // Created only after both checks pass, so rejected mapplets get no assessment builder from
        // this method.
        var mappletAssessmentBuilder = context.EtlAssessmentBuilderForFile
            .CreateBuilderForPipelineElement("Mapplet", mapplet.Name.GetName());

        var projectionContext = new InformaticaProjectionContext(
            context.SourceFileName,
            ewiService,
            context.SharedFolders,
            mappletAssessmentBuilder,
            context.Folder,
            linearizedContainer,
            dagPipeline)
        {
            AllDefinitions = context.AllDefinitions
        };
        var projectedPipeline = dagProjectorService.ProjectDag(dagPipeline, projectionContext);

        // Topological ordering runs on the projected pipeline, so the order lists projected
        // transformations rather than source instances.
        return (
            projectedPipeline,
            DagUtils.ApplyKahnAlgorithm(projectedPipeline),
            mappletAssessmentBuilder);
    }

    /// <summary>
    /// Issues are keyed by folder name and mapplet name and attached to the given builder.
    /// </summary>
    private void RegisterMappletIssues(
        IEtlAssessmentBuilderForPipelineContainer assessmentBuilder,
        string mappletName,
        InfPcMappletConversionContext context)
    {
        mappletIssueRegistry.RegisterMappletIssues(context.Folder.Name.GetName(), mappletName, assessmentBuilder);
    }

    /// <summary>
    /// Linearizes a mapplet. Falls back to the original mapplet when linearization fails.
    /// </summary>
    private InfPcMapplet LinearizeMapplet(
        InfPcMapplet mapplet,
        InfPcMappletConversionContext context)
    {
        // Any exception from construction or linearization is logged and swallowed. Callers then
        // receive the unlinearized mapplet and continue.
        try
        {
            var linearizator = new InfPcMappletLinearizator(
                mapplet,
                context.Folder,
                dagBuilder,
                context.SharedFolders,
                logger);
            return linearizator.Linearize().LinearizedContainer;
        }
        catch (Exception ex)
        {
            logger.LogError(ex,
                "Failed to linearize mapplet {MappletName}; continuing with the original mapplet.",
                mapplet.Name.GetName());
            return mapplet;
        }
    }

    /// <summary>
    /// Splits a translated body statement into preamble statements and a final set query.
    /// The statement can be either a single set query or a <c>SqlCompoundStat</c> of
    /// <c>[...preamble, finalSetQuery]</c>; both shapes are accepted here.
    /// Returns <c>false</c> when no final set query can be found.
    /// </summary>
    internal static bool TrySplitBodyStatement(
        ISqlStatement bodyStatement,
        [NotNullWhen(true)] out IReadOnlyList<ISqlStatement>? preambleStatements,
        [NotNullWhen(true)] out ISqlSetQuery? bodyQuery)
    {
        // Outputs are set before any check so a false result leaves an empty preamble and a null
        // query.
        preambleStatements = Array.Empty<ISqlStatement>();
        bodyQuery = null;

        if (bodyStatement is SqlCompoundStat compound)
        {
            var statements = compound.Statements;
            // The last statement must unwrap to a set query. For example, a compound [a, b, q]
            // with q a SELECT yields preamble [a, b] and body q. An empty compound, or one ending
            // in a non-query, returns false.
            if (statements.Count == 0 || !TryUnwrapSetQuery(statements[statements.Count - 1], out bodyQuery))
            {
                return false;
            }

            preambleStatements = statements.Take(statements.Count - 1).ToList();
            return true;
        }

        // A non-compound statement yields no preamble, only the unwrapped query.
        return TryUnwrapSetQuery(bodyStatement, out bodyQuery);
    }

    internal static bool TryUnwrapSetQuery(
        ISqlStatement statement,
        [NotNullWhen(true)] out ISqlSetQuery? query)
    {
        // Only one SfStat layer is unwrapped. If GetStatement returns null, the statement itself
        // is tested.
        var candidate = (statement as SfStat)?.GetStatement() ?? statement;
        if (candidate is ISqlSetQuery setQuery)
        {
            query = setQuery;
            return true;
        }

        query = null;
        return false;
    }

    private static SqlReturnsClause BuildReturnsClause(OutputTransformation outputNode, bool isPassive)
    {
        // Column order is __row_id first, then the output columns in their declared order. For
        // example, a passive mapplet with outputs A and B returns TABLE(__row_id INTEGER, A, B).
        var tableElements = new List<ISqlTableElement>();

        // Passive mapplets return an additional __row_id column.
        if (isPassive)
        {
            tableElements.Add(Sql.ColumnDefinition(
                Sql.SimpleName("__row_id"),
                Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.INTEGER))));
        }

        // Each column type is sized from its Informatica data type, precision and scale.
        tableElements.AddRange(outputNode.OutputColumns.Select(col =>
            (ISqlTableElement)Sql.ColumnDefinition(
                Sql.SimpleName(col.Name),
                InfPcDataTypeMapping.BuildSizedSnowflakeType(col.DataType, col.Precision, col.Scale))));

        var tableElementList = Sql.TableElementList(tableElements.ToArray());
        return Sql.ReturnsClause(
            Sql.ReturnsDataType(
                Sql.TableType(Sql.TableTypeColumnDefinition(tableElementList))));
    }

    private static SqlParameterDeclaration BuildInTableParameter()
    {
        // The input rows arrive as one VARIANT parameter named in_table.
        var inTableVariant = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Variant));
        return Sf.ParameterDeclaration(inTableVariant, Sql.SimpleName("in_table"));
    }
}
