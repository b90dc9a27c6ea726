/*
 * Decides whether a ref cursor variable is captured from a function call at exactly one site in a
 * routine body, and marks that site. TryPlan searches the body's top-level statements for one
 * statement that assigns a call result to the variable. That assignment may be direct or appear
 * once in each branch of a branching statement, and any other use rejects the plan. On success,
 * each capturing assignment and the site are decorated, and GetSiteCaptures reads those
 * decorations back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

public static class OraRefCursorCallCapturePlanner
{
    /// <summary>
    /// `v := CursorCall(args)` where v is a plain variable and CursorCall is a function call.
    /// </summary>
    public static bool TryGetCaptureTargetName(OraPlAssignmentStatement node, out string variableName)
    {
        // Reset first so callers see an empty name whenever false is returned.
        variableName = string.Empty;
        if (node is not { AssigmentTarget: OraPlExpressionTarget target, Expression: SqlFunctionExpr } ||
            target.Expr is not SqlExprName name ||
            name is SqlMemberAccessExpr)
        {
            return false;
        }

        variableName = name.GetName(NameFormat.OriginalInstanceCaseSensitive);
        return !string.IsNullOrEmpty(variableName);
    }

    public static bool TryPlan(OraPlProcedureDeclareSectionBody routineBody, string cursorName, IDecorable? instance)
    {
        if (!TryFindSite(routineBody, cursorName, out var site, out var captures))
        {
            return false;
        }

        foreach (var capture in captures)
        {
            OraDecorations.MarkRefCursorCallCapture(capture, instance);
        }

        OraDecorations.SetRefCursorCallCaptureOpen(site, instance, cursorName);
        return true;
    }

    public static List<OraPlAssignmentStatement> GetSiteCaptures(OraStat site, IDecorable? instance)
    {
        List<OraPlAssignmentStatement> captures;
        // Reads decorations set by TryPlan, so it only finds captures that a successful plan
        // marked.
        if (site.Stat is OraPlAssignmentStatement directCapture)
        {
            captures = OraDecorations.IsRefCursorCallCapture(directCapture, instance)
                ? [directCapture]
                : [];
        }
        else if (site.Stat is ISqlBranchingStatement branching && OraReusedRefCursorPlanner.TryGetBranches(branching, allowCaseWithoutElse: false, out var branches))
        {
            // Only assignments sitting directly in a branch are checked, and TryGetBranches is
            // told not to accept a CASE without ELSE.
            captures = [.. branches.SelectMany(GetBranchAssignments).Where(capture => OraDecorations.IsRefCursorCallCapture(capture, instance))];
        }
        else
        {
            captures = [];
        }

        return captures;
    }

    private static bool TryFindSite(OraPlProcedureDeclareSectionBody routineBody, string cursorName, [NotNullWhen(true)] out OraStat? site, out List<OraPlAssignmentStatement> captures)
    {
        site = null;
        captures = [];

        // The name may appear at most once in the declare section and never in the exception
        // handler; otherwise no site is chosen.
        if (routineBody.DeclareSection.HasValue && OraReusedRefCursorPlanner.CountNameUses(routineBody.DeclareSection.Value, cursorName) > 1)
        {
            return false;
        }
        if (routineBody.Body.ExceptionHandlerClause.HasValue && OraReusedRefCursorPlanner.CountNameUses(routineBody.Body.ExceptionHandlerClause.Value, cursorName) > 0)
        {
            return false;
        }

        foreach (var statement in routineBody.Body.Stats.OfType<ICompound>())
        {
            // Any top-level statement that redeclares the name or opens the cursor rules out the
            // whole body.
            if (OraReusedRefCursorPlanner.RedeclaresName(statement, cursorName) || OraReusedRefCursorPlanner.CountOpens(statement, cursorName) > 0)
            {
                return false;
            }

            var nameUses = OraReusedRefCursorPlanner.CountNameUses(statement, cursorName);
            var statementCaptures = CollectCaptures(statement, cursorName);

            if (statementCaptures.Count == 0)
            {
                var bareUses = OraReusedRefCursorPlanner.CollectCursorReferences(statement, cursorName).Count;
                // A statement without captures passes only if every use of the name is a bare
                // cursor reference and such references come after the site: 0 uses passes, 2 bare
                // uses before any site fail, 2 bare uses after it pass, 3 uses with 2 bare fail.
                if (nameUses <= bareUses && (bareUses <= 0 || site is not null))
                {
                    continue;
                }
                return false;
            }

            // A second capturing statement, any use of the name that is not a capture, or a
            // statement not wrapped in OraStat rejects the body.
            if (site is not null || nameUses != statementCaptures.Count || statement is not OraStat candidate)
            {
                return false;
            }

            // ReferenceEquals against the first capture works because CollectCaptures puts the
            // statement's own assignment first; a branch site needs one capture per branch
            // accounting for every capture found.
            var isDirectCapture = candidate.Stat is OraPlAssignmentStatement assignment && ReferenceEquals(assignment, statementCaptures[0]);
            var isBranchCapture = candidate.Stat is ISqlBranchingStatement branching
                && TryGetBranchCaptures(branching, cursorName, out var branchCaptures)
                && branchCaptures.Count == statementCaptures.Count;
            if (!isDirectCapture && !isBranchCapture)
            {
                return false;
            }

            site = candidate;
            captures = statementCaptures;
        }
        return site is not null;
    }

    private static bool TryGetBranchCaptures(ISqlBranchingStatement branching, string cursorName, out List<OraPlAssignmentStatement> captures)
    {
        captures = [];
        if (!OraReusedRefCursorPlanner.TryGetBranches(branching, allowCaseWithoutElse: false, out var branches))
        {
            return false;
        }

        foreach (var branch in branches)
        {
            // Each branch must hold exactly one direct capture; zero or two in any branch fails,
            // and captures come back in branch order.
            var branchCaptures = GetBranchAssignments(branch).Where(assignment => IsCaptureOf(assignment, cursorName)).ToList();
            if (branchCaptures.Count != 1)
            {
                return false;
            }
            captures.Add(branchCaptures[0]);
        }

        return captures.Count > 0;
    }

    private static IEnumerable<OraPlAssignmentStatement> GetBranchAssignments(IEnumerable<ISqlStatement> branch)
        => branch.OfType<OraStat>().Select(statement => statement.Stat).OfType<OraPlAssignmentStatement>();

    private static List<OraPlAssignmentStatement> CollectCaptures(ICompound node, string cursorName)
    {
        var captures = node.DescendentCompounds(false)
            .OfType<OraPlAssignmentStatement>()
            .Where(assignment => IsCaptureOf(assignment, cursorName));

        // The node's own assignment is added at the front so a statement that is itself a capture
        // is counted; Distinct drops a capture reached both ways.
        if (node is OraStat { Stat: OraPlAssignmentStatement selfCapture } && IsCaptureOf(selfCapture, cursorName))
        {
            captures = captures.Prepend(selfCapture);
        }

        return captures.Distinct().ToList();
    }

    private static bool IsCaptureOf(OraPlAssignmentStatement assignment, string cursorName)
        => TryGetCaptureTargetName(assignment, out var variableName) && OraReusedRefCursorPlanner.NamesMatch(variableName, cursorName);
}
