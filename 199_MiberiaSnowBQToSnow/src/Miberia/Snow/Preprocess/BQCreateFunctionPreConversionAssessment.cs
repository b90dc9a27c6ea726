/*
 * Sorts each BigQuery CREATE FUNCTION statement into one kind before conversion: table-valued,
 * JavaScript, remote or scalar. It then records the statement under that kind's key pair. It
 * visits terminated script statements and skips those whose inner statement is not a
 * SqlCreateFunction. It passes the whole terminated statement and the current file locator to the
 * imported function collector.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Script.Ast;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.Preprocess
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class BQCreateFunctionPreConversionAssessment :
        BaseAssessmentVisitor<BQsStatWithTermination, BQToSnow.BQPreConversionAssessmentContext>
    {
        private readonly IFunctionPatternRecognition AssessmentFunctionCollector;

        [ImportingConstructor]
        public BQCreateFunctionPreConversionAssessment([Import("FunctionCollectorContract", typeof(IFunctionPatternRecognition), AllowDefault = true)] IFunctionPatternRecognition assessmentFunctionCollector)
        {
            AssessmentFunctionCollector = assessmentFunctionCollector;
        }
        protected override void VisitLogic(BQsStatWithTermination node, BQToSnow.BQPreConversionAssessmentContext ctx)
        {
            // The pattern also returns early on a null node. Its main job is to take Stat out and
            // check that it is a create-function statement.
            if (node is not BQsStatWithTermination termination ||
                termination.Stat is not SqlCreateFunction create)
            {
                return;
            }

            // The branches are tried in order and only the first match records. A function that
            // returns a table and also has a language clause therefore counts as table-valued
            // only. A null ReturnsClause or Value fails this pattern and moves on to the next
            // test.
            if (create is { ReturnsClause.Value.ReturnsType: BQReturnsTable })
            {
                AssessmentFunctionCollector.AddAssessmentInformation(node, ctx.CurrentFileLocator, "SqlTableValueFunction", "SqlTableFunctionLoC");
            }
            else if (create.Specs.Any(item => item is SqlLanguageClause { LanguageName: BQSpecificLanguage }))
            {
                // Reached when a language clause names a BQSpecificLanguage node; such functions
                // are counted under the JavaScript keys.
                AssessmentFunctionCollector.AddAssessmentInformation(node, ctx.CurrentFileLocator, "SqlJavaScriptFunction", "SqlJavaScriptFunctionLoC");
            }
            else if (create.Specs.Any(item => item is BQRemoteFunction))
            {
                AssessmentFunctionCollector.AddAssessmentInformation(node, ctx.CurrentFileLocator, "SqlRemoteFunction", "SqlRemoteFunctionLoC");
            }
            else
            {
                // A function with no table return, no BQSpecificLanguage clause and no
                // BQRemoteFunction spec is counted as scalar.
                AssessmentFunctionCollector.AddAssessmentInformation(node, ctx.CurrentFileLocator, "SqlScalarFunctionTotalOccurrences", "SqlScalarFunctionLoC");
            }
        }
    }
}
