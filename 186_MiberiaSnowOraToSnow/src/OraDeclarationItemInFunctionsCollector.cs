/*
 * Counts declaration items whose parent routine is a function under the
 * nested-routines-in-functions report key, at high priority.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraDeclarationItemInFunctionsCollector
    : OraBaseAssessmentCollector<SqlDeclarationItemWithSemiColon>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override string Key => ReportFieldKey.NestedRoutinesInFunctions;

    protected override bool IsApplicable(SqlDeclarationItemWithSemiColon node, OraPreConversionAssessmentContext ctx)
    {
        // The comparison is with the exact string "Function", so items whose parent is a procedure
        // or that have no parent routine are not counted.
        return node.Item is ISqlDeclarationItem cu
               // Not defined outside of any routine (at package level)
               && OraDecorations.GetParentRoutineType(cu!, ctx.ItemInstance) == "Function";
    }
}
