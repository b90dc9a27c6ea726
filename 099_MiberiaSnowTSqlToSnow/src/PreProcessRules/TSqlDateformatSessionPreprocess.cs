/*
 * The first SET DATEFORMAT visited in a tree marks that tree's walk root as tracked and runs one
 * SessionTracker over the whole tree, so later SET DATEFORMAT statements under the same root
 * return early. The tracker walks depth-first with an explicit stack. It carries the current order
 * and a narrowing flag, and keeps stacks for open loops and stored definitions. It appends one
 * entry per predicate in visit order and may rewrite earlier entries when a loop or definition
 * closes, or when the walk ends. Visit then writes each entry whose session is not the type's
 * default value.
 */
#nullable enable

using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.TSqlToSnow.DateLiterals;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Walks the tree enclosing a <c>SET DATEFORMAT</c> statement once, in source
/// order, and records on every <see cref="SqlComparisonOperation"/>,
/// <see cref="SqlBetweenPredicate"/> and <see cref="SqlInPredicate"/> the
/// date-input order in effect at that point as a
/// <see cref="TSqlDateformatSession"/>.
///
/// A <c>SET DATEFORMAT</c> only pins the order when every enclosing node always
/// runs the statements it holds. Predicates inside a loop that changes the
/// order, and every predicate of a walk that meets a jump, fall back to an
/// unknown order, which is narrowed when a date input format is emitted.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlDateformatSessionPreprocess : BaseSearchAstDelegate<TSqlSetDateformatStatement, TSqlPreProcessContext>
{
    /// <summary>
    /// The name format given to GetName when reading the DATEFORMAT value; ReadSetOrder and
    /// HasKnownOrder both use it, so they look up the same text.
    /// </summary>
    private const NameFormat DateformatNameFormat = (NameFormat)13;

    protected override void Visit(TSqlSetDateformatStatement node, TSqlPreProcessContext ctx)
    {
        var parents = ctx.GetParents();
        if (parents.Count == 0)
        {
            return;
        }

        // The last entry of the parent list is taken as the walk root; with no parents there is
        // nothing to walk.
        var root = parents[parents.Count - 1];
        // The tracked flag on the root stops a tree that holds several SET DATEFORMAT statements
        // from being walked once per statement.
        if (TSqlDecorations.IsDateformatSessionTracked(root, ctx.ItemInstance))
        {
            return;
        }

        TSqlDecorations.SetDateformatSessionTracked(root, ctx.ItemInstance);
        var tracker = new SessionTracker();
        tracker.Walk(root);
        foreach (var (expression, session) in tracker.Predicates)
        {
            // Entries left at the type's default value are not written as decorations.
            if (session != default)
            {
                TSqlDecorations.SetDateformatSession(expression, ctx.ItemInstance, session);
            }
        }
    }

    /// <summary>
    /// Any ancestor that may skip its statements makes the result Unknown, even for a recognised
    /// value; otherwise the lookup decides, and Unknown is returned when the value is not found.
    /// </summary>
    private static TSqlDateformatSession ReadSetOrder(TSqlSetDateformatStatement node, List<Compound> ancestors)
    {
        foreach (var ancestor in ancestors)
        {
            if (!TSqlSessionOptionRewriteAdmission.AlwaysRunsTheStatementsItHolds(ancestor))
            {
                return TSqlDateformatSession.Unknown;
            }
        }

        if (TSqlDateformatOrderLookup.TryGet(node.DateformatValue.GetName(DateformatNameFormat), out var order, out _))
        {
            return order;
        }

        return TSqlDateformatSession.Unknown;
    }

    /// <summary>
    /// Requires a recognised value. Inside any dynamic SQL block ancestor it is true even under
    /// conditional ancestors; elsewhere it is true only when ReadSetOrder yields a known order.
    /// </summary>
    private static bool EmitsDateInputFormat(TSqlSetDateformatStatement node, List<Compound> ancestors)
    {
        if (!HasKnownOrder(node))
        {
            return false;
        }

        foreach (var ancestor in ancestors)
        {
            if (ancestor is SqlDynamicSqlBlockExpr)
            {
                return true;
            }
        }

        return ReadSetOrder(node, ancestors) != TSqlDateformatSession.Unknown;
    }

    private static bool ProcedureBodyMayEmitDateInputFormat(TSqlSetDateformatStatement node, List<Compound> ancestors)
    {
        if (!HasKnownOrder(node))
        {
            return false;
        }

        SqlCreateProcedure? procedure = null;
        // Ancestors run outermost first, so the last match, a TSqlRoutineBody directly under a
        // SqlCreateProcedure, is the innermost enclosing procedure, and only that procedure is
        // checked with AdmitsExecuteAs.
        for (int i = 1; i < ancestors.Count; i++)
        {
            if (ancestors[i] is TSqlRoutineBody && ancestors[i - 1] is SqlCreateProcedure owner)
            {
                procedure = owner;
            }
        }

        return procedure != null && TSqlProcedureSessionScope.AdmitsExecuteAs(procedure);
    }

    private static bool HasKnownOrder(TSqlSetDateformatStatement node)
    {
        return TSqlDateformatOrderLookup.TryGet(node.DateformatValue.GetName(DateformatNameFormat), out _, out _);
    }

    private static TSqlDateformatSession UnknownOrder(bool formatNarrowed)
    {
        return formatNarrowed ? TSqlDateformatSession.NarrowedUnknown : TSqlDateformatSession.Unknown;
    }

    /// <summary>
    /// Data definition nodes and routine bodies open their own scope, whose order state is saved on
    /// entry and restored on leave.
    /// </summary>
    private static bool IsStoredDefinition(Compound node)
    {
        return node is SqlDataDefinitionLanguage || node is TSqlRoutineBody;
    }

    private sealed class SessionTracker
    {
        /// <summary>
        /// The order in effect at the current walk position.
        /// </summary>
        private TSqlDateformatSession current;
        /// <summary>
        /// Counts every SET DATEFORMAT met, known or not; a loop compares it with its entry value
        /// to see whether its body changed the order.
        /// </summary>
        private int setsSeen;
        private int gotosSeen;
        /// <summary>
        /// Set by any jump anywhere in the walk and never cleared, so one jump affects every
        /// predicate.
        /// </summary>
        private bool jumps;
        private bool formatNarrowed;
        /// <summary>
        /// Indexes into Predicates given NarrowedUnknown while narrowing was only provisional, kept
        /// so they can be turned back to Unknown.
        /// </summary>
        private List<int>? provisionallyNarrowed;
        private bool narrowingIsProvisional;

        private readonly List<Compound> ancestors = new();
        private readonly Stack<DefinitionEntry> definitionEntryOrders = new();
        /// <summary>
        /// For each open loop, the index its first predicate will take and setsSeen at loop entry.
        /// </summary>
        private readonly Stack<(int FirstPredicate, int SetsBefore)> loops = new();

        public List<(SqlExpr Expression, TSqlDateformatSession Session)> Predicates { get; } = new();

        /// <summary>
        /// Each node is popped once to enter it, which pushes a leaving marker below its children;
        /// children are pushed in reverse so they pop in source order, and Leave runs only after
        /// every descendant.
        /// </summary>
        public void Walk(Compound root)
        {
            var pending = new Stack<(Compound Node, bool Leaving)>();
            pending.Push((root, false));
            while (pending.Count > 0)
            {
                var (node, leaving) = pending.Pop();
                if (leaving)
                {
                    Leave(node);
                }
                else
                {
                    Enter(node);
                    pending.Push((node, true));
                    var children = node.Children(false).ToList();
                    for (int i = children.Count - 1; i >= 0; i--)
                    {
                        pending.Push((children[i], false));
                    }
                }
            }

            // After any jump, entries holding something other than the default value or Unknown
            // become NarrowedUnknown, and the rest become Unknown.
            if (jumps)
            {
                for (int i = 0; i < Predicates.Count; i++)
                {
                    var session = Predicates[i].Session;
                    bool narrowed = session != default && session != TSqlDateformatSession.Unknown;
                    Predicates[i] = (Predicates[i].Expression, UnknownOrder(narrowed));
                }
            }
        }

        private void Enter(Compound node)
        {
            switch (node)
            {
                case TSqlSetDateformatStatement set:
                    current = ReadSetOrder(set, ancestors);
                    // A firm narrowing overrides a provisional one. A provisional one only starts
                    // when nothing is narrowed yet, and it opens a fresh index list.
                    if (EmitsDateInputFormat(set, ancestors))
                    {
                        formatNarrowed = true;
                        narrowingIsProvisional = false;
                    }
                    else if (!formatNarrowed && ProcedureBodyMayEmitDateInputFormat(set, ancestors))
                    {
                        formatNarrowed = true;
                        narrowingIsProvisional = true;
                        provisionallyNarrowed = new List<int>();
                    }

                    setsSeen++;
                    break;

                case SqlExpr expression when expression is SqlComparisonOperation or SqlBetweenPredicate or SqlInPredicate:
                    var session = current;
                    // Predicates.Count before the Add is the index this entry will take, which is
                    // the index recorded for a possible revert.
                    if (session == TSqlDateformatSession.Unknown)
                    {
                        session = UnknownOrder(formatNarrowed);
                        RecordProvisionalNarrowing(Predicates.Count);
                    }

                    Predicates.Add((expression, session));
                    break;

                case ISqlLoopStatement:
                    loops.Push((Predicates.Count, setsSeen));
                    break;

                default:
                    // Inside a definition an Unknown order starts again as Default; the state
                    // saved here is restored in Leave.
                    if (IsStoredDefinition(node))
                    {
                        definitionEntryOrders.Push(new DefinitionEntry(current, formatNarrowed, narrowingIsProvisional, provisionallyNarrowed, gotosSeen));
                        if (current == TSqlDateformatSession.Unknown)
                        {
                            current = TSqlDateformatSession.Default;
                        }
                    }
                    else if (TSqlSessionOptionRewriteAdmission.JumpsOverStatements(node))
                    {
                        jumps = true;
                        if (node is SqlGoto)
                        {
                            gotosSeen++;
                        }
                    }

                    break;
            }

            // The node is added only after the switch, so ReadSetOrder and the other checks see
            // its ancestors but not the node itself.
            ancestors.Add(node);
        }

        private void Leave(Compound node)
        {
            ancestors.RemoveAt(ancestors.Count - 1);
            if (node is ISqlLoopStatement)
            {
                var (firstPredicate, setsBefore) = loops.Pop();
                // If a SET ran inside the loop, every entry since loop entry becomes unknown,
                // including entries recorded before that SET. Example: entry at 2 predicates and
                // setsSeen 1; the body adds indexes 2 and 3 and one SET, so setsSeen 2 > 1 and
                // both are overwritten.
                if (setsSeen > setsBefore)
                {
                    var session = UnknownOrder(formatNarrowed);
                    for (int i = firstPredicate; i < Predicates.Count; i++)
                    {
                        Predicates[i] = (Predicates[i].Expression, session);
                        RecordProvisionalNarrowing(i);
                    }
                }
            }
            else if (IsStoredDefinition(node))
            {
                var entry = definitionEntryOrders.Pop();
                // When provisional narrowing began inside this definition (its list differs from
                // the saved one) and a GOTO was met inside it, that list's NarrowedUnknown entries
                // revert to Unknown before the saved state comes back.
                if (provisionallyNarrowed != null
                    && !ReferenceEquals(provisionallyNarrowed, entry.ProvisionallyNarrowed)
                    && gotosSeen > entry.GotosBefore)
                {
                    foreach (var index in provisionallyNarrowed)
                    {
                        if (Predicates[index].Session == TSqlDateformatSession.NarrowedUnknown)
                        {
                            Predicates[index] = (Predicates[index].Expression, TSqlDateformatSession.Unknown);
                        }
                    }
                }

                current = entry.Session;
                formatNarrowed = entry.FormatNarrowed;
                narrowingIsProvisional = entry.NarrowingIsProvisional;
                provisionallyNarrowed = entry.ProvisionallyNarrowed;
            }
        }

        private void RecordProvisionalNarrowing(int index)
        {
            // Indexes are recorded only while narrowing is both on and provisional; the list is
            // created when provisional narrowing starts.
            if (narrowingIsProvisional && formatNarrowed)
            {
                provisionallyNarrowed!.Add(index);
            }
        }

        /// <summary>
        /// The order state saved on entering a stored definition, together with the GOTO count at
        /// that point.
        /// </summary>
        private sealed record DefinitionEntry(
            TSqlDateformatSession Session,
            bool FormatNarrowed,
            bool NarrowingIsProvisional,
            List<int>? ProvisionallyNarrowed,
            int GotosBefore);
    }
}
