/*
 * Registers a scope delegate for Oracle cursor FOR loops that applies only when the context
 * targets Snow Script. It returns the loop node unchanged with a false result. It also declares a
 * small local-context struct that holds a single comment-preservation flag.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSCursorForLoopScopeReplacer :
        ScopeReplaceAstDelegate<OraPlCursorForLoop, OraPlCursorForLoop, OraToSnowContext>
    {
        protected override bool IsApplicable(OraPlCursorForLoop node, OraToSnowContext context)
        {
            return context.IsSnowScriptTarget();
        }

        /// <summary>
        /// The result is always the input node itself, and the method always reports false.
        /// </summary>
        protected override bool ReplaceScope(OraPlCursorForLoop node, OraToSnowContext ctx, out OraPlCursorForLoop result)
        {
            result = node;
            return false;
        }
    }

    /// <summary>
    /// Holds one settable flag, SuppressCommentPreservation, which defaults to false.
    /// </summary>
    public struct OraCursorOpenCloseStatementLocalContext
    {
        public bool SuppressCommentPreservation { get; set; }
    }
}
