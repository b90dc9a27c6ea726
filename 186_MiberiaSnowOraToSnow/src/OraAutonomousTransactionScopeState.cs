using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Per-body state for an autonomous transaction scope, pairing the scope node with its PL body.
    /// </summary>
    internal sealed class OraAutonomousTransactionScopeState
    {
        public OraAutonomousTransactionScopeState(ICompound scope, OraPlBody body)
        {
            Scope = scope;
            Body = body;
        }

        public ICompound Scope { get; }
        public OraPlBody Body { get; }
        public bool HasAutonomousTransactionPragma { get; set; }
        /// <summary>
        /// Starts at zero and counts the transaction closes seen in this scope.
        /// </summary>
        public int TransactionCloseCount { get; set; }
    }
}
