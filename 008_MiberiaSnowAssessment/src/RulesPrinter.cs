/*
 * Logs, at warning level, the type name of each rule delegate that replaces or transforms an AST
 * node, and the node's type name, but only when the PrintDelegatesVisited import is true. MEF
 * builds the listener from the assessment setup and a logger, and then sets the event aggregator.
 * Setting the aggregator subscribes both handlers for the setup's transformation contracts.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Common.Events;
using Miberia.Common.Tasks;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Snow.Assessment
{
    [Export(typeof(IEventListener))]
    public class RulesPrinter : IEventListener
    {
        private readonly AssessmentSetup assessmentSetup;
        private readonly ILogger logger;
        private readonly bool PrintDelegatesVisited;

        [ImportingConstructor]
        public RulesPrinter(AssessmentSetup setup, ILogger logger, [Import("PrintDelegatesVisited", AllowDefault = true)] bool printDelegatesVisited = false)
        {
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            assessmentSetup = setup ?? throw new ArgumentNullException(nameof(setup));
            PrintDelegatesVisited = printDelegatesVisited;
        }
        
        [Import]
        EventAggregator? Events
        {
            set
            {
                // MEF sets this after the constructor has run, so the setup field is already
                // assigned. Each subscription gets its own array built from the contracts, and a
                // null aggregator subscribes nothing.
                value?.Subscribe<NodeReplaced>(ReplacersReporter, null, this.assessmentSetup.TransformationContracts.ToArray());
                value?.Subscribe<NodeTransformed>(TransformersReporter, null, this.assessmentSetup.TransformationContracts.ToArray());
            }
        }

        // Logging the Rule that was applied to the node. 

        private void ReplacersReporter(IExtensibleAstDelegate sender, in NodeReplacedEventArgs args)
        {
            // The flag is false when nothing is exported under its name, so events are then
            // ignored.
            if (!PrintDelegatesVisited) return;
            logger.LogWarning("Replacer Rule: " + sender.GetType().Name +
                                       " for " + args.Node.GetType().Name);
        }

        private void TransformersReporter(IExtensibleAstDelegate sender,
            IAst node, ISearchContext context)
        {
            if (!PrintDelegatesVisited) return;
            logger.LogWarning("Transformer Rule: " + sender.GetType().Name +
                                       " for " + node.GetType().Name);
        }
    }
    
}
