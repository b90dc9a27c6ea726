/*
 * Records how each syntax node fared in a transformation or replacement run and turns the results
 * into assessment reports. When a transformer or replacer starts on the current source's root, it
 * opens an assessment scope for the source instance, saves that scope on the root under a fixed
 * decoration key and registers the source's parsing errors. Node events then mark each node with a
 * status and close the node's scope if one was saved for it. When a transformer or replacer
 * finishes, data is collected for compound nodes, and when the EF process finishes the reports are
 * generated. All steps share the injected model, collector and setup.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Assessment.AssessmentMode.Reporter;
using Miberia.Common.AssessmentModel;
using Miberia.Common.Events;
using Miberia.Common.Tasks;
using Miberia.Common.Utils;
using System;
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using System.Linq;

namespace Miberia.Assessment.AssessmentMode
{
    /// <summary>
    /// Exported under two contracts, so the same class can be discovered both as an event listener
    /// and as the assessment mode.
    /// </summary>
    [Export(typeof(IEventListener))]
    [Export(typeof(IAssessmentMode))]
    public class AssessmentMode : IEventListener, IAssessmentMode
    {
        /// <summary>
        /// The assessment collector responsible
        /// </summary>
        private readonly IAssessmentCollector assessmentCollector = default!;

        /// <summary>
        /// The assessment mode reporter responsible for generating the corresponding assessment reports
        /// </summary>
        private readonly IAssessmentModeReporter assessmentModeReporter = default!;

        /// <summary>
        /// The logger instance responsible for logging information messages as well as errors and messages that
        /// will help on the troubleshooting of the potential issues associated with the assessment functionality
        /// </summary>
        private readonly ILogger logger = default!;

        /// <summary>
        /// The assessment setup that represents basic program configurations
        /// </summary>
        private readonly AssessmentSetup assessmentSetup;


        /// <summary>
        /// The assessment mode model responsible for holding all the scope information
        /// </summary>
        private readonly IAssessmentModeModel assessmentModeModel = default!;

        /// <summary>
        /// Handler containing the corresponding invocation contracts that need to be executed within the
        /// different events associated with the assessment mode instance functionality
        /// </summary>
        [Import]
        private IReportGenerationHandler reportGenerationHandler = default!;

        /// <summary>
        /// Listener containing the corresponding invocation contracts that need to be executed within the
        /// different events associated with the assessment mode instance functionality
        /// </summary>
        [Import(AllowDefault = true)]
        private IReportGenerationListener reportGenerationListener = default!;

        /// <summary>
        /// The importing constructor runs before MEF sets any imported member, so assessmentSetup
        /// is already assigned when the Events setter reads its contract lists.
        /// </summary>
        [ImportingConstructor]
        public AssessmentMode(
            AssessmentSetup setup,
            IAssessmentModeReporter assessmentModeReporter,
            IAssessmentModeModel assessmentModeModel,
            IAssessmentCollector assessmentCollector,
            ILogger logger)
        {
            this.assessmentSetup = setup;
            this.assessmentModeModel = assessmentModeModel;
            this.assessmentCollector = assessmentCollector;
            this.assessmentModeReporter = assessmentModeReporter;
            this.logger = logger;
        }

        /// <summary>
        /// Our event aggregator object that contains all the necessary subscriptions
        /// </summary>
        [Import]
        public EventAggregator Events
        {
            // Assigning null subscribes nothing. Node-level events are filtered by
            // TransformationContracts, transformer and replacer lifecycle events by
            // CollectAssessmentContracts, and the two EF process events are not filtered at all.
            set
            {
                value?.Subscribe<NodeTransformed>(NodeTransformedHandler, contracts: assessmentSetup.TransformationContracts.ToArray());
                value?.Subscribe<NodeTransformFailed>(NodeTransformFailedHandler, contracts: assessmentSetup.TransformationContracts.ToArray());
                value?.Subscribe<NodeTransformMissed>(NodeTransformedMissedHandler, contracts: assessmentSetup.TransformationContracts.ToArray());
                value?.Subscribe<NodeReplaced>(NodeReplacedHandler, contracts: assessmentSetup.TransformationContracts.ToArray());
                value?.Subscribe<NodeReplaceFailed>(NodeReplaceFailedHandler, contracts: assessmentSetup.TransformationContracts.ToArray());
                value?.Subscribe<EFProcessStarted>(EFProcessStartedHandler);
                value?.Subscribe<EFProcessFinished>(EFProcessFinishedHandler);
                value?.Subscribe<TransformerStarted>(TranformerStartedHandler, contracts: assessmentSetup.CollectAssessmentContracts.ToArray());
                value?.Subscribe<TransformerFinished>(TransformerFinishedHandler, contracts: assessmentSetup.CollectAssessmentContracts.ToArray());
                value?.Subscribe<ReplacerStarted>(ReplacerStartedHandler, contracts: assessmentSetup.CollectAssessmentContracts.ToArray());
                value?.Subscribe<ReplacerFinished>(ReplacerFinishedHandler, contracts: assessmentSetup.CollectAssessmentContracts.ToArray());
            }
        }

        /// <summary>
        /// Scope setup runs before parsing-error registration. Both steps act on the given node,
        /// and the error step does nothing unless that node is the origin source's root.
        /// </summary>
        public void InitializeAssessmentScopeAndRegisterParsingErrors(ICompound node, IAssessmentContext context)
        {
            InitializeAstSourceAssessmentScope(node, context);
            RegisterParsingErrors(node, context);
        }

        /// <summary>
        /// Only nodes whose Kind has the Compound flag set are collected; null and non-compound
        /// nodes are skipped. Any exception is logged twice, once at debug level with the message
        /// and stack trace and once as an error, and is not rethrown, so a failure does not reach
        /// the event publisher.
        /// </summary>
        public void CollectAssessmentData(IAst? node, IAssessmentContext context)
        {
            try
            {
                // Kind is a flag set, so the bitwise test accepts any kind that includes the
                // Compound bit, not only a Kind equal to Compound.
                if (node != null && (node.Kind & NodeKind.Compound) == NodeKind.Compound)
                {
                    var compound = (ICompound)node;

                    assessmentCollector.CollectAssessmentData(compound, context);
                }
            }
            catch (Exception ex)
            {
                logger?.LogDebug(ex, "Exception collecting the assesmsent mode information for the source code. " +
                                                        "Please check the details "
                                                        + ex.Message + ", "
                                                        + ex.StackTrace);

                logger?.LogError("Unable to collect the assessment mode information for the input source code. " +
                                                      "Please check the details " + ex.StackTrace);
            }
        }

        /// <summary>
        /// The embedded variant of a status applies only when the setup enables the embedded
        /// category and the current assessment state marks the object as embedded; if either flag
        /// is false, the plain status is used.
        /// </summary>
        private bool ShouldDecorateAsEmbedded(IAssessmentContext context)
            => this.assessmentSetup.EnableEmbeddedCategory && context.AssessmentState.IsEmbeddedObject;
        private void EFProcessStartedHandler(EFProcess process)
        {
        }

        /// <summary>
        /// Reacts only when the event node is the root of the current item's source, so nested
        /// replacer runs never open a second source scope. The node is cast to ICompound to fit the
        /// initialization signature.
        /// </summary>
        private void ReplacerStartedHandler(object? sender, in ReplacerEventArgs args)
        {
            if (args.Context is IAssessmentContext context && args.Node == context.CurrentItem.Source.Root)
            {
                InitializeAssessmentScopeAndRegisterParsingErrors((ICompound)args.Node, context);
            }
        }

        /// <summary>
        /// Same root-only check as the replacer start handler, so the scope is opened once per
        /// source when transformation begins at its root.
        /// </summary>
        private void TranformerStartedHandler(object? sender, in TransformerEventArgs args)
        {
            if (args.Context is IAssessmentContext context && args.Node == context.CurrentItem.Source.Root)
            {
                InitializeAssessmentScopeAndRegisterParsingErrors(args.Node, context);
            }
        }

        /// <summary>
        /// A missed transformation is recorded as NotSupported, or as EmbeddedNotSupported in
        /// embedded context, with the same two true flags that failures use, and then any scope
        /// saved for the node is closed.
        /// </summary>
        private void NodeTransformedMissedHandler(ISearchContext? context, ICompound node)
        {
            var status = ShouldDecorateAsEmbedded((IAssessmentContext)context) ?
                AssessmentStatus.EmbeddedNotSupported :
                AssessmentStatus.NotSupported;

            node.MarkTransformation((IAssessmentContext)context, status, true, true);
            CheckAndCloseScope(node, (IAssessmentContext)context);
        }

        /// <summary>
        /// A successful transformation is recorded as Migrated, or as EmbeddedMigrated, with both
        /// flags false, and then any scope saved for the node is closed.
        /// </summary>
        private void NodeTransformedHandler(IExtensibleAstDelegate? sender, IAst node, ISearchContext? context)
        {
            var status = ShouldDecorateAsEmbedded((IAssessmentContext)context) ?
                   AssessmentStatus.EmbeddedMigrated :
                   AssessmentStatus.Migrated;

            node.MarkTransformation((IAssessmentContext)context, status, false, false);
            CheckAndCloseScope(node, (IAssessmentContext)context);
        }

        /// <summary>
        /// A failed transformation is recorded as Failed, or as EmbeddedFailed, with both flags
        /// true, and then any scope saved for the node is closed.
        /// </summary>
        private void NodeTransformFailedHandler(IExtensibleAstDelegate? sender, IAst node, ISearchContext? context)
        {
            var status = ShouldDecorateAsEmbedded((IAssessmentContext)context) ?
                     AssessmentStatus.EmbeddedFailed :
                     AssessmentStatus.Failed;

            node.MarkTransformation((IAssessmentContext)context, status, true, true);
            CheckAndCloseScope(node, (IAssessmentContext)context);
        }

        private void TransformerFinishedHandler(object? sender, in TransformerEventArgs args)
        {
            // Collection happens after the transformer has finished, so it runs once all node
            // events for that run have marked their statuses.
            CollectAssessmentData(args.Node, (IAssessmentContext)args.Context);
        }

        /// <summary>
        /// The status goes on the context's ReplaceState.OriginalNode, not on a node from the
        /// event. The scope lookup uses the same node, so it finds the scope that was saved against
        /// that node.
        /// </summary>
        private void NodeReplacedHandler(IExtensibleAstDelegate? sender, in NodeReplacedEventArgs args)
        {
            var status = ShouldDecorateAsEmbedded((IAssessmentContext)args.Context) ?
                        AssessmentStatus.EmbeddedMigrated :
                        AssessmentStatus.Migrated;

            args.Context.ReplaceState.OriginalNode.MarkTransformation((IAssessmentContext)args.Context, status, false, false);
            CheckAndCloseScope(args.Context.ReplaceState.OriginalNode, (IAssessmentContext)args.Context);
        }

        /// <summary>
        /// The context is cast to both IReplaceState and IAssessmentContext, so the object passed
        /// in must implement both interfaces.
        /// </summary>
        private void NodeReplaceFailedHandler(IExtensibleAstDelegate? sender, IAst node, IReplaceContext? context)
        {
            var status = ShouldDecorateAsEmbedded((IAssessmentContext)context) ?
                                AssessmentStatus.EmbeddedFailed :
                                AssessmentStatus.Failed;

            ((IReplaceState)context).ReplaceState.OriginalNode.MarkTransformation((IAssessmentContext)context, status, true, true);
            CheckAndCloseScope(((IReplaceState)context).ReplaceState.OriginalNode, (IAssessmentContext)context);
        }

        private void ReplacerFinishedHandler(object? sender, in ReplacerEventArgs args)
        {
            CollectAssessmentData(args.Node, (IAssessmentContext)args.Context);
        }

        /// <summary>
        /// The steps run in a fixed order: the before hook, saving conversion rates, generating
        /// reports (which yields the summary), then the after hook with the model and that summary.
        /// An exception at any step skips the remaining ones, for example the after hook when
        /// report generation throws, and is logged instead of rethrown.
        /// </summary>
        private void EFProcessFinishedHandler(EFProcess process)
        {
            try
            {
                reportGenerationHandler.BeforeReportGeneration();
                assessmentModeModel.SaveConversionRateInformation();
                assessmentModeReporter.GenerateReports(this.assessmentModeModel, out AssessmentSummary assesmentSummary);
                reportGenerationHandler.AfterReportGeneration(this.assessmentModeModel, assesmentSummary);

            }
            catch (Exception ex)
            {
                logger?.LogDebug(ex, "Exception generating the assessment mode reports. Please check the details "
                                                      + ex.Message + ", "
                                                      + ex.StackTrace);

                logger?.LogError("Unable to generate the assessment mode reports. " +
                                        "Please check the details " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Closes a scope only when the node is compound and the AssessmentScope decoration has an
        /// entry for it. The key must match the one used in InitializeAstSourceAssessmentScope;
        /// nodes without a saved scope are left unchanged.
        /// </summary>
        private void CheckAndCloseScope(IAst originalNode, IAssessmentContext context)
        {
            if (originalNode != null
                && (originalNode.Kind & NodeKind.Compound) == NodeKind.Compound
                && context.CurrentItem.SourceBuilder.GetDecoration<AssessmentScope>(637357612341331741L).TryGetValue((ICompound)originalNode, out var value))
            {
                context.AssessmentState.CloseScope(value.Id);
            }
        }

        /// <summary>
        /// Runs only when the node is the root of the origin source and that source has errors. A
        /// single elements context is created and shared by every error registered. Failures are
        /// logged with the source instance name, which is blank when SourceInstance is null.
        /// </summary>
        private void RegisterParsingErrors(IAst node, IAssessmentContext context)
        {
            try
            {
                var source = context.CurrentItem.SourceBuilder.Origin;
                if (source.Root == node && source.Errors.Any())
                {
                    var elementsContext = assessmentCollector.CreateElementsContext(context);
                    foreach (var error in source.Errors)
                    {
                        assessmentCollector.RegisterParsingErrorCompound(error, context, elementsContext);
                    }
                }
            }
            catch (Exception ex)
            {
                logger?.LogError(ex, $"Unable to register the source code parsings errors for the " +
                                                      $"following file {context.CurrentItem.SourceInstance?.Name}. Please check the details "
                                                      + ex.Message + ", "
                                                      + ex.StackTrace);
            }
        }

        /// <summary>
        /// Opens the source instance scope in the assessment state and saves it on the node under
        /// the shared decoration key, so CheckAndCloseScope can find it later. The failure callback
        /// ignores its argument: at call time it recomputes the scope from the context's current
        /// item and rolls back the model data for that scope, or does nothing if no scope is found.
        /// </summary>
        private void InitializeAstSourceAssessmentScope(ICompound node, IAssessmentContext assessmentContext)
        {
            var scope = AssessmentExtensions.GetSourceInstanceScope(assessmentContext.CurrentItem.SourceBuilder);
            assessmentContext.AssessmentState.OpenScope(scope);

            assessmentContext.CurrentItem.SourceBuilder.GetDecoration<AssessmentScope>(637357612341331741L)
                .Save(node, scope);

            assessmentContext.OverrideInstanceAsFailed = (SourceBuilder) =>
            {
                var sourceScope = AssessmentExtensions.GetSourceInstanceScope(assessmentContext.CurrentItem.SourceBuilder);
                if (sourceScope != null)
                    this.assessmentModeModel.RollbackInformation(sourceScope);
            };
        }
    }
}
