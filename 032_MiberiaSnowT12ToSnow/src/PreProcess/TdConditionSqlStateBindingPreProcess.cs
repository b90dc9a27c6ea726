/*
 * Decides, per procedure, which declared conditions can be tied to a standard SQLSTATE, and
 * decorates declarations, handler references and SIGNAL-related nodes to match. BeforeChildren
 * pushes a fresh TdConditionSqlStateBindingScope, whose Add and Collect methods record
 * declarations, identifier and SIGNAL counts, handler conditions, and the compounds holding each
 * use. AfterChildren resolves each declaration and connects SIGNAL-only declarations whose state
 * is unambiguous. It then marks unbound references and confirms mixed-handler splits along with
 * the rethrows that depend on them, after which ExitNode pops the scope. A declaration is only
 * changed when every mention of its name is accounted for by these counts.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Procedure.SnowScript;
using Miberia.T12Data.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdConditionSqlStateBindingPreProcess : BaseSearchAstDelegate<SqlCreateProcedure, T12PreProcessContext>
    {
        protected override void BeforeChildren(SqlCreateProcedure node, T12PreProcessContext ctx)
        {
            // One scope per procedure keeps counts and declarations from one procedure apart from
            // another's.
            ctx.ConditionSqlStateBindingScopes.Push(new TdConditionSqlStateBindingScope());
        }

        protected override void AfterChildren(SqlCreateProcedure node, T12PreProcessContext ctx)
        {
            // With no current scope nothing is resolved or decorated.
            TdConditionSqlStateBindingScope scope = ctx.CurrentConditionSqlStateBinding;
            if (scope == null)
            {
                return;
            }

            List<(TdLocalConditionDeclaration Declaration, string Name, string State, List<SqlSimpleName> References)> signaled
                = new List<(TdLocalConditionDeclaration Declaration, string Name, string State, List<SqlSimpleName> References)>();
            // Declarations are resolved first, and this pass only gathers SIGNAL-bound candidates.
            // ResolveSignaledDeclarations needs the full list to count how many candidates share
            // each state.
            foreach (TdLocalConditionDeclaration declaration in scope.Declarations)
            {
                ResolveDeclaration(declaration, scope, ctx, signaled);
            }

            ResolveSignaledDeclarations(signaled, scope, ctx);
            MarkUnboundReferences(scope, ctx);

            // Split candidates are confirmed before the rethrow loop below. A pending rethrow is
            // set only when its block already carries the split-equivalent mark, so this order
            // matters.
            foreach ((SqlCompoundStat Compound, List<string> States) splitCandidate in scope.SplitCandidates)
            {
                if (TdMixedHandlerSplitProof.Proves(splitCandidate.Compound, splitCandidate.States, scope, ctx.ItemInstance))
                {
                    TdDecorations.MarkMixedHandlerSplitEquivalent(splitCandidate.Compound, ctx.ItemInstance);
                }
            }

            foreach ((SqlResignal Resignal, SqlCompoundStat Block) pendingRethrow in scope.PendingMixedBlockRethrows)
            {
                if (TdDecorations.IsMixedHandlerSplitEquivalent(pendingRethrow.Block, ctx.ItemInstance))
                {
                    TdDecorations.SetHandlerConditionRethrow(pendingRethrow.Resignal, ctx.ItemInstance);
                }
            }
        }

        protected override void ExitNode(SqlCreateProcedure node, T12PreProcessContext ctx)
        {
            // Guarded so an exit without a matching push does not pop an empty stack.
            if (ctx.ConditionSqlStateBindingScopes.Count > 0)
            {
                ctx.ConditionSqlStateBindingScopes.Pop();
            }
        }

        /// <summary>
        /// Returns the SQLSTATE code only when the FOR value is an exception sequence whose
        /// exception is a SQLSTATE condition. Any other shape, or a missing FOR value, gives null.
        /// </summary>
        private static string GetDeclaredSqlState(TdLocalConditionDeclaration declaration)
        {
            if (declaration.ForValue.HasValue &&
                declaration.ForValue.Value is SqlExceptionOrSequence sequence &&
                sequence.Exception is SqlErrorStateCondition state)
            {
                return state.StateCode.GetValue();
            }

            return null;
        }

        private void ResolveDeclaration(
            TdLocalConditionDeclaration declaration,
            TdConditionSqlStateBindingScope scope,
            T12PreProcessContext ctx,
            List<(TdLocalConditionDeclaration Declaration, string Name, string State, List<SqlSimpleName> References)> signaled)
        {
            // Only declarations named by a TdConditionHandler are resolved; others stay as they
            // are.
            if (!(declaration.ConditionName is TdConditionHandler handler))
            {
                return;
            }

            string name = handler.ConditionName.GetName(NameFormat.Preserve);
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            List<SqlSimpleName> handlerReferences = new List<SqlSimpleName>();
            // Matching ignores case, so MyCond and MYCOND count as the same condition.
            foreach (SqlSimpleName reference in scope.HandlerReferences)
            {
                if (reference.Name.Text.Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    handlerReferences.Add(reference);
                }
            }

            // The +1 in the check below is the declaration itself. With one handler reference and
            // one SIGNAL, the identifier count must be exactly 3; any further mention leaves the
            // declaration untouched.
            scope.IdentifierCounts.TryGetValue(name, out int identifierCount);
            scope.SignalReferenceCounts.TryGetValue(name, out int signalReferenceCount);
            // Exactly the declaration and renderable references are all the uses.
            if (identifierCount != handlerReferences.Count + signalReferenceCount + 1)
            {
                return;
            }

            // An unused declaration: nothing consumes its state, so the whole
            // declaration can go.
            if (handlerReferences.Count == 0 && signalReferenceCount == 0)
            {
                TdDecorations.SetDecorationConditionDeclarationIsDroppable(declaration, ctx.ItemInstance);
                return;
            }

            // Maps the declared SQLSTATE to the state handlers dispatch on.
            string state = TdConditionSqlStateMapping.GetHandlerDispatchState(GetDeclaredSqlState(declaration));
            if (state == null)
            {
                return; // not 1:1 with one standard SQLSTATE; keep the snapshot
            }

            if (signalReferenceCount > 0)
            {
                // SIGNAL-only declarations are connected later: the SIGNAL
                // statement shows the matching condition raised, and its
                // handler reads the bound state through the condition name.
                if (ContinueCondition.IsExceptionClass(state))
                {
                    signaled.Add((declaration, name, state, handlerReferences));
                }

                return;
            }

            // Reached only when there are handler references and no SIGNALs, so each reference
            // gets the mapped state directly.
            foreach (SqlSimpleName reference in handlerReferences)
            {
                Decorations.SetDecorationResolvedConditionSqlState(reference, ctx.ItemInstance, state);
            }

            // The handler references were the last mentioned uses, so the
            // inert snapshot can go.
            TdDecorations.SetDecorationConditionDeclarationIsDroppable(declaration, ctx.ItemInstance);
        }

        private static void ResolveSignaledDeclarations(
            List<(TdLocalConditionDeclaration Declaration, string Name, string State, List<SqlSimpleName> References)> signaled,
            TdConditionSqlStateBindingScope scope,
            T12PreProcessContext ctx)
        {
            // Counts candidates per mapped state. If two declarations map to the same state, each
            // sees a count of 2 and neither is connected.
            Dictionary<string, int> stateCounts = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            foreach ((_, _, string state, _) in signaled)
            {
                stateCounts.TryGetValue(state, out int count);
                stateCounts[state] = count + 1;
            }

            foreach ((TdLocalConditionDeclaration declaration, string name, string state, List<SqlSimpleName> references) in signaled)
            {
                // The connection is only made when it is unambiguous: one
                // declaration for the state, and every bound use stays in the
                // declaring compound.
                if (stateCounts[state] != 1 ||
                    !SignaledUsesStayInDeclaringCompound(declaration, name, state, references, scope))
                {
                    continue;
                }

                foreach (SqlSimpleName reference in references)
                {
                    TdDecorations.SetSignaledConditionSqlState(reference, ctx.ItemInstance, state);
                }

                // The signal shows the declared condition raised, so its
                // handler fires now; but the signal remains the only way the
                // surviving exception-only OR CONTINUE body ever runs.
                foreach (SqlErrorStateCondition condition in scope.HandlerSqlStates)
                {
                    if (state.Equals(
                            TdConditionSqlStateMapping.GetHandlerDispatchState(condition.StateCode.GetValue()),
                            StringComparison.OrdinalIgnoreCase))
                    {
                        // The condition name goes on the handler's state code, linking that
                        // SQLSTATE handler to this declared condition.
                        TdDecorations.SetSignaledConditionName(condition.StateCode, ctx.ItemInstance, name);
                    }
                }

                // A directly mapped teradata state is also raised for real, so
                // CONTINUE SQLEXCEPTION can run its body once (handled by name)
                // and continue. Only exception-class states keep the
                // exception-only OR condition they need for the signal.
                if (TdConditionSqlStateMapping.GetTargetState(state) != null)
                {
                    TdDecorations.SetDecorationConditionDeclarationSignalEmulationState(declaration, ctx.ItemInstance, state);
                }

                // Every connected declaration is marked to keep its exception-only condition,
                // whether or not its state has a target state. Its name is also recorded as
                // signal-bound.
                TdDecorations.MarkConditionDeclarationKeepsExceptionOnly(declaration, ctx.ItemInstance);
                scope.SignaledBoundConditionNames.Add(name);
            }
        }

        /// <summary>
        /// True only when every use of a SIGNAL-bound declaration lies in its declaring compound.
        /// This covers each handler reference, each handler SQLSTATE dispatching on the same state,
        /// and each SIGNAL; every one must include the declaring compound in its recorded list. A
        /// declaration with no recorded declaring compound, or with no recorded SIGNAL uses, fails.
        /// </summary>
        private static bool SignaledUsesStayInDeclaringCompound(
            TdLocalConditionDeclaration declaration,
            string name,
            string state,
            List<SqlSimpleName> references,
            TdConditionSqlStateBindingScope scope)
        {
            if (!scope.DeclarationCompounds.TryGetValue(declaration, out SqlCompoundStat declaring))
            {
                return false;
            }

            foreach (SqlSimpleName reference in references)
            {
                if (!scope.HandlerReferenceCompounds.TryGetValue(reference, out List<SqlCompoundStat> compounds) ||
                    !ContainsCompound(compounds, declaring))
                {
                    return false;
                }
            }

            foreach (SqlErrorStateCondition condition in scope.HandlerSqlStates)
            {
                string handlerState = TdConditionSqlStateMapping.GetHandlerDispatchState(condition.StateCode.GetValue());
                if (state.Equals(handlerState, StringComparison.OrdinalIgnoreCase) &&
                    (!scope.HandlerSqlStateCompounds.TryGetValue(condition, out List<SqlCompoundStat> compounds) ||
                     !ContainsCompound(compounds, declaring)))
                {
                    return false;
                }
            }

            if (!scope.SignalCompounds.TryGetValue(name, out List<List<SqlCompoundStat>> signalUses))
            {
                return false;
            }

            foreach (List<SqlCompoundStat> compounds in signalUses)
            {
                if (!ContainsCompound(compounds, declaring))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Compares by reference, so a distinct compound that merely looks the same does not count.
        /// </summary>
        private static bool ContainsCompound(List<SqlCompoundStat> compounds, SqlCompoundStat declaring)
        {
            foreach (SqlCompoundStat compound in compounds)
            {
                if (ReferenceEquals(compound, declaring))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Marks each handler reference whose name IsUnboundCondition reports as unbound.
        /// </summary>
        private static void MarkUnboundReferences(TdConditionSqlStateBindingScope scope, T12PreProcessContext ctx)
        {
            foreach (SqlSimpleName reference in scope.HandlerReferences)
            {
                if (scope.IsUnboundCondition(reference.Name.Text))
                {
                    TdDecorations.MarkUnboundConditionReference(reference, ctx.ItemInstance);
                }
            }
        }
    }

    /// <summary>
    /// Holds what AfterChildren needs for one procedure. Node-keyed dictionaries use reference
    /// equality, so each node occurrence is its own entry, while name-keyed ones ignore case.
    /// </summary>
    public sealed class TdConditionSqlStateBindingScope
    {
        /// <summary>
        /// A declaration with a FOR value becomes a resolution candidate, and the first compound in
        /// the list is taken as its declaring compound. With an empty list it has no declaring
        /// compound, so SignaledUsesStayInDeclaringCompound rejects it later. A declaration without
        /// a FOR value only counts toward UnboundDeclarationCounts.
        /// </summary>
        public void AddDeclaration(TdLocalConditionDeclaration declaration, IReadOnlyList<SqlCompoundStat> compounds)
        {
            if (declaration.ForValue.HasValue)
            {
                Declarations.Add(declaration);
                if (compounds.Count > 0)
                {
                    DeclarationCompounds[declaration] = compounds[0];
                }
            }
            else if (declaration.ConditionName is TdConditionHandler handler)
            {
                SqlName conditionName = handler.ConditionName;
                if (conditionName != null)
                {
                    Increment(UnboundDeclarationCounts, conditionName.GetName(NameFormat.Preserve));
                }
            }
        }

        public void AddSignalReference(string conditionName, IReadOnlyList<SqlCompoundStat> compounds)
        {
            // Increment skips an empty name, so the count and the compound record stay in step.
            Increment(SignalReferenceCounts, conditionName);
            if (string.IsNullOrEmpty(conditionName))
            {
                return;
            }

            if (!SignalCompounds.TryGetValue(conditionName, out List<List<SqlCompoundStat>> uses))
            {
                uses = new List<List<SqlCompoundStat>>();
                SignalCompounds[conditionName] = uses;
            }

            // Each SIGNAL stores its own copy of the compound list, so later changes to the
            // caller's list do not reach the scope.
            uses.Add(compounds.ToList());
        }

        /// <summary>
        /// True when the name has exactly one declaration without a FOR value and no declaration
        /// with one. Two unbound declarations of the same name give false, and so does one unbound
        /// plus one bound.
        /// </summary>
        public bool IsUnboundCondition(string conditionName)
        {
            return UnboundDeclarationCounts.TryGetValue(conditionName, out int declarations) &&
                   declarations == 1 &&
                   !Declarations.Exists(declaration =>
                       declaration.ConditionName is TdConditionHandler handler &&
                       handler.ConditionName != null &&
                       conditionName.Equals(handler.ConditionName.GetName(NameFormat.Preserve), StringComparison.OrdinalIgnoreCase));
        }

        public void AddIdentifier(string identifier)
        {
            Increment(IdentifierCounts, identifier);
        }

        public void CollectHandlerReferences(SqlExceptionHandlerSection section, IReadOnlyList<SqlCompoundStat> compounds)
        {
            // Only the action Snow can render - CONTINUE, or EXIT, which
            // ends the compound as EXIT HANDLER ends the procedure - makes
            // the references affirmative use: a handler keyword Snow does
            // not recognize drops its conditions, and dropping a declaration
            // references still use would not compile.
            if (section.ExceptionActionHandler.HasValue &&
                section.ExceptionActionHandler.Value != null &&
                !IsRenderableAction(section.ExceptionActionHandler.Value.GetOptionName()))
            {
                return;
            }

            // A section with no action passes the check above. Only a handler with exactly one
            // condition and no additional OR exceptions is recorded: a simple name goes to
            // HandlerReferences, a SQLSTATE to HandlerSqlStates, each with a copy of its compound
            // list.
            foreach (SqlExceptionHandler handler in section.ExceptionHandlers)
            {
                if (handler.Condition.Count != 1 ||
                    !(handler.Condition.First is SqlExceptionOrSequence sequence) ||
                    !(sequence.AdditionalExceptions is Sequence<SqlOrException> moreExceptions) ||
                    moreExceptions.Count != 0)
                {
                    continue;
                }

                if (sequence.Exception is SqlSimpleName name)
                {
                    HandlerReferences.Add(name);
                    HandlerReferenceCompounds[name] = compounds.ToList();
                }
                else if (sequence.Exception is SqlErrorStateCondition sqlState)
                {
                    HandlerSqlStates.Add(sqlState);
                    HandlerSqlStateCompounds[sqlState] = compounds.ToList();
                }
            }
        }

        private static void Increment(Dictionary<string, int> counts, string key)
        {
            // Null or empty keys are ignored, so an unnamed condition never gets a count.
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            counts.TryGetValue(key, out int count);
            counts[key] = count + 1;
        }

        private static bool IsRenderableAction(string actionName)
        {
            return actionName.Equals("CONTINUE", StringComparison.OrdinalIgnoreCase)
                || actionName.Equals("EXIT", StringComparison.OrdinalIgnoreCase);
        }

        public List<TdLocalConditionDeclaration> Declarations { get; } = new List<TdLocalConditionDeclaration>();

        public Dictionary<TdLocalConditionDeclaration, SqlCompoundStat> DeclarationCompounds { get; }
            = new Dictionary<TdLocalConditionDeclaration, SqlCompoundStat>(ReferenceEqualityComparer.Instance);

        public List<SqlSimpleName> HandlerReferences { get; } = new List<SqlSimpleName>();

        public Dictionary<SqlSimpleName, List<SqlCompoundStat>> HandlerReferenceCompounds { get; }
            = new Dictionary<SqlSimpleName, List<SqlCompoundStat>>(ReferenceEqualityComparer.Instance);

        public List<SqlErrorStateCondition> HandlerSqlStates { get; } = new List<SqlErrorStateCondition>();

        public Dictionary<SqlErrorStateCondition, List<SqlCompoundStat>> HandlerSqlStateCompounds { get; }
            = new Dictionary<SqlErrorStateCondition, List<SqlCompoundStat>>(ReferenceEqualityComparer.Instance);

        /// <summary>
        /// Counts every mention of each identifier by name. ResolveDeclaration compares it with the
        /// sum of known uses plus the declaration.
        /// </summary>
        public Dictionary<string, int> IdentifierCounts { get; } = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        public Dictionary<string, int> SignalReferenceCounts { get; } = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// One entry per SIGNAL of a name, each being the compound list recorded when that SIGNAL
        /// was added.
        /// </summary>
        public Dictionary<string, List<List<SqlCompoundStat>>> SignalCompounds { get; }
            = new Dictionary<string, List<List<SqlCompoundStat>>>(StringComparer.OrdinalIgnoreCase);

        public Dictionary<string, int> UnboundDeclarationCounts { get; } = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Filled by ResolveSignaledDeclarations with each condition name it connects.
        /// </summary>
        public HashSet<string> SignaledBoundConditionNames { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Each candidate here must pass TdMixedHandlerSplitProof before its compound is marked
        /// split-equivalent.
        /// </summary>
        public List<(SqlCompoundStat Compound, List<string> States)> SplitCandidates { get; }
            = new List<(SqlCompoundStat Compound, List<string> States)>();

        /// <summary>
        /// Each rethrow is set only if its block received the split-equivalent mark in the same
        /// AfterChildren call.
        /// </summary>
        public List<(SqlResignal Resignal, SqlCompoundStat Block)> PendingMixedBlockRethrows { get; }
            = new List<(SqlResignal Resignal, SqlCompoundStat Block)>();
    }
}
