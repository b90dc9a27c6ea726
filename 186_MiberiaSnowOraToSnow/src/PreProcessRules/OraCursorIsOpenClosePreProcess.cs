/*
 * Records each CLOSE of a plainly named cursor into the %ISOPEN usage of the scope chosen by
 * OraCursorIsOpenScopeResolver, so the finalizer can later tag the close with that cursor's flag.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraCursorIsOpenClosePreProcess : BaseSearchAstDelegate<SqlCloseStatement, OraPreprocessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override void Visit(SqlCloseStatement node, OraPreprocessContext ctx)
        {
            // Qualified names, and CLOSE forms that are not a simple name, are skipped, so such
            // closes never receive a flag.
            if (node.Value is not SqlCloseStatementName cursorReference || cursorReference.Name is ISqlQualifiedName)
            {
                return;
            }

            if (OraCursorIsOpenScopeResolver.TryResolve(ctx, cursorReference.Name, out var scopeUsage, out var entityKey))
            {
                scopeUsage.RecordClose(entityKey, cursorReference.Name, node);
            }
        }
    }
}
