/*
 * Counts ALTER statements in BigQuery input before conversion. For each SqlAlterStatement it
 * chooses a pair of report keys by statement kind: one for total occurrences and one for lines of
 * code. It records the statement under that pair and then again under the general ALTER pair, so
 * each ALTER is counted twice: once specifically and once overall. The recording itself is done by
 * the function collector passed to the constructor.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Preprocess
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class BQAlterStatementPreConversionAssessment :
        BaseAssessmentVisitor<SqlAlterStatement, BQToSnow.BQPreConversionAssessmentContext>
    {
        private readonly IFunctionPatternRecognition AssessmentFunctionCollector;

        [ImportingConstructor]
        public BQAlterStatementPreConversionAssessment([Import("FunctionCollectorContract", typeof(IFunctionPatternRecognition), AllowDefault = true)] IFunctionPatternRecognition assessmentFunctionCollector)
        {
            AssessmentFunctionCollector = assessmentFunctionCollector;
        }
        protected override void VisitLogic(SqlAlterStatement node, BQToSnow.BQPreConversionAssessmentContext ctx)
        {
            (string totalOccurrences, string linesOfCode) = node switch
            {
                SqlAlterViewStatement => GetAlterViewAssessmentInformation(node, ctx),
                BQAlterSchema => ("BQAlterSchemaTotalOccurrences", "BQAlterSchemaLoC"),
                _ => ("SqlAlterTableTotalOccurrences", "SqlAlterTableLoC")
            };

            // Example: a BQAlterSchema node is recorded here under BQAlterSchemaTotalOccurrences
            // and BQAlterSchemaLoC, and on the next line under SqlAlterTotalOccurrences and
            // SqlAlterLoC.
            AlterAddAssessmentInformation(node, ctx, (totalOccurrences, linesOfCode));
            AlterAddAssessmentInformation(node, ctx, ("SqlAlterTotalOccurrences", "SqlAlterLoC"));
        }

        private (string totalOccurrences, string linesOfCode) GetAlterViewAssessmentInformation(SqlAlterStatement node, BQToSnow.BQPreConversionAssessmentContext ctx)
        => node switch
        {
            BQAlterMaterializedViewStatement => ("BQAlterMaterializedViewTotalOccurrences", "BQAlterMaterializedViewLoC"),
            _ => ("SqlAlterViewTotalOccurrences", "SqlAlterViewLoC")
        };
        private void AlterAddAssessmentInformation(SqlAlterStatement node, BQToSnow.BQPreConversionAssessmentContext ctx, (string totalOccurrencesKey, string linesOfCodeKey) keys)
        {
            // The node is passed as ICompound, together with the locator of the file being
            // visited, so each entry is tied to its source file.
            AssessmentFunctionCollector.AddAssessmentInformation((ICompound)node, ctx.CurrentFileLocator, keys.totalOccurrencesKey, keys.linesOfCodeKey);
        }
    }
}
