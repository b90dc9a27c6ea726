/*
 * Builds an insert-from clause out of a FROM clause and a list of insert statements; it takes no
 * comments and creates no tokens of its own.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvInsertFromClause InsertFromClause(
            SqlFromClause? fromClause = null, 
            Sequence<SqlInsertStatement>? insertStatements = null)
        {
            SqlFromClause fromClauseImpliciteTable = fromClause;
            // A null fromClause is replaced with SqlEmit.Instance.FromClause() called with no
            // arguments, so the node never holds a null FROM clause.
            if (fromClause == null)
            {
                fromClauseImpliciteTable = SqlEmit.Instance.FromClause();
            }
            return CreateInsertFromClause
            (
                fromClause: fromClauseImpliciteTable,
                insertStatements: insertStatements is null ? Sequence<SqlInsertStatement>.Empty : insertStatements
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvInsertFromClause CreateInsertFromClause(
            SqlFromClause fromClause, Sequence<SqlInsertStatement> insertStatements)
        {
            // When the FROM clause has no start and there are no insert statements, as can happen
            // with InsertFromClause() called with no arguments, the node is built with a default
            // LocationInfo through the constructor that takes one.
            if(fromClause.GetStart() == null && insertStatements.IsEmpty)
            {
                LocationInfo location = default;
                return new HvInsertFromClause
                (
                    fromClause,
                    insertStatements,
                    ref location
                );
            }
            return new HvInsertFromClause
            (
                fromClause: fromClause,
                insertStatements: insertStatements
            );
        }

    }
}
