/*
 * Counts plain LOOP statements inside functions under FunctionLoopOccurrences, the key the FOR and
 * WHILE function collectors also use.
 */
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;

using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Delegates.PreConversionAssessment;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class SqlFunctionLoopCollector : BaseFunctionElementCollector<SqlLoop, PreConversionAssessmentContext>
{
    protected override string Key => "FunctionLoopOccurrences";
}
