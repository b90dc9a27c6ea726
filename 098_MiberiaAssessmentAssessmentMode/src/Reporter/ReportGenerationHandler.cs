/*
 * Raises two events around report generation through a handler exported by MEF.
 * BeforeReportGeneration raises the start event with empty arguments, and AfterReportGeneration
 * raises the finish event carrying the model and the summary. Subscribers attach through the
 * IReportGenerationHandler interface, whose explicit event accessors forward to private events.
 */
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Assessment.AssessmentMode.Reporter
{
    public class ReportGenerationEventArgs : EventArgs
    {
        /// <summary>
        /// The constructor is internal, so only this assembly can create these arguments.
        /// </summary>
        internal ReportGenerationEventArgs(IAssessmentModeModel model, IAssessmentSummary summary)
        {
            Model = model;
            Summary = summary;
        }

        public IAssessmentModeModel Model { get; }
        public IAssessmentSummary Summary { get; }
    }

    [Export(typeof(IReportGenerationHandler))]
    class ReportGenerationHandler : IReportGenerationHandler
    {
        private event EventHandler? ReportGenerationStart;
        private event EventHandler<ReportGenerationEventArgs>? ReportGenerationFinish;

        event EventHandler IReportGenerationHandler.ReportGenerationStart
        {
            add => ReportGenerationStart += value;
            remove => ReportGenerationStart -= value;
        }

        event EventHandler<ReportGenerationEventArgs> IReportGenerationHandler.ReportGenerationFinish
        {
            add => ReportGenerationFinish += value;
            remove => ReportGenerationFinish -= value;
        }

        void IReportGenerationHandler.BeforeReportGeneration()
        {
            // With no subscribers the null-conditional call does nothing. Handlers run
            // synchronously, so an exception thrown by one reaches the caller and skips the
            // handlers after it.
            ReportGenerationStart?.Invoke(this, EventArgs.Empty);
        }

        void IReportGenerationHandler.AfterReportGeneration(IAssessmentModeModel model, IAssessmentSummary summary)
        {
            var eventArgs = new ReportGenerationEventArgs(model, summary);
            ReportGenerationFinish?.Invoke(this, eventArgs);
        }
    }
}
