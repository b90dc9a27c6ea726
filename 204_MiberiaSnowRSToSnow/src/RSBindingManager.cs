/*
 * A single shared binding manager for RedShift that keeps the PostgreSQL binding rules, except
 * that it reports every function call as not user-defined and returns false from
 * IsSingleAccessAColumnInTable for every name and resolver.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.RSToSnow
{
    [ExcludeFromCodeCoverage]
    public class RSBindingManager : PgBindingManager
    {
        private RSBindingManager()
        {
        }

        public static RSBindingManager Instance => instance;
        /// <summary>
        /// Created once, when the class is first used; the private constructor keeps this the only
        /// instance.
        /// </summary>
        private static RSBindingManager instance = new RSBindingManager();

        public override bool IsUdfFunction(SqlFunctionExpr node, PreProcessContext ctx)
        {
            // We don't have support for user defined functions
            return false;
        }

        protected override bool IsSingleAccessAColumnInTable(ISqlName name,
            IAnsiSymbolResolver resolver)
            => false;
    }
}
