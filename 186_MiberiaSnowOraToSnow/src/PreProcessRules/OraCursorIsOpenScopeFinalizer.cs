/*
 * Turns the %ISOPEN usage collected on a block or routine into decorations. For each placeable
 * cursor, in recorded order, it chooses a flag name and tags all of that cursor's reads, opens and
 * closes with it. When the cursor has OPEN FOR opens, it also marks as no-ops the guards that come
 * before every open. The collected flag names are then attached to the scope so it can declare
 * them.
 */
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    public static class OraCursorIsOpenScopeFinalizer
    {
        public static void Finalize(Zenletia.Common.AST.ICompound scopeNode, OraPreprocessContext ctx)
        {
            var usage = OraDecorations.GetCursorIsOpenUsage(scopeNode, ctx.ItemInstance);
            // Scopes on which no rule recorded any usage get no decorations.
            if (usage is null)
            {
                return;
            }

            List<string> declareNames = [];
            foreach (var entityKey in usage.CursorOrder)
            {
                var cursor = usage.Cursors[entityKey];
                // A cursor that is not placeable gets no flag, so its reads, opens and closes stay
                // untagged and no declaration is added for it.
                if (!cursor.IsPlaceable)
                {
                    continue;
                }

                var cursorNameText = cursor.CursorName.GetName(NameFormat.GENERAL);
                // Uses are counted per base name: if two placeable cursors are both named c, they
                // get uses 1 and 2, so FlagName receives distinct inputs for each.
                var nameUse = usage.BaseNameUses.GetValueOrDefault(cursorNameText) + 1;
                usage.BaseNameUses[cursorNameText] = nameUse;

                var flagName = OraCursorIsOpenEmitHelper.FlagName(cursorNameText, nameUse);
                declareNames.Add(flagName);

                foreach (var read in cursor.Reads)
                {
                    OraDecorations.SetCursorIsOpenFlag(read, ctx.ItemInstance, flagName);
                }
                foreach (var open in cursor.Opens)
                {
                    OraDecorations.SetCursorIsOpenFlag(open, ctx.ItemInstance, flagName);
                }
                foreach (var close in cursor.Closes)
                {
                    OraDecorations.SetCursorIsOpenFlag(close, ctx.ItemInstance, flagName);
                }

                MarkNoOpGuards(cursor, ctx);
            }

            // The declaration list is attached only when at least one cursor received a flag.
            if (declareNames.Any())
            {
                OraDecorations.SetCursorIsOpenDeclareFlags(scopeNode, ctx.ItemInstance, declareNames);
            }
        }

        private static void MarkNoOpGuards(OraCursorIsOpenUsage usage, OraPreprocessContext ctx)
        {
            // Without any OPEN FOR on the cursor, no guard is ever marked as a no-op.
            if (usage.OpenForCount == 0)
            {
                return;
            }

            for (var index = 0; index < usage.Guards.Count; index++)
            {
                if (usage.IsGuardBeforeEveryOpen(index))
                {
                    OraDecorations.SetCursorIsOpenNoOpGuard(usage.Guards[index], ctx.ItemInstance);
                }
            }
        }
    }
}
