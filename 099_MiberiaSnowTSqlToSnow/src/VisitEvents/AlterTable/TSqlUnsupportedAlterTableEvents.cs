/*
 * Decides whether an ALTER TABLE constraint node is one of the check-constraint forms, which the
 * visit handler marks as unsupported.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.VisitEvents.AlterTable
{
    public static class TSqlUnsupportedAlterTableEvents
    {
        public static bool IsUnsupportedAlterTableConstraint(IAst node)
        {
            // Only these three node types give true; any other node, including null, gives false.
            if(node is SqlCheckColumnConstraint or
                       SqlCheckConstraintDefinition or
                       TSqlCheckConstraintAction) // AlterTable Add Constraint
            {
                return true;
            }
            return false;

        }

    }
}
