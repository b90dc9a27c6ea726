/*
 * Adds an EWI decoration to the converted compound of a T12 isolated-loading DML statement, to
 * flag that its clause was dropped.
 */
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Diagnostic helpers specific to T12 isolated-loading DML statements.
/// </summary>
public static class TdIsolatedLoadingDiagnostics
{
    public static void ReportDroppedModifier(IEwiProcessor ewiProcessor, IAst sourceNode, IAst? convertedNode,
        T12ToSnowReplacerContext ctx)
    {
        // All three checks must pass, so a null or non-compound converted node is skipped without
        // a report.
        if (sourceNode is not ITdIsolatedLoadingDml dml
            || !dml.HasIsolatedLoadingClause()
            || convertedNode is not ICompound compound)
        {
            return;
        }

        ewiProcessor.AddEwiDecoration(compound, ctx, IssueName.IsolatedLoadingDroppedEwi);
    }
}
