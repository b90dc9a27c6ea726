/*
 * Shared base for principal arrangers such as users and roles: a subclass supplies the name, and
 * the base fills in the fixed schema and database and prints the statement.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Miberia.Snow.Arrange
{
    public abstract class TSqlDatabasePrincipalArranger<TNode> : TSqlArrangerDelegate<TNode>
        where TNode : TSqlStatement
    {
        /// <summary>
        /// Each subclass reads the principal's name from its own statement type.
        /// </summary>
        protected abstract string GetPrincipalName(TNode node);

        protected override string Arrange(TNode node, out string name, out string schema, out string database, string fileName = null)
        {
            name = GetPrincipalName(node);
            schema = "dbo";
            // Principal statements carry no database, so the placeholder database_unspecified is
            // used.
            database = "database_unspecified";
            return node.Print();
        }
    }
}
