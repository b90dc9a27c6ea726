/*
 * Decides whether a function that returns a ref cursor can have that cursor turned into a table
 * return, and if so decorates the function node, each OPEN … FOR of the cursor, each RETURN of it
 * and each statement whose merged open names it. TryPlan runs a chain of early-return checks:
 * migration to script is enabled, the function is mapped to ScalarToTableUdf, a declare-section
 * body is found, every RETURN names one cursor, that cursor is a locally declared ref cursor, and
 * its name-use counts are consistent. Marks are only written after every check passes, so a
 * rejected function is left undecorated. All marks are keyed by ctx.ItemInstance.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    /// <summary>
    /// R10104: TABLE(SELECT …) in a return clause emitted as OPEN → RETURN ref cursor → TABLE(SELECT * FROM TABLE(cursor));
    /// the PRIMARY merged OPEN must become TABLE(query) (FETCH/close suppressed like other ref-cursor returns).
    /// </summary>
    public static class OraRefCursorTableReturnPlanner
    {
        public static void TryPlan(ICompound node, string functionKey, OraPreprocessContext ctx)
        {
            if (!ctx.ShouldMigrateToSnowScript)
                return;

            // The key is normalized before lookup; a missing entry or any other transformation
            // ends planning.
            if (!UdfToProcedureHelper.GetUserDefinedFunctionTargetTransformation(
                    ctx.UserDefinedFunctionTargetTransformation,
                    UdfToProcedureHelper.NormalizeFunctionKey(functionKey),
                    out var transformation)
                || transformation != FunctionTargetTransformation.ScalarToTableUdf)
                return;

            // TryGetReturnedCursor also fills the list of RETURN statements that are marked later
            // and counted in the use check.
            var routineBody = GetDeclareSectionBody(node);
            if (routineBody == null || !TryGetReturnedCursor(routineBody, out var cursorName, out var returns))
                return;

            // The cursor must be declared in this routine body and the symbol resolver must report
            // it as a ref cursor.
            var cursorVar = OraRefCursorVariableDeclarationUtils.FindVariableDeclaration(routineBody, cursorName);
            if (cursorVar == null
                || !OraRefCursorVariableDeclarationUtils.IsRefCursorVariable(
                    cursorVar,
                    key => ctx.SymbolResolver.GetSymbol(key)))
                return;

            // Require: at least one named OPEN … FOR of this cursor, whole-body uses match those OPENs + returns,
            // and no DECLARE rebinds the cursor name. Otherwise we could emit the wrong function body shape.
            var opens = routineBody.Body.DescendentCompounds(false).OfType<OraPlOpenForStatement>()
                .Where(openFor => OraReusedRefCursorPlanner.IsOpenOf(openFor, cursorName))
                .ToList();
            if (opens.Count == 0)
                return;

            var declareSectionStmt = routineBody.DeclareSection;
            // The declare section must contain the name exactly once, which is its single
            // declaration.
            if (OraReusedRefCursorPlanner.CountNameUses(declareSectionStmt.Value, cursorName) != 1)
                return;

            var bodyNameUses = OraReusedRefCursorPlanner.CountNameUses(routineBody.Body, cursorName);
            // With two OPENs and one RETURN the body must use the name exactly 3 times; any
            // further use makes the count 4 and planning stops.
            if (bodyNameUses != opens.Count + returns.Count
                || OraReusedRefCursorPlanner.RedeclaresName(routineBody.Body, cursorName))
                return;

            OraDecorations.MarkRefCursorTableReturn(node, ctx.ItemInstance);

            foreach (var open in opens)
                OraDecorations.MarkRefCursorTableReturn(open, ctx.ItemInstance);

            foreach (var ret in returns)
                OraDecorations.MarkRefCursorTableReturn(ret, ctx.ItemInstance);

            // Merged PRIMARY OPEN sets ReusedRefCursorMergedOpen on the open compound (negative-branch use), not only on the RETURN.
            foreach (var stmt in routineBody.Body.DescendentCompounds(false).OfType<OraStat>())
            {
                // The property pattern skips statements with no merged-open target before the name
                // comparison.
                if (OraDecorations.GetReusedRefCursorMergedOpen(stmt, ctx.ItemInstance) is { } target
                    && OraReusedRefCursorPlanner.NamesMatch(target, cursorName))
                    OraDecorations.MarkRefCursorTableReturn(stmt, ctx.ItemInstance);
            }
        }

        private static OraPlProcedureDeclareSectionBody? GetDeclareSectionBody(ICompound node)
        {
            // Two node shapes are accepted, a CREATE FUNCTION and a nested function definition,
            // each needing a declare-section routine body.
            if (node is SqlCreateFunction createFunction
                && createFunction.Body.Value is OraPlRoutineBody { SourceBody: OraPlProcedureDeclareSectionBody routineBody })
                return routineBody;

            return node is OraPlFunctionDefinition functionStat
                && functionStat.RoutineBody.Value is OraPlRoutineBody { SourceBody: OraPlProcedureDeclareSectionBody functionBody }
                ? functionBody
                : null;
        }

        /// <summary>Returns true only when every <c>RETURN name</c> in the body targets the same cursor.</summary>
        private static bool TryGetReturnedCursor(
            OraPlProcedureDeclareSectionBody routineBody,
            out string cursorName,
            out List<SqlReturnStatement> returns)
        {
            // Starts empty so the first RETURN sets the name and later ones are compared against
            // it.
            cursorName = string.Empty;
            returns = routineBody.Body.DescendentCompounds(false).OfType<SqlReturnStatement>().ToList();
            // No RETURN means no cursor to plan; nested function or procedure definitions also
            // abort, because their RETURNs would be gathered with the outer ones.
            if (returns.Count == 0 || routineBody.Body.DescendentCompounds(false)
                    .Any(descendant => descendant is OraPlFunctionDefinition || descendant is OraPlProcedureDefinition))
                return false;

            foreach (var ret in returns)
            {
                // A bare RETURN, a non-name expression or a dotted member access such as a.b
                // rejects the whole function.
                if (ret.ReturnValue is not { HasValue: true, Value: SqlExprName cursorExpr and not SqlMemberAccessExpr })
                    return false;

                var name = cursorExpr.GetName(NameFormat.UnquotedSimpleName);
                // For RETURN c1 followed by RETURN c2, the first sets cursorName to c1 and the
                // second fails NamesMatch, so the result is false.
                if (string.IsNullOrEmpty(cursorName))
                    cursorName = name;
                else if (!OraReusedRefCursorPlanner.NamesMatch(name, cursorName))
                    return false;
            }

            // Guards against a name that resolved to an empty string.
            return !string.IsNullOrEmpty(cursorName);
        }
    }
}
