/*
 * Singleton binding manager that narrows the Pg behaviour for Greenplum: a function call is never
 * treated as a user-defined function, and a single name is never resolved as a column access.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.Diagnostics.CodeAnalysis;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.GPToSnow
{
    [ExcludeFromCodeCoverage]
    public class GPBindingManager : PgBindingManager
    {
        /// <summary>
        /// Private constructor, so Instance is the only way to obtain one.
        /// </summary>
        private GPBindingManager() { }
        public static GPBindingManager Instance => instance;
        private static GPBindingManager instance = new GPBindingManager();


        /// <summary>
        /// Checks if the given node is a user defined function.
        /// </summary>
        public override bool IsUdfFunction(SqlFunctionExpr node, PreProcessContext ctx)
        {
            // Returns false for every call, whatever the node or context.
            return false;
        }

        protected override bool IsSingleAccessAColumnInTable(ISqlName name, IAnsiSymbolResolver resolver)
        {
            // Returns false for every name without consulting the resolver.
            return false;
        }
    }
}
