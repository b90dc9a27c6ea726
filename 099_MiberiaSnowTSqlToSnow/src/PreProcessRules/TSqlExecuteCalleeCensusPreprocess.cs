/*
 * Counts the procedures, functions and synonyms declared in a T-SQL unit and marks each EXEC
 * statement with what that count shows about its callee. AfterChildren runs the census once per
 * unit. Collect walks the tree with an explicit stack, feeds declarations into a RoutineCensus,
 * and gathers every SqlExecute both in one list and under its innermost enclosing routine body.
 * The census then decides, for each callee identity, whether argument order is unaffected and
 * whether the declaration is unique; a single unreadable declaration name disables both marks.
 * Finally, each routine body with an explicit scalar return is checked for producing more than one
 * result set.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// Searches for TSqlsUnit nodes, so one census covers everything under a unit.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlExecuteCalleeCensusPreprocess : BaseSearchAstDelegate<TSqlsUnit, TSqlPreProcessContext>
    {
        /// <summary>
        /// Tally of declared routine identities for a single AfterChildren call. Identities are
        /// unqualified names, or version identities for numbered procedures, compared with
        /// TSqlRoutineName's comparer.
        /// </summary>
        private sealed class RoutineCensus
        {
            /// <summary>
            /// Identities whose call arguments may not map by position. These are declarations with
            /// a default before another parameter, and every synonym, whose target is not resolved
            /// here.
            /// </summary>
            private readonly HashSet<string> reorderable =
                TSqlRoutineName.NewIdentitySet();

            /// <summary>
            /// A numbered procedure version increments both its version identity and its family
            /// name, so two versions of one family give the family a count of 2.
            /// </summary>
            private readonly Dictionary<string, int> declarationCounts =
                new Dictionary<string, int>(TSqlRoutineName.Comparer);

            /// <summary>
            /// Synonyms are reported as ambiguous but never counted, so IsDeclaredAtMostOnce still
            /// returns true for a synonym declared once.
            /// </summary>
            private readonly HashSet<string> synonyms =
                TSqlRoutineName.NewIdentitySet();

            // A routine that cannot be named cannot be matched to a call, and
            // cannot be verified to be absent.
            private bool hasUnreadableDeclaration;

            public void RecordDeclaration(
                string name,
                Option<SqlParameterList> parameterList)
            {
                // When TSqlRoutineName.Unqualified yields null, the unreadable flag is set instead
                // of counting anything.
                var unqualified = TSqlRoutineName.Unqualified(name);
                if (unqualified == null)
                {
                    hasUnreadableDeclaration = true;
                    return;
                }

                RecordIdentity(unqualified, parameterList);
            }

            /// <summary>
            /// Records the version of a procedure whose source names are numbered.
            /// </summary>
            public void RecordVersionDeclaration(
                string name,
                int version,
                Option<SqlParameterList> parameterList)
            {
                var unqualified = TSqlRoutineName.Unqualified(name);
                if (unqualified == null)
                {
                    hasUnreadableDeclaration = true;
                    return;
                }

                // Counted under the family name as well.
                CountDeclaration(unqualified);
                // The parameter list goes with the version identity, so only that version, not the
                // family name, can become reorderable.
                RecordIdentity(
                    TSqlNumberedProcedure.VersionIdentity(unqualified, version),
                    parameterList);
            }

            public void RecordSynonym(string name)
            {
                var unqualified = TSqlRoutineName.Unqualified(name);
                if (unqualified == null)
                {
                    hasUnreadableDeclaration = true;
                    return;
                }

                reorderable.Add(unqualified);
                synonyms.Add(unqualified);
            }

            public bool IsOrderUnaffected(string identity)
            {
                // An identity never declared in the unit counts as unaffected, as long as every
                // declaration was readable.
                return !hasUnreadableDeclaration && !reorderable.Contains(identity);
            }

            /// <summary>
            /// True when the module declares this identity at most once.
            /// </summary>
            public bool IsDeclaredAtMostOnce(string identity)
            {
                // An absent count also passes, so calls to routines not declared in the unit are
                // treated as unique; an unreadable declaration makes this false for every
                // identity.
                return
                    !hasUnreadableDeclaration
                    && (!declarationCounts.TryGetValue(identity, out var count)
                        || count <= 1);
            }

            /// <summary>
            /// The identities declared more than once, followed by the synonyms.
            /// </summary>
            public bool TryGetAmbiguousIdentities(
                out List<string> identities)
            {
                var sorted = new List<string>();
                // Duplicates come first, then synonyms, each group in its collection's enumeration
                // order.
                sorted.AddRange(
                    declarationCounts
                        .Where(entry => entry.Value > 1)
                        .Select(entry => entry.Key));
                sorted.AddRange(synonyms);

                identities = sorted;
                // The list is filled even when false is returned; the caller saves nothing in that
                // case.
                return !hasUnreadableDeclaration;
            }

            private void RecordIdentity(
                string identity,
                Option<SqlParameterList> parameterList)
            {
                CountDeclaration(identity);
                if (IsReorderable(parameterList))
                {
                    reorderable.Add(identity);
                }
            }

            private void CountDeclaration(string identity)
            {
                // TryGetValue leaves count at 0 for a new identity, so the first declaration
                // stores 1.
                declarationCounts.TryGetValue(identity, out var count);
                declarationCounts[identity] = count + 1;
            }

            private static bool IsReorderable(Option<SqlParameterList> parameterList)
            {
                // A missing or empty parameter list is never reorderable.
                return
                    parameterList.HasValue
                    && parameterList.Value.ParametersDeclarionList.Count > 0
                    && SqlProcedureOrderParameterListReplacer.HasDefaultBeforeAnotherParameter(
                        parameterList.Value);
            }
        }

        protected override void AfterChildren(TSqlsUnit node, TSqlPreProcessContext ctx)
        {
            var census = new RoutineCensus();
            var calls = new List<SqlExecute>();
            var routineCalls =
                new Dictionary<TSqlRoutineBody, List<SqlExecute>>();
            // A null owner means the walk starts outside any routine body; executes found there go
            // only into calls.
            Collect(node, null, census, calls, routineCalls);

            // Skipped when any declaration name was unreadable.
            if (census.TryGetAmbiguousIdentities(out var ambiguousIdentities))
            {
                TSqlDecorations.SaveAmbiguousCalleeIdentities(
                    node,
                    ctx.ItemInstance,
                    ambiguousIdentities);
            }

            foreach (var call in calls)
            {
                // Executes whose body is not a TSqlExecuteBody get no callee marks.
                if (!(call.ExecuteBody is TSqlExecuteBody body))
                {
                    continue;
                }

                var identity = CalleeIdentity(body);
                // An unreadable callee name gets neither mark, because it cannot be matched
                // against the census.
                if (identity == null)
                {
                    continue;
                }

                if (census.IsOrderUnaffected(identity))
                {
                    TSqlDecorations.MarkCalleeOrderUnaffectedByInput(
                        call,
                        ctx.ItemInstance);
                }

                if (census.IsDeclaredAtMostOnce(identity))
                {
                    TSqlDecorations.MarkCalleeDeclarationUnique(
                        call,
                        ctx.ItemInstance);
                }
            }

            // Every routine body met in the walk has an entry, possibly with an empty list, so
            // bodies without EXECs are still checked on their own result-set count.
            foreach (var entry in routineCalls)
            {
                var (routineBody, routineExecutes) = entry;

                if (!TSqlDecorations.HasProcedureExplicitScalarReturn(
                        routineBody,
                        ctx.ItemInstance))
                {
                    continue;
                }

                var procedureResultSetCount =
                    TSqlDecorations.GetProcedureResultsetCount(
                        routineBody,
                        ctx.ItemInstance);

                // A negative count is skipped without marking.
                if (procedureResultSetCount < 0)
                {
                    continue;
                }

                // Example: a count of 0 on a dynamic callee becomes 1, and one admitted
                // variable-procedure execute in the body raises it to 2, which exceeds 1 and marks
                // the conflict.
                if (procedureResultSetCount == 0 &&
                    TSqlDecorations.IsDynamicProcedureCallee(
                        routineBody,
                        ctx.ItemInstance))
                {
                    procedureResultSetCount = 1;
                }

                // Only executes whose innermost enclosing routine is this body are counted;
                // executes inside a nested routine body belong to that nested body.
                procedureResultSetCount += routineExecutes.Count(execute =>
                    TSqlDynamicProcedureCallUtilities.IsAdmittedVariableProcedureExecute(
                        execute,
                        ctx,
                        ctx.ItemInstance));
                if (procedureResultSetCount <= 1)
                {
                    continue;
                }

                TSqlDecorations.MarkDynamicProcedureMultipleResultScalarReturnConflict(
                    routineBody,
                    ctx.ItemInstance);
            }

            // The base call runs after all marks for the unit are set.
            base.AfterChildren(node, ctx);
        }

        /// <summary>
        /// Walks the tree, carrying the enclosing routine body as it descends,
        /// and collects the EXEC statements and the procedures, functions and
        /// synonyms declared in the module.
        /// </summary>
        private static void Collect(
            Compound root,
            TSqlRoutineBody routineBody,
            RoutineCensus census,
            ICollection<SqlExecute> calls,
            IDictionary<TSqlRoutineBody, List<SqlExecute>> routineCalls)
        {
            // Each stack entry carries the routine body that encloses the node, replacing a
            // recursive parameter.
            var pending = new Stack<(Compound Node, TSqlRoutineBody Owner)>();
            pending.Push((root, routineBody));

            while (pending.TryPop(out var current))
            {
                var node = current.Node;
                // The routine body is taken from the entry, because the parameter variable is
                // reused across iterations.
                routineBody = current.Owner;

                if (node is TSqlRoutineBody owner)
                {
                    routineBody = owner;
                    // TryAdd keeps the existing list if the same body instance is reached again.
                    routineCalls.TryAdd(routineBody, new List<SqlExecute>());
                }

                switch (node)
                {
                    case SqlCreateProcedure procedure:
                        // A numbered procedure is counted under both its version identity and its
                        // family name.
                        if (TSqlNumberedProcedure.TryGetRenamedVersion(
                            procedure.ProcedureStart,
                            out var version))
                        {
                            census.RecordVersionDeclaration(
                                procedure.GetName()?.GetName(),
                                version,
                                procedure.ParameterList);
                        }
                        else
                        {
                            census.RecordDeclaration(
                                procedure.GetName()?.GetName(),
                                procedure.ParameterList);
                        }
                        break;

                    case SqlCreateFunction function:
                        census.RecordDeclaration(
                            function.GetName()?.GetName(),
                            function.ParameterList);
                        break;

                    case SqlCreateSynonym synonym:
                        census.RecordSynonym(synonym.SynonymName.GetName());
                        break;

                    case SqlExecute execute:
                        calls.Add(execute);
                        if (routineBody != null)
                        {
                            // Goes to the innermost enclosing body, whose list was created when
                            // that body was popped.
                            routineCalls[routineBody].Add(execute);
                        }
                        break;
                }

                // Children are pushed in order and so popped in reverse, so calls is not in source
                // order; the per-call marks do not depend on it.
                foreach (var child in node.Children())
                {
                    pending.Push((child, routineBody));
                }
            }
        }

        /// <summary>
        /// The identity the callee of an EXEC statement is keyed under.
        /// </summary>
        public static string CalleeIdentity(TSqlExecuteBody body)
        {
            // Keyed the same way as declarations (unqualified name, or version identity for a
            // numbered module name), so calls and declarations match in the census.
            var name = TSqlRoutineName.Unqualified(
                body.ModuleName.Name.GetName());
            if (
                name != null
                && TSqlNumberedProcedure.TryGetRenamedVersion(
                    body.ModuleName,
                    out var version))
            {
                return TSqlNumberedProcedure.VersionIdentity(name, version);
            }

            // May be null when the name cannot be read; AfterChildren then skips the call.
            return name;
        }
    }
}
