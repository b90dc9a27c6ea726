/*
 * Records each plain OPEN of a cursor into the %ISOPEN usage of the resolved scope. The entry is
 * marked as not an OPEN FOR and carries the statement's ordinal.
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
    public class OraCursorIsOpenOpenPreProcess : BaseSearchAstDelegate<OraPlOpenStatement, OraPreprocessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override void Visit(OraPlOpenStatement node, OraPreprocessContext ctx)
        {
            var cursorVariableName = node.CursorName;

            // Names that the resolver rejects are ignored, for example an undeclared name that is
            // not an OUT parameter, or any name when ctx.ShouldMigrateToSnowScript is false.
            if (!OraCursorIsOpenScopeResolver.TryResolve(ctx, cursorVariableName, out var scopeUsage, out var entityKey))
            {
                return;
            }

            var (statementOrdinal, _) = OraCursorIsOpenStatementLocator.Locate(node, ctx);
            scopeUsage.RecordOpen(entityKey, cursorVariableName, node,
                isOpenFor: false, statementIndex: statementOrdinal);
        }
    }
}
