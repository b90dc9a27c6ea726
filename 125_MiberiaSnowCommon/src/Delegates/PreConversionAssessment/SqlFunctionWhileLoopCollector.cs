/*
 * Counts WHILE statements inside functions under FunctionLoopOccurrences, the key the FOR and
 * plain-loop function collectors also use.
 */
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;

using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Delegates.PreConversionAssessment;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class SqlFunctionWhileLoopCollector : BaseFunctionElementCollector<SqlWhile, PreConversionAssessmentContext>
{
    protected override string Key => "FunctionLoopOccurrences";
}
