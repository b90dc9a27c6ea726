/*
 * Finds the target table name of a DML statement from its parent node. It handles an insert into a
 * named table expression, an update whose first target is a name, a merge's target table, and a
 * delete with exactly one FROM table.
 */
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    internal static class OraLoggingErrorsHelper
    {
        /// <summary>
        /// Every other parent returns null. So does a delete with zero or several FROM tables, or
        /// with a single table that is neither a name reference nor a table-or-query factor with a
        /// value.
        /// </summary>
        public static string? GetDmlTargetTableName(ICompound parent) => parent switch
        {
            OraInsertIntoBody insertBody when insertBody.InsertionTarget is OraInsertionTargetTableExpression { TableExpression: OraNameObjectReference nameRef }
                => nameRef.Name.GetName(),

            SqlUpdateStatement { TargetTable.First: SqlUpdateTargetName targetName }
                => targetName.NameTarget.GetName(),

            SqlMergeStatement merge
                => merge.GetTargetTable()?.GetName(),

            SqlDeleteStatement deleteStmt when deleteStmt.GetFromClause()?.Tables?.Count == 1
                => deleteStmt.GetFromClause()!.Tables[0] switch
                {
                    OraNameObjectReference objRef => objRef.Name.GetName(),
                    SqlTableOrQueryFactor { TableOrQuery: not null } tableOrQuery => tableOrQuery.TableOrQuery.GetName(),
                    _ => null
                },

            _ => null
        };
    }
}
