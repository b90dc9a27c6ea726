/*
 * Records each OPEN ... FOR on a cursor variable into the resolved scope's %ISOPEN usage, together
 * with the statement's ordinal. When OraCursorIsOpenOpenForGate rejects the statement, it records
 * an unmaintainable open instead, which carries no node and no ordinal.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraCursorIsOpenOpenForPreProcess : BaseSearchAstDelegate<OraPlOpenForStatement, OraPreprocessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override void Visit(OraPlOpenForStatement node, OraPreprocessContext ctx)
        {
            // Only the second alternative of CursorVariable is handled; the other form is left
            // untouched.
            if (!node.CursorVariable.HasValue2)
            {
                return;
            }
            var cursorVariableName = node.CursorVariable.Value2;

            if (!OraCursorIsOpenScopeResolver.TryResolve(ctx, cursorVariableName, out var scopeUsage, out var entityKey))
            {
                return;
            }

            // Rejected opens are still recorded, so the usage knows the cursor has an open it
            // cannot track.
            if (!OraCursorIsOpenOpenForGate.IsMaintainableOpenFor(node, ctx.SymbolResolver))
            {
                scopeUsage.RecordUnmaintainableOpen(entityKey, cursorVariableName);
                return;
            }

            // Only the ordinal is needed here; the read rule uses the same locator to obtain guard
            // ordinals.
            var (statementOrdinal, _) = OraCursorIsOpenStatementLocator.Locate(node, ctx);
            scopeUsage.RecordOpen(entityKey, cursorVariableName, node,
                isOpenFor: true, statementIndex: statementOrdinal);
        }
    }
}
