/*
 * Counts WHILE statements inside procedures under ProcedureLoopOccurrences, the key the FOR and
 * plain-loop procedure collectors also use.
 */
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;

using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Delegates.PreConversionAssessment;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class SqlBaseWhileLoopCollector : BaseProcedureElementCollector<SqlWhile, PreConversionAssessmentContext>
{
    protected override string Key => "ProcedureLoopOccurrences";
}
