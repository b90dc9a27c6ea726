using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Marks SELECT statements whose variable assignments depend on row order, choosing per-row
/// evaluation, an accumulation record, or a reads-target marker for each.
/// </summary>
public static class TSqlRowDependentSelectAssignDecorator
{
    public static void Decorate(
        ICompound scope,
        SqlParameterList? parameters,
        IDecorable instance,
        AnsiTypeSolver typeSolver,
        IAnsiSymbolResolver resolver,
        ISet<string> aggregateFunctions)
    {
        var assignments = TSqlRowDependentSelectAssignAnalysis.FindRowDependentAssignments(scope);
        var followedByRowCountRead = TSqlRowDependentSelectAssignAnalysis
            .FindSelectsFollowedByRowCountRead(scope, assignments);
        // Filled on first need, so scopes without a recognizable accumulation never collect
        // declared types.
        Dictionary<string, SqlDataType>? declaredTypes = null;

        foreach (var select in assignments)
        {
            // Selects that never read their assigned variable need no per-row loop: they stay a
            // SELECT ... INTO, so they get no row-dependent marker.
            if (!TSqlRowDependentSelectAssignAnalysis.ReadsAssignedVariable(select))
            {
                continue;
            }
            TSqlDecorations.SetIsRowDependentSelectAssignment(select, instance);
            if (TSqlSkippedSubtreeScopes.NeedsOwnScopePassedOver(select, instance))
            {
                TSqlDecorations.SetRowDependentSelectAssignmentPassesOverOwnScope(select, instance);
            }

            // TARGET FIRST: if the assigned variable is read and the select is followed by a
            // `@@ROWCOUNT` read, the select is marked as reading its target regardless of the
            // shape. This check precedes the per-row and accumulation lookups.
            if (followedByRowCountRead.Contains(select))
            {
                TSqlDecorations.SetRowDependentSelectAssignmentReadsTarget(select, instance);
                continue;
            }

            // Attach the per-row marker to every assignment found on a simple chain.
            if (TSqlRowDependentSelectAssignAnalysis.TryFindPerRowAssignments(
                    select, out var perRowAssignments))
            {
                foreach (var assignment in perRowAssignments)
                {
                    TSqlDecorations.SetIsSelectAssignmentEvaluatedPerRow(assignment, instance);
                }
                continue;
            }

            // Any other shape is marked as reading its target.
            TSqlDecorations.SetRowDependentSelectAssignmentReadsTarget(select, instance);

            // SELF-REFERENCE: when the select is an accumulation chain the recognizer can
            // analyze, the accumulation is recorded as well; unrecognizable shapes keep only
            // the marker above.
            if (TSqlSelectAccumulationShape.TryGetChain(
                    select, out var accumulationTarget, out _, out var addends))
            {
                // Computed once per scope and reused for every later accumulation chain in it.
                declaredTypes ??= TSqlSelectAccumulationShape.DeclaredTypes(scope, parameters);
                var accumulationKind = TSqlSelectAccumulationShape.Recognize(
                    select, scope, declaredTypes, typeSolver, resolver, aggregateFunctions);
                if (accumulationKind is { } kind)
                {
                    // The cut length comes from the target's declared type; a target absent from
                    // the map passes the default value.
                    TSqlDecorations.SetSelectAccumulation(
                        select, instance, kind, accumulationTarget,
                        addends.Count, TSqlSelectAccumulationShape.CutLength(
                            declaredTypes.GetValueOrDefault(accumulationTarget)));
                }
            }
        }
    }
}
