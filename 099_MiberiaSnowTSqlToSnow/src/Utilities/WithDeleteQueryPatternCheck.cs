/*
 * Detects a WITH statement that has exactly one CTE followed by a T-SQL or Snowflake DELETE, where
 * the CTE is a SELECT over a table factor with an aliased function column windowed by OVER with
 * PARTITION BY. AnalyzeQuery goes down through CheckWithElement and CheckSelect, which runs
 * CheckFrom before InspectColumns. Results come back through the two ref parameters, which callers
 * read only after a true result, because fromName can already be overwritten when the overall
 * check fails.
 */
using Zenletia.Matchine.Runtime.FailTest;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.Collections.Immutable;  
using System.Linq;


namespace Miberia.Snow.TSqlToSnow.Utilities
{
    public class WithDeleteQueryPatternCheck
    {
        /// <summary>
        /// The private constructor and the static constructor make Instance the only object of this
        /// class; it holds no state, so sharing it is harmless.
        /// </summary>
        private WithDeleteQueryPatternCheck() { }
        private static readonly WithDeleteQueryPatternCheck InstanceValue;
        public static WithDeleteQueryPatternCheck Instance => InstanceValue;
        static WithDeleteQueryPatternCheck()
        {
            InstanceValue = new ();
        }
        private bool WindowNameHasPartitionClause(SqlWindowNameOrSpecification windowName)
        {
            // Requires the OVER target to hold its second alternative (the Value2 form) and that
            // form to carry a partition clause; the first alternative alone never matches.
            return windowName.NameOrSpec is { HasValue2: true } && windowName.NameOrSpec.Value2.PartitionClause is { HasValue: true };
        }
        private bool SavePostFunction(SqlOverExpression postFunction,ref SqlOverExpression overPostFunction)
        {
            overPostFunction = postFunction;
            return true;
        }
        private bool SaveFrom(SqlTableOrQueryFactor tableFactor, ref SqlName fromName)
        {
            fromName = tableFactor.TableOrQuery;
            return true;
        }
        public bool AnalyzeQuery(SqlWithCte withQuery,ref SqlOverExpression overPostFunction,ref SqlName fromName)
        {
            // Both DELETE node types follow the same path; a WITH holding two or more CTEs is
            // rejected before any inspection.
            if (withQuery.Statement is TSqlDelete && withQuery.CTEs.Count == 1)
            {
                return CheckWithElement(withQuery.CTEs.First, ref overPostFunction, ref fromName);
            }
            else if (withQuery.Statement is SfDelete && withQuery.CTEs.Count == 1)
            {
                return CheckWithElement(withQuery.CTEs.First, ref overPostFunction, ref fromName);
            }
            return false;
        }
        private bool CheckWithElement(SqlWithElement withElement, ref SqlOverExpression overPostFunction,ref SqlName fromName)
        {
            if (withElement is SqlCommonTableExpression commonTable
                && (commonTable.Query is SqlSelect select))
            {
                return CheckSelect(select,ref overPostFunction,ref fromName);
            }
            return false;
        }

        private bool CheckSelect(SqlSelect  select,ref SqlOverExpression overPostFunction, ref SqlName fromName)
        {
            // The && chain fixes the order: the FROM name is saved before the columns are checked,
            // so a failing column check leaves fromName already set.
            if (select.SelectBody is TSqlSelectBody selectBody 
                && CheckFrom(selectBody, ref fromName)
                && InspectColumns(selectBody.Columns,ref overPostFunction))
            {
                return true;
            }
            return false;
        }

        private bool InspectColumns(IEnumerable<SqlExpr> columns, ref SqlOverExpression overPostFunction)
        {
            // Only the first aliased composite-function column decides the result; later columns
            // are not examined even when that one fails.
            foreach (var column in columns)
            {
                if (column is SqlExprAliasBase exprAlias
                    && exprAlias.Expr is SqlCompositeFunction funcExpr)
                {
                    return CheckFunction(funcExpr, ref overPostFunction);
                }
            }
            return false;
        }
        private bool CheckFunction(SqlCompositeFunction function, ref SqlOverExpression overPostFunction)
        {
            // Only the first post-function is inspected, and it must be an OVER over a window
            // specification with PARTITION BY.
            if (function.PostFunctions.Any()
                && function.PostFunctions.First is SqlOverExpression overExpression
                && overExpression.Expr is SqlWindowNameOrSpecification windowName
                && WindowNameHasPartitionClause(windowName)
                )
            {
                return SavePostFunction(overExpression, ref overPostFunction);
            }
            return false;
        }
        private bool CheckFrom(TSqlSelectBody selectBody, ref SqlName fromName)
        {
            // A missing FROM clause, or a first table that is not a table factor, makes the whole
            // pattern fail.
            if (selectBody.FromClause != null
                && selectBody.FromClause.Tables.First is SqlTableOrQueryFactor tableFactor)
            {
                return SaveFrom(tableFactor, ref fromName);
            }
            return false;
        }
    }
}
