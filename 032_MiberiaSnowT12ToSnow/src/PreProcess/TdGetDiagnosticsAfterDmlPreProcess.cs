/*
 * Decorates every GET DIAGNOSTICS statement that directly follows an INSERT, UPDATE, DELETE or
 * MERGE within any statement list that the visited statement holds directly. Both statements are
 * unwrapped before the check, so wrapped statements are judged by what they contain. Only the
 * immediate predecessor counts.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    /// <summary>
    /// Marks a <c>GET DIAGNOSTICS</c> statement that immediately follows a
    /// row-counting DML statement in the same statement list.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdGetDiagnosticsAfterDmlPreProcess : BaseSearchAstDelegate<ISqlStatement, T12PreProcessContext>
    {
        protected override void Visit(ISqlStatement node, T12PreProcessContext ctx)
        {
            foreach (var statements in TdCompoundLeaveSupport.GetDirectStatementLists(node))
            {
                // The scan starts at the second statement because the first has no predecessor. A
                // list of zero or one statements is never decorated.
                for (int i = 1; i < statements.Count; i++)
                {
                    if (TdCompoundLeaveSupport.Unwrap(statements[i]) 
                        is SqlGetDiagnosticsStatement diag 
                        && IsRowCountingDml(TdCompoundLeaveSupport.Unwrap(statements[i - 1])))
                    {
                        TdDecorations
                            .SetDecorationGetDiagnosticsFollowsRowCountingDml(
                                diag, ctx.ItemInstance);
                    }
                }
            }
        }

        private static bool IsRowCountingDml(ISqlStatement statement)
        {
            return statement is SqlInsertStatement
                        or SqlUpdateStatement
                        or SqlDelete
                        or SqlMergeStatement;
        }
    }
}
