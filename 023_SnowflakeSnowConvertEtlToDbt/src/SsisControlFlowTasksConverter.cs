using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Variables;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>
/// Sets the DTSX specific structures to be converted: <see cref="DtsxExecutable"/>,
/// <see cref="SsisOrchestrationConversionContext"/> and <see cref="SsisControlFlowDagProjectionContext"/>.
/// Other than that, the DTSX specific validations, analysis and conversion will be performed.
/// If there're any specific manipulations needed for the operations above, they will also be
/// performed.
/// </summary>
[Export(typeof(IEtlOrchestratorTasksConverter<DtsxExecutable, SsisOrchestrationConversionContext>))]
public class SsisControlFlowTasksConverter
    : EtlOrchestratorTasksConverter<
        DtsxExecutable,
        SsisOrchestrationConversionContext,
        SsisControlFlowDagProjectionContext>
{
    /// <summary>
    /// MEF builds this converter through this constructor, and three of the four imports are
    /// resolved by the "SsisToDbt" contract name. If that name is changed or dropped, an
    /// implementation registered for another source platform could be bound in its place, or
    /// composition could fail.
    /// </summary>
    [ImportingConstructor]
    public SsisControlFlowTasksConverter(
        [Import("SsisToDbt")] IDagBuilder<IEtlOrchestrator, IEtlOrchestratorTask> dagBuilder,
        IDagProjectorService<IEtlOrchestratorTask, IOrchestratorTask, SsisControlFlowDagProjectionContext> dagProjectorService,
        [Import("SsisToDbt")] IOrchestratorTaskTranslatorRegistry translatorRegistry,
        [Import("SsisToDbt")] IEtlOrchestratorVariablesConverter<SsisOrchestrationConversionContext> variablesConverter)
        : base(dagBuilder, dagProjectorService, translatorRegistry, variablesConverter)
    {
    }

    /// <summary>
    /// The projection context will always be <see cref="SsisControlFlowDagProjectionContext"/> since
    /// it's position is on the top of the chain. That's why it won't use LSP as the other converters
    /// inheriting from this one.
    /// </summary>
    protected override SsisControlFlowDagProjectionContext CreateProjectionContext(
        DtsxExecutable orchestrator,
        SsisOrchestrationConversionContext context)
    {
        // The context is built directly from the SSIS conversion context and never narrowed to a
        // derived type, because this converter is the root of the projection chain.
        return SsisControlFlowDagProjectionContext.CreateFrom(context);
    }

    /// <summary>
    /// Traversal details for SSIS need <see cref="SsisNameUtilities.GetFormattedSsisIdentifier"/> for
    /// the module's name (it will be used to form the procedure's call chain afterwards).
    /// </summary>
    protected override OrchestratorTraversalDetailsProvider CreateTraversalDetails(
        IEtlAssessmentBuilderForPipelineContainer orchestratorAssessmentBuilder,
        DagPipeline<IOrchestratorTask> dagPipeline,
        DtsxExecutable orchestrator,
        SsisOrchestrationConversionContext context)
    {
        // The module name goes through the SSIS identifier formatter so it matches the procedure
        // name used later in the call chain. Passing the raw root task name would give a call
        // chain that points at a procedure name that was never generated.
        return new OrchestratorTraversalDetailsProvider(
            orchestratorAssessmentBuilder,
            dagPipeline,
            SsisNameUtilities.GetFormattedSsisIdentifier(context.GetRootTaskName()));
    }

    /// <summary>
    /// Post-pass hook that runs <see cref="SsisPrecedenceStatusTracker"/> over the body of the
    /// orchestrator's stored procedure. Other bodies are returned unchanged.
    /// </summary>
    protected override System.Collections.Generic.IEnumerable<ISqlStatement> FinishBody(
        DagPipeline<IOrchestratorTask> dagPipeline,
        SsisOrchestrationConversionContext context,
        System.Collections.Generic.IEnumerable<ISqlStatement> statements)
    {
        // Only attach the tracker to the orchestrator's top-level body.
        if (!context.IsGeneratingStoredProcedure)
        {
            // Bodies that are not part of the stored procedure being generated are returned
            // exactly as they came in, with no status tracking added.
            return statements;
        }

        // The literal true tells the tracker that this is the top-level orchestrator body. Only
        // this override passes it.
        return SsisPrecedenceStatusTracker.TrackBody(
            dagPipeline,
            context.GetRootTaskName(),
            true,
            statements,
            context);
    }

    /// <summary>
    /// This converter performs the SSIS specific registration of tasks, variables and so on. The common
    /// operations have been moved to
    /// <see cref="Services.Interfaces.IEtlOrchestratorTasksConverter{TOrchestrator,TEtlContext}.AnalyzeOrchestrator"/>
    /// </summary>
    /// <param name="orchestrator">The DTSX specific package.</param>
    /// <param name="assessmentBuilder">The structure to help registration of assessments.</param>
    protected override void AnalyzeOrchestrator(
        DtsxExecutable orchestrator,
        IEtlAssessmentBuilderForPipelineContainer assessmentBuilder)
    {
        // The package-level constraints are registered first, then connection managers and
        // variables, then the nested executables and event handlers. Entries are keyed by RefId,
        // so a later registration for the same key can meet an entry that already exists.
        var precedenceConstraints = orchestrator.PrecedenceConstraints;
        RegisterPrecedenceConstraintsInfo(assessmentBuilder, precedenceConstraints);
        RegisterConnectionManagerInfo(orchestrator, assessmentBuilder);
        RegisterVariables(orchestrator, assessmentBuilder);
        if (orchestrator.Executables.HasValue)
        {
            foreach (var executable in orchestrator.Executables.Value.Executables)
            {
                RegisterPrecedenceConstraintsOfExecutable(assessmentBuilder, executable);
            }
        }

        if (orchestrator.EventHandlers.Count > 0)
        {
            foreach (var orchestratorEventHandler in orchestrator.EventHandlers)
            {
                // An event handler without a readable RefId is registered under "Unknown". Every
                // such handler therefore shares one assessment entry.
                var eventHandlerId = orchestratorEventHandler.RefId.Value.AsString() ?? "Unknown";
                assessmentBuilder.RegisterSubtype(eventHandlerId, "EventHandler");
                // An existing status on the handler is kept. The default not-supported status is
                // only set when nothing has been registered for that id yet.
                if (!assessmentBuilder.HasStatus(eventHandlerId))
                {
                    assessmentBuilder.RegisterStatus(
                        eventHandlerId,
                        EtlReplatformStatus.NotSupported);
                }
                RegisterEventHandlerPrecedenceConstraints(assessmentBuilder, orchestratorEventHandler);
            }
        }
    }

    private void RegisterVariables(DtsxExecutable orchestrator, IEtlAssessmentBuilderForPipelineContainer assessmentBuilder)
    {
        // The package is always marked fully replatformed, whatever its children report.
        var objectId = orchestrator.RefId.Value.AsString();
        assessmentBuilder.RegisterSubtype(objectId, "Package");
        assessmentBuilder.RegisterStatus(objectId, EtlReplatformStatus.Full);
        var variableNameToInitialValue = orchestrator.Variables.ToVariablesVsExpressionsDictionary();
        // A package with no variables gets no variable additional info at all, rather than an
        // empty entry.
        if (variableNameToInitialValue.Count > 0)
        {
            variableNameToInitialValue.RegisterVariablesInAdditionalInfo(objectId, assessmentBuilder);
        }
    }

    /// <summary>
    /// Registers the connection managers as they're declared at the package level, together with the
    /// names of the properties overridden by expressions.
    /// </summary>
    private static void RegisterConnectionManagerInfo(DtsxExecutable orchestrator, IEtlAssessmentBuilderForPipelineContainer assessmentBuilder)
    {
        foreach (var connectionManager in orchestrator.ConnectionManagers)
        {
            // A connection manager without an id falls back to a placeholder key. All such
            // managers therefore collapse into one assessment entry.
            var id = connectionManager.RefId.Value?.Value.AsString() ?? "<NO CONNECTION MANAGER ID>";
            assessmentBuilder.RegisterSubtype(id, "ConnectionManager");
            // We cannot know if it will not be supported or not so not be default it would be not supported
            // because we know it is going to impact our translation
            assessmentBuilder.RegisterStatus(id, EtlReplatformStatus.NotSupported);
            // The creation name is recorded as the provider for each connection manager.
            var provider = connectionManager.CreationName.Value.AsString();
            assessmentBuilder.RegisterAdditionalInfo(id, "creationName", provider);
            // "overriddenByExpr" is only written when at least one property expression exists, and
            // it holds the names of the overridden properties.
            if (connectionManager.PropertyExpressions.Count > 0)
            {
                assessmentBuilder.RegisterAdditionalInfo(
                    id,
                    "overriddenByExpr",
                    connectionManager.PropertyExpressions.Select(prop => prop.Name.Value.AsString()).ToArray());
            }
        }
    }

    /// <summary>
    /// This walks the tree recursively. Each executable registers its own constraints, then those
    /// of its event handlers, then those of its child executables at any depth.
    /// </summary>
    private static void RegisterPrecedenceConstraintsOfExecutable(IEtlAssessmentBuilderForPipelineContainer assessmentBuilder, DtsxControlFlowExecutable exec)
    {
        RegisterPrecedenceConstraintsInfo(assessmentBuilder, exec.PrecedenceConstraints);
        foreach (var eventHandler in exec.EventHandlers)
        {
            RegisterEventHandlerPrecedenceConstraints(assessmentBuilder, eventHandler);
        }
        var executables = exec.Executables.SelectMany(e => e.Executables);
        foreach (var controlFlowExecutable in executables)
        {
            RegisterPrecedenceConstraintsOfExecutable(assessmentBuilder, controlFlowExecutable);
        }
    }

    /// <summary>
    /// An event handler's own constraints are registered before those of the executables it
    /// contains.
    /// </summary>
    private static void RegisterEventHandlerPrecedenceConstraints(IEtlAssessmentBuilderForPipelineContainer assessmentBuilder,
        DtsxEventHandler handler)
    {
        RegisterPrecedenceConstraintsInfo(assessmentBuilder, handler.PrecedenceConstraints);
        if (handler.Executables.HasValue)
        {
            foreach (var handlerExecutable in handler.Executables.Value.Executables)
            {
                RegisterPrecedenceConstraintsOfExecutable(assessmentBuilder, handlerExecutable);
            }
        }
    }


    /// <summary>
    /// Registers each constraint's status, subtype, combinator, evaluation operation and constraint value
    /// so downstream consumers don't have to re-interpret the DTSX.
    /// </summary>
    public static void RegisterPrecedenceConstraintsInfo(
        IEtlAssessmentBuilderForPipelineContainer assessmentBuilder,
        Sequence<DtsxPrecedenceConstraint> precedenceConstraints)
    {
        foreach (var precedenceConstraint in precedenceConstraints)
        {
            // The RefId is the key for every registration made for this constraint.
            var key = precedenceConstraint.RefId.Value.AsString();
            var evalOpText = precedenceConstraint.GetEvalOpTextValue();
            var constraintValue = precedenceConstraint.GetConstraintValue();
            // A constraint counts as fully replatformed only when it is a pure "Constraint"
            // evaluation whose value is Success or Completion, compared case-insensitively. Any
            // other evaluation operation or value stays not supported, so the consumer has to
            // rebuild it by hand.
            var status = EtlReplatformStatus.NotSupported;
            if (evalOpText.Equals("Constraint", StringComparison.OrdinalIgnoreCase) &&
                (constraintValue.Equals("Success", StringComparison.OrdinalIgnoreCase) ||
                 constraintValue.Equals("Completion", StringComparison.OrdinalIgnoreCase)))
            {
                status = EtlReplatformStatus.Full;
            }
            // The combinator, evaluation operation and constraint value are stored whatever the
            // status, so downstream consumers never have to parse the DTSX again.
            assessmentBuilder.RegisterStatus(key, status);
            assessmentBuilder.RegisterSubtype(key, "PrecedenceConstraint");
            assessmentBuilder.RegisterAdditionalInfo(key, "combinator", precedenceConstraint.GetCombinator());
            assessmentBuilder.RegisterAdditionalInfo(key, "evalOperation", evalOpText);
            assessmentBuilder.RegisterAdditionalInfo(key, "constraintValue", constraintValue);
        }
    }
}
