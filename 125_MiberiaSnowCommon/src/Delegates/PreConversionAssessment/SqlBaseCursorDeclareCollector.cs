/*
 * Counts cursor declarations inside procedures under ProcedureCursorOccurrences; the
 * procedure-only check comes from BaseProcedureElementCollector.
 */
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;

using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Delegates.PreConversionAssessment;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class SqlBaseCursorDeclareCollector : BaseProcedureElementCollector<SqlCursorDeclare, PreConversionAssessmentContext>
{
    protected override string Key => "ProcedureCursorOccurrences";
}
