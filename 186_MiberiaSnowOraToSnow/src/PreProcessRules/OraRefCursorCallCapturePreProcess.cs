/*
 * Starts ref cursor call-capture planning from each capture-shaped assignment inside a procedure
 * body when ShouldMigrateToSnowScript is set.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraRefCursorCallCapturePreProcess
    : BaseSearchAstDelegate<OraPlAssignmentStatement, OraPreprocessContext>
{
    protected override void Visit(OraPlAssignmentStatement node, OraPreprocessContext ctx)
    {
        // Assignments already marked by an earlier successful plan are skipped, so one plan covers
        // every capture of its variable.
        if (!ctx.ShouldMigrateToSnowScript || OraDecorations.IsRefCursorCallCapture(node, ctx.ItemInstance)
            || ctx.CurrentProceduralSourceBodyNode is not OraPlProcedureDeclareSectionBody body
            || !OraRefCursorCallCapturePlanner.TryGetCaptureTargetName(node, out var variableName))
        {
            return;
        }

        // The target must be declared in this body and resolve, through the symbol resolver, to a
        // ref cursor variable.
        var variableDeclaration = OraRefCursorVariableDeclarationUtils.FindVariableDeclaration(body, variableName);
        if (variableDeclaration is null
            || !OraRefCursorVariableDeclarationUtils.IsRefCursorVariable(
                variableDeclaration,
                key => ctx.SymbolResolver.GetSymbol(key)))
        {
            return;
        }

        if (!OraRefCursorCallCapturePlanner.TryPlan(body, variableName, ctx.ItemInstance))
        {
            // When no single capture site exists, only this assignment is marked declined.
            OraDecorations.MarkRefCursorCallCaptureDeclined(node, ctx.ItemInstance);
        }
    }
}
