/*
 * Keeps ctx.ActiveLocalBindingNames in step with the tree: each loop body entered pushes one frame
 * of names and each exit pops one, so nested bodies stack their frames innermost on top.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;
using Miberia.Snow.OraToSnow.Utilities;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    /// <summary>
    /// Activates the Oracle FOR-loop identifier while the loop body subtree is
    /// visited, then restores the surrounding identifier scope after that subtree.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraPlForLoopBodyPreProcess : BaseSearchAstDelegate<SqlBaseLoopBody, OraPreprocessContext>
    {
        protected override void EnterNodeLogic(SqlBaseLoopBody node, OraPreprocessContext ctx)
        {
            // A frame is pushed for every loop body, empty unless the parent is a FOR loop, so
            // each exit has a frame to pop.
            var frame = new HashSet<string>(StringComparer.Ordinal);
            if (ctx.Parent is OraPlForLoopStatement forLoop)
            {
                // The name is normalized first, which lets the frame use an ordinal comparer.
                frame.Add(OraIdentifierUtils.NormalizeIdentifier(
                    forLoop.Iterator.IterandDecl.PlsIdentifier.GetName(NameFormat.Name)));
            }

            ctx.ActiveLocalBindingNames.Push(frame);
        }

        protected override void ExitNode(SqlBaseLoopBody node, OraPreprocessContext ctx)
        {
            // Guards the pop so that an exit with no frame leaves an empty stack alone instead of
            // throwing.
            if (ctx.ActiveLocalBindingNames.Count > 0)
            {
                ctx.ActiveLocalBindingNames.Pop();
            }
        }
    }
}
