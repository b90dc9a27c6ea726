/*
 * Turns the CURRVAL/NEXTVAL occurrences recorded for one scope by
 * OraSequenceCurrvalUsagePreProcess into capture decorations, so it must run after every
 * occurrence in that scope is recorded. A CURRVAL that some NEXTVAL of the same sequence dominates
 * reads a captured variable instead. That variable name goes on each such NEXTVAL and CURRVAL
 * expression. The scope gets the list of variables to declare, and each statement holding a
 * NEXTVAL gets the assignments that set them.
 */
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Linq;

using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

public static class OraSequenceCurrvalScopeFinalizer
{
    public static void Finalize(ICompound scopeNode, OraPreprocessContext ctx)
    {
        var usage = OraDecorations.GetSequenceCurrvalUsage(scopeNode, ctx.ItemInstance);

        if (usage == null)
        {
            return;
        }

        var declaredVariables = new List<string>();
        var statementSetVariables =
            new Dictionary<ICompound, List<SequenceCurrvalCapture>>(ReferenceEqualityComparer.Instance);

        // The loop follows SequenceOrder, so variables are declared in the order the sequences
        // were first recorded.
        foreach (var baseName in usage.SequenceOrder)
        {
            var sequenceUsage = usage.Sequences[baseName];

            // If even one NEXTVAL of this sequence has no recorded statement, the whole sequence
            // is left uncaptured.
            if (sequenceUsage.Nextvals.Any(nextval => nextval.Statement == null))
            {
                continue;
            }

            // Only CURRVALs placed at or after some NEXTVAL, as Dominates judges it, are
            // rewritten. Other CURRVALs keep their plain form.
            var capturedCurrvals = sequenceUsage.Currvals
                .Where(currval => sequenceUsage.Nextvals.Any(nextval => Dominates(nextval, currval)))
                .ToList();

            if (!capturedCurrvals.Any())
            {
                continue;
            }

            var uniqueBaseName = OraSequenceCurrvalCaptureHelper.GetBaseName(sequenceUsage.SequenceName);
            // The suffix counts captures per base name. For example, a missing key gives 0 + 1 =
            // 1; a second sequence with the same base name then gets 2, so their variable names
            // stay distinct.
            var nextSequenceSuffix =
                usage.BaseNameUses.GetValueOrDefault(uniqueBaseName) + 1;
            usage.BaseNameUses[uniqueBaseName] = nextSequenceSuffix;

            var capturedVariableName = OraSequenceCurrvalCaptureHelper.BuildVariableName(
                sequenceUsage.SequenceName,
                nextSequenceSuffix);
            declaredVariables.Add(capturedVariableName);

            // Every NEXTVAL is decorated, not only the dominating ones, so each of them refreshes
            // the captured value.
            foreach (var nextval in sequenceUsage.Nextvals)
            {
                Decorations.SetSequenceCurrvalCaptureVariable(
                    nextval.Expr,
                    ctx.ItemInstance,
                    capturedVariableName);
            }

            foreach (var currval in capturedCurrvals)
            {
                Decorations.SetSequenceCurrvalCaptureVariable(
                    currval.Expr,
                    ctx.ItemInstance,
                    capturedVariableName);
            }

            // This set dedupes per sequence, so a statement with two NEXTVALs of the same sequence
            // gets one assignment. statementSetVariables spans all sequences, so one statement can
            // collect assignments for several sequences.
            var statements = new HashSet<ICompound>(ReferenceEqualityComparer.Instance);

            foreach (var statement in sequenceUsage.Nextvals.Select(nextval => nextval.Statement)
                         .OfType<ICompound>())
            {
                if (!statements.Add(statement))
                {
                    continue;
                }

                if (!statementSetVariables.TryGetValue(statement, out var assignments))
                {
                    assignments = new List<SequenceCurrvalCapture>();
                    statementSetVariables[statement] = assignments;
                }

                assignments.Add(new SequenceCurrvalCapture
                {
                    VariableName = capturedVariableName,
                    SequenceName = sequenceUsage.SequenceName,
                });
            }
        }

        // If nothing was captured, the scope and its statements get no decorations at all.
        if (!declaredVariables.Any())
        {
            return;
        }

        Decorations.SetSequenceCurrvalDeclareVariables(scopeNode, ctx.ItemInstance, declaredVariables);

        foreach (var assignmentGroup in statementSetVariables)
        {
            Decorations.SetSequenceCurrvalSetStatements(
                assignmentGroup.Key,
                ctx.ItemInstance,
                assignmentGroup.Value);
        }
    }

    /// <summary>
    /// Paths list (container, statement index) pairs from the scope downward. A NEXTVAL dominates a
    /// CURRVAL when every level above its own deepest one matches exactly, and at that deepest
    /// level the CURRVAL is in the same container at an equal or later index. For example, NEXTVAL
    /// [(body,2)] dominates CURRVAL [(body,2),(if,0)]. NEXTVAL [(body,1),(if,0)] does not dominate
    /// CURRVAL [(body,3)], because that path is shorter.
    /// </summary>
    private static bool Dominates(
        OraSequenceCurrvalOccurrence nextval,
        OraSequenceCurrvalOccurrence currval)
    {
        var nextvalPath = nextval.Path;
        var currvalPath = currval.Path;
        var nextvalDepth = nextvalPath.Count;

        // An empty NEXTVAL path, meaning the NEXTVAL was not in any statement list, dominates
        // nothing.
        if (nextvalDepth == 0 || currvalPath.Count < nextvalDepth)
        {
            return false;
        }

        for (var i = 0; i < nextvalDepth - 1; i++)
        {
            if (!ReferenceEquals(currvalPath[i].Parent, nextvalPath[i].Parent)
                || currvalPath[i].Index != nextvalPath[i].Index)
            {
                return false;
            }
        }

        var lastIndex = nextvalDepth - 1;

        return ReferenceEquals(currvalPath[lastIndex].Parent, nextvalPath[lastIndex].Parent)
               && currvalPath[lastIndex].Index >= nextvalPath[lastIndex].Index;
    }
}
