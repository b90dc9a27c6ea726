/*
 * Counts FOR statements inside procedures under ProcedureLoopOccurrences, a key shared with the
 * plain-loop and WHILE procedure collectors.
 */
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;

using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Delegates.PreConversionAssessment;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class SqlBaseForLoopCollector : BaseProcedureElementCollector<SqlForStatement, PreConversionAssessmentContext>
{
    protected override string Key => "ProcedureLoopOccurrences";
}
