using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    /// <summary>
    /// Counts code units and their lines. Subclasses choose the keys for each node.
    /// </summary>
    public abstract class SqlOutOfScopeCodeUnitCollector<TNode, TContext>
        : BaseSearchAstDelegate<TNode, TContext>
        where TNode : class, Zenletia.Common.AST.ICompound
        where TContext : PreConversionAssessmentContext
    {
        /// <summary>
        /// The calculator used to track the code unit counters
        /// </summary>
        [Import(AllowDefault = true)]
        private IAssessmentSourceCalculator sourceCalculator;

        /// <summary>
        /// Always Return the key used to track the number of times the code unit was found
        /// </summary>
        protected abstract string GetNumberOfCodeUnitsKey(TNode node, TContext context);

        /// <summary>
        /// Always return the key for tracking the lines of code for the CodeUnit 
        /// </summary>
        protected abstract string GetLinesOfCodeKey(TNode node, TContext context);

        /// <summary>
        /// Null if no calculator was composed, in which case the Add calls below would throw.
        /// </summary>
        protected virtual IAssessmentSourceCalculator SourceCalculator => this.sourceCalculator;

        [Import(AllowDefault = true)]
        private ILocationService LocationService { get; set; }

        /// <summary>
        /// Can be overridden to perform more calculations if needed
        /// </summary>
        protected virtual void PerformExtendedCalculations(TNode node, TContext context) { }

        /// <summary>
        /// Responsible for Visit the <paramref name="node"/> validate if applies.
        /// It will execute the Call of <see cref="PerformExtendedCalculations"/>
        /// </summary>
        protected sealed override void Visit(TNode node, TContext ctx)
        {
            // Non-applicable nodes add neither a unit nor any lines.
            if (!IsApplicable(node, ctx))
            {
                return;
            }
            // The unit count goes up by one before the lines, so each counted unit also gets a
            // lines entry.
            SourceCalculator.Add(GetNumberOfCodeUnitsKey(node, ctx), 1);
            var linesOfCodeKey = GetLinesOfCodeKey(node, ctx);
            // Nested comments are ignored when counting lines; a 40-line unit with 5 comment lines
            // would add about 35.
            var linesNumber = LocationService.GetLinesOfCodeNumber(node, ctx.CurrentFileLocator);
            SourceCalculator.Add(linesOfCodeKey, linesNumber);

            // Runs after the base counters, so overrides can assume this unit is already counted.
            PerformExtendedCalculations(node, ctx);
        }
    }
}
