using System;
using System.Collections.Generic;
using System.Linq;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Identifies a TSql <c>SELECT</c> that only assigns local variables, yields no row over
    /// empty input and reads solely from resolvable catalog views, at least one of which is
    /// <c>partition_functions</c>. Such a statement is replaced by
    /// <seealso cref="TSqlPartitionCatalogAssignmentReplacer"/>.
    /// </summary>
    public static class TSqlPartitionCatalogAssignment
    {
        public static bool IsRemovable( TSqlsStat node, IAnsiSymbolResolver symbolResolver, ISystemCatalogMapper mapper, IDecorable instance )
        {
            if ( !TryGetSelect( node, out SqlSelect? select )
                || select.SelectBody is not { } selectBody
                || !SelectAssignsOnlyLocalVariables( selectBody )
                || !YieldsNoRowOverEmptyInput( selectBody, instance ) )
            {
                return false;
            }

            if ( selectBody.FromClause is not { } from )
            {
                return false;
            }

            // Tables that cannot be resolved to a catalog view are recorded as null, so a single
            // such table blocks removal through the All check below.
            var viewNames = new List<string?>();
            foreach ( SqlTableOrQueryFactor tableFactor in from.DescendentCompounds().OfType<SqlTableOrQueryFactor>() )
            {
                if ( TSqlPartitionCatalogMatch.TryGetViewName( tableFactor, symbolResolver, mapper, out string? viewName ) )
                {
                    viewNames.Add( viewName );
                }
                else
                {
                    viewNames.Add( null );
                }
            }

            // An empty FROM, any unresolved table, or a catalog read without partition_functions
            // keeps the statement.
            return viewNames.Count > 0
                && viewNames.All( viewName => viewName is not null )
                && viewNames.Any( viewName => "partition_functions".Equals( viewName, StringComparison.OrdinalIgnoreCase ) );
        }

        public static bool TryGetSelect( TSqlsStat node, out SqlSelect? select )
        {
            if ( node.Statement is SqlSelect { } sqlSelect )
            {
                select = sqlSelect;
                return true;
            }

            if ( node.Statement is TSqlStat { } tsqlStat )
            {
                return TSqlSelectVariableAssignExpressionReplacer.TryGetSelect( tsqlStat, out select );
            }

            select = null;
            return false;
        }

        /// <summary>
        /// Whether every projected column is a T-SQL variable assignment - the
        /// <c>SELECT @x = expression</c> form - or the select carries an <c>INTO</c> whose
        /// targets are all local variables.
        /// </summary>
        private static bool SelectAssignsOnlyLocalVariables( SqlSelectBody selectBody )
        {
            // An empty column list fails this branch, since All would otherwise be true for it.
            if ( selectBody.Columns.Count > 0 && selectBody.Columns.All( column => column is TSqlLocalVariableAssignExpression ) )
            {
                return true;
            }

            // INTO is searched both among the start options and among the body clauses, since
            // either position may carry it.
            return selectBody.StartOptions.OfType<SqlInto>().Concat( selectBody.SelectBodyClauses.OfType<SqlInto>() ).Any( IsLocalVariableInto );
        }

        /// <summary>
        /// Whether the select yields no row when its input is empty: with a <c>GROUP BY</c>
        /// no group is formed, and without <c>GROUP BY</c> or <c>HAVING</c> only an aggregate
        /// call would still yield a row.
        /// </summary>
        private static bool YieldsNoRowOverEmptyInput( SqlSelectBody selectBody, IDecorable instance )
        {
            // A GROUP BY over empty input forms no groups, so no row is yielded even with
            // aggregates; without it, HAVING or an aggregate may yield a row over empty input, so
            // the select is not treated as yielding nothing.
            return selectBody.GroupByClause != null
                || ( selectBody.HavingClause == null && !TSqlDecorations.HoldsAggregateCall( selectBody, instance ) );
        }

        private static bool IsLocalVariableInto( SqlInto? intoClause )
        {
            // An INTO with no arguments is rejected, since All would hold vacuously.
            return intoClause is { Arguments.Count: > 0 } && intoClause.Arguments.All( argument =>
                argument is SqlArgument { Expr: TSqlAtNameExpr } );
        }
    }
}
