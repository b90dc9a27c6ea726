/*
 * Static helpers for Oracle BULK COLLECT queries. GetColumnName reads a select column's name, and
 * TryGetBulkCollectInfo checks whether a WITH statement wraps a SELECT whose INTO clause is a BULK
 * COLLECT with at least one target.
 */
namespace Miberia.Snow.OraToSnow
{
    #region Using Directives

    using System.Collections.Concurrent;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.SymbolTable.Interfaces;
    using Miberia.Ora.Sql.Ast;
    using Miberia.Snow.Assessment;
    using Miberia.Snow.Common;
    using Miberia.Snow.Issues;

    #endregion

    internal static class OraBulkCollectHelper
    {
        public static string GetColumnName(SqlExpr column)
        {
            // Switch arms are tried in order, so an alias wins over the expression's own name. Any
            // other expression gives an empty string.
            var name = column switch
            {
                SqlExprAlias alias => alias.GetAliasName(),
                ISqlName sqlName => sqlName.GetName(),
                _ => string.Empty
            };
            return name;
        }

        /// <summary>
        /// Each failed check returns false with both outputs left null. They are set only after
        /// every check passes.
        /// </summary>
        public static bool TryGetBulkCollectInfo(
            SqlWithCte withCte,
            IPackageForAllCollectionReferences? packageReferences,
            [NotNullWhen(true)] out SqlSelect? select,
            [NotNullWhen(true)] out OraPlBulkCollectIntoClause? bulkInto)
        {
            select = null;
            bulkInto = null;

            if (withCte.Statement is not SqlSelect currentSelect
                || currentSelect.SelectBody == null)
            {
                return false;
            }

            if (currentSelect.SelectBody.IntoClause
                    is not OraPlBulkCollectIntoClause currentBulkInto)
            {
                return false;
            }

            if (currentBulkInto.Arguments.Count == 0)
            {
                return false;
            }

            // When packageReferences is null this check is skipped, so a collection target is
            // never rejected.
            if (packageReferences != null &&
                packageReferences.IsCollection(currentBulkInto, out _))
            {
                return false;
            }

            select = currentSelect;
            bulkInto = currentBulkInto;

            return true;
        }
    }
}
