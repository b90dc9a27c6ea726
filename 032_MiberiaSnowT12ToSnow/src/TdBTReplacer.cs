using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Replaces T12 BEGIN TRANSACTION statements with ANSI BEGIN TRANSACTION statements.
    /// Converts the T12-specific BT node into a standard ANSI begin transaction statement.
    /// </summary>
    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdBTReplacer : TdSingleReplaceAstDelegate<TdBT, SqlBeginTransaction, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Creates a new <see cref="SqlBeginTransaction"/> node with a BEGIN keyword and no
        /// transaction-mode clauses.
        /// </summary>
        /// <param name="node">The T12 BEGIN TRANSACTION node being replaced.</param>
        /// <param name="ctx">The visitor context carrying symbol resolution and migration state.</param>
        /// <returns>A new ANSI begin transaction node.</returns>
        protected override SqlBeginTransaction NewNode(TdBT node, T12ToSnowReplacerContext ctx)
        {
            // The T12 node carries nothing that is kept; every BT becomes a plain BEGIN with no
            // transaction-mode clauses.
            var result = Sql.BeginTransaction(BeginStartKeywords.Begin, null);
            return result;
        }
    }
}
