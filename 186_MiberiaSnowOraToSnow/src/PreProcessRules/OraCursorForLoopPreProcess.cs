/*
 * Marks each cursor FOR loop's named cursor as used in a loop in ctx.CursorsUsage. When the
 * cursor's declaration and its site can both be found, it decorates the loop with that site and
 * with the names declared since the declaration. Separately, it decorates the loop with the table
 * names that OraDynamicDropShape extracts, when there are any. The rule is exported as a
 * high-priority preprocess delegate.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraCursorForLoopPreProcess : BaseSearchAstDelegate<OraPlCursorForLoop, OraPreprocessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override void Visit(OraPlCursorForLoop node, OraPreprocessContext ctx)
        {
            // ---- cursor_for_loop ----
            if (node.CursorOrSelect.HasValue1 && node.CursorOrSelect.Value1.CursorName is SqlName cursorName)
            {
                // Keyed by bare cursor name.
                string name = cursorName.GetName(NameFormat.DEFAULT);
                // OR-ing in the Loop flag keeps any flags that other rules already recorded under
                // this name, and a name not yet present starts from no flags.
                ctx.CursorsUsage[name] = (ctx.CursorsUsage.ContainsKey(name) ? ctx.CursorsUsage[name] : 0)
                                          | CursorUsages.Loop;

                // Find the matching cursor declaration (for the declaration
                // boundary) and the names declared since it.
                if (OraCursorDeclarationLocator.TryLocate(node, ctx,
                    out OraPlCursorDefinition cursorDeclaration,
                    out HashSet<string> declaredNames)
                    && OraCursorDeclarationLocator.TryGetDeclarationSite(
                        cursorDeclaration, ctx.CurrentFileLocator, out int declarationSite))
                {
                    // Both decorations are set together, and only when the declaration is located
                    // and its site resolves; otherwise the loop carries neither.
                    OraDecorations.SetCursorDeclarationSite(node, ctx.ItemInstance, declarationSite);
                    OraDecorations.SetNamesDeclaredSinceCursor(node, ctx.ItemInstance, declaredNames);
                }
            }

            // --- static FOR ... EXECUTE IMMEDIATE 'DROP ...' decoration ---
            if (OraDynamicDropShape.TryGetStaticDropTableNames(node, out var staticDropTableNames))
            {
                OraDecorations.SetStaticDropTableNames(node, ctx.ItemInstance, staticDropTableNames);
            }
        }
    }
}
