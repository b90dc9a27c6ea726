/*
 * A single shared binding manager for Netezza preprocessing, used by NzToSnowPreProcessContext. It
 * keeps the PostgreSQL behaviour apart from two checks that it turns off.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.NzToSnow
{
    [ExcludeFromCodeCoverage]
    public class NzBindingManager : PgBindingManager
    {
        /// <summary>
        /// Created eagerly, and the private constructor leaves this as the only instance.
        /// </summary>
        private static NzBindingManager instance = new NzBindingManager();

        private NzBindingManager() {}

        public static NzBindingManager Instance => instance;

        /// <summary>
        /// Always false, so no function call is treated as a user-defined function.
        /// </summary>
        public override bool IsUdfFunction(SqlFunctionExpr node, PreProcessContext ctx)
        {
            return false;
        }

        /// <summary>
        /// Always false for every name and resolver.
        /// </summary>
        protected override bool IsSingleAccessAColumnInTable(ISqlName name, IAnsiSymbolResolver resolver)
        {
            return false;
        }
    }
}
