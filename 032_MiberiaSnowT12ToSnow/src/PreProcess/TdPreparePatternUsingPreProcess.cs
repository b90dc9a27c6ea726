/*
 * Gathers how prepared statements, cursors and USING items relate within each procedure body, then
 * decorates the body with the results. Before the body's children are visited, it resets the
 * per-body maps and pushes a fresh event list, which other pre-process delegates fill during
 * traversal of the body. Visit then pairs cursors with their query names and replays the event
 * list in recorded order. That replay decides which prepared names cannot be captured, which
 * identifiers are declared, and which prepared statements come from a single character-typed
 * variable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdPreparePatternUsingPreProcess : BaseSearchAstDelegate<TdProcedureBody, T12PreProcessContext>
    {
        protected override void BeforeChildren(TdProcedureBody node, T12PreProcessContext ctx)
        {
            // The maps are reset for each body, so state from an earlier procedure body is
            // discarded; the pushed list is what makes the PREPARE name scan applicable.
            ctx.PrepareScanCursorToQueryName = new Dictionary<string, string>();
            ctx.PrepareScanCursorToUsingItems = new Dictionary<string, List<ISqlUsingItem>>();
            ctx.PrepareScanUncapturableNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            ctx.PrepareScanEvents.Push(new List<PrepareScanEvent>());
        }

        protected override void Visit(TdProcedureBody node, T12PreProcessContext ctx)
        {
            // Keyed by query name rather than by cursor; a cursor with no recorded query name is
            // dropped.
            var collected = new Dictionary<string, List<ISqlUsingItem>>();

            foreach ((string cursorName, List<ISqlUsingItem> usingItems) in ctx.PrepareScanCursorToUsingItems)
            {
                if (!ctx.PrepareScanCursorToQueryName.TryGetValue(cursorName, out string? queryName))
                {
                    continue;
                }

                // Last cursor/USING write for a query name wins.
                collected[queryName] = usingItems;
            }

            if (collected.Count > 0)
            {
                TdDecorations.SetDecorationPreparePatternUsingItems(node, ctx.ItemInstance, collected);
            }

            // This call fills PrepareScanUncapturableNames, which is read just below, so it has to
            // come before that check.
            CollectUncapturablePreparedStatements(node, ctx);

            if (ctx.PrepareScanUncapturableNames.Count > 0)
            {
                TdDecorations.SetDecorationUncapturablePreparedStatements(
                    node,
                    ctx.ItemInstance,
                    ctx.PrepareScanUncapturableNames);
            }
        }

        private void CollectUncapturablePreparedStatements(TdProcedureBody node, T12PreProcessContext ctx)
        {
            // An empty stack returns early and leaves the cursor-identifier and character-prepare
            // decorations unset.
            if (ctx.PrepareScanEvents.Count == 0)
            {
                return;
            }

            // Popping balances the push made in BeforeChildren for this body.
            var events = ctx.PrepareScanEvents.Pop();
            var declaredNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var characterNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var allNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var duplicateCharacterNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // Procedure parameters seed the name sets before any event is replayed, so a later
            // variable with a parameter's name is counted as a duplicate.
            if (ctx.Parent is SqlCreateProcedure createProcedure &&
                createProcedure.ParameterList.HasValue)
            {
                declaredNames.UnionWith(createProcedure.StatementParameters
                    .Select(parameter => PrepareScanEvent.NormalizeName(parameter.GetParameterName())));

                foreach (ITypedParameter parameter in createProcedure.StatementParameters)
                {
                    string name = PrepareScanEvent.NormalizeName(parameter.GetParameterName());
                    allNames.Add(name);

                    if (TdPrepareCharacterType.IsCharacter(parameter.GetParameterType()))
                    {
                        characterNames.Add(name);
                    }
                }
            }

            var activePrepares = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var openScopes = new Dictionary<string, ICompound?>(StringComparer.OrdinalIgnoreCase);

            foreach (PrepareScanEvent scanEvent in events)
            {
                switch (scanEvent.Kind)
                {
                    case PrepareScanEventKind.UsedName:
                        declaredNames.Add(scanEvent.Name);
                        break;

                    case PrepareScanEventKind.CharacterVariable:
                    case PrepareScanEventKind.OtherVariable:
                        // HashSet.Add returns false for a name already seen. A variable declared
                        // twice, or sharing a parameter's name, therefore lands in
                        // duplicateCharacterNames whatever its type.
                        if (!allNames.Add(scanEvent.Name))
                        {
                            duplicateCharacterNames.Add(scanEvent.Name);
                        }

                        if (scanEvent.Kind == PrepareScanEventKind.CharacterVariable)
                        {
                            characterNames.Add(scanEvent.Name);
                        }
                        break;

                    case PrepareScanEventKind.Prepare:
                        activePrepares.Add(scanEvent.Name);
                        break;

                    case PrepareScanEventKind.Execute:
                        // Replay order matters: EXECUTE s recorded before PREPARE s FROM v marks s
                        // as uncapturable.
                        if (!activePrepares.Contains(scanEvent.Name))
                        {
                            ctx.PrepareScanUncapturableNames.Add(scanEvent.Name);
                        }
                        break;

                    case PrepareScanEventKind.Open:
                        // Only the first scope of the opening event is kept, and a later OPEN of
                        // the same cursor replaces it.
                        openScopes[scanEvent.Name] = scanEvent.CursorScopes.FirstOrDefault();

                        if (ctx.PrepareScanCursorToQueryName.TryGetValue(scanEvent.Name, out string? openedQuery) &&
                            !activePrepares.Contains(openedQuery))
                        {
                            ctx.PrepareScanUncapturableNames.Add(openedQuery);
                        }
                        break;

                    case PrepareScanEventKind.CursorUse:
                        // A cursor use marks its query uncapturable when the cursor was never
                        // opened, had no scope recorded, or is used outside the scope it was
                        // opened in.
                        if (ctx.PrepareScanCursorToQueryName.TryGetValue(scanEvent.Name, out string? usedQuery) &&
                            (!openScopes.TryGetValue(scanEvent.Name, out ICompound? openScope) ||
                             openScope is null ||
                             !scanEvent.CursorScopes.Any(scope => ReferenceEquals(scope, openScope))))
                        {
                            ctx.PrepareScanUncapturableNames.Add(usedQuery);
                        }
                        break;
                }
            }

            foreach (string prepareName in activePrepares)
            {
                // A prepared name s is uncapturable when an identifier equal to s_prepared_sql
                // (after normalization) is declared or used in the body.
                if (declaredNames.Contains(PrepareScanEvent.NormalizeName(prepareName) + "_prepared_sql"))
                {
                    ctx.PrepareScanUncapturableNames.Add(prepareName);
                }
            }

            TdDecorations.SetPreparedCursorIdentifiers(node, ctx.ItemInstance, declaredNames);

            // Starts from every prepared name and removes each name that any of its PREPARE events
            // disqualifies, so a name prepared twice stays only if both events pass. PREPARE s
            // FROM v, with v a VARCHAR declared once and s itself not a variable name, keeps s.
            var characterPrepares = new HashSet<string>(activePrepares, StringComparer.OrdinalIgnoreCase);
            foreach (PrepareScanEvent scanEvent in events.Where(scanEvent => scanEvent.Kind == PrepareScanEventKind.Prepare))
            {
                if (scanEvent.VariableName is null ||
                    !characterNames.Contains(scanEvent.VariableName) ||
                    duplicateCharacterNames.Contains(scanEvent.VariableName) ||
                    allNames.Contains(PrepareScanEvent.NormalizeName(scanEvent.Name)))
                {
                    characterPrepares.Remove(scanEvent.Name);
                }
            }

            TdDecorations.SetCharacterPreparedStatements(node, ctx.ItemInstance, characterPrepares);
        }
    }
}
