/*
 * Vertica binding manager with one shared instance, reachable only through Instance and handed to
 * VtToSnowPreProcessContext.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.VtToSnow
{
    [ExcludeFromCodeCoverage]
    public class VtBindingManager : BindingManager
    {
        private static VtBindingManager instance = new VtBindingManager();

        private VtBindingManager()
        { }

        public static VtBindingManager Instance { get { return instance; } }

        /// <summary>
        /// Returns false for every input, so no function call is treated as a UDF; the name check
        /// below likewise always returns false.
        /// </summary>
        public override bool IsUdfFunction(SqlFunctionExpr node, PreProcessContext ctx)
        {
            return false;
        }

        protected override bool IsSingleAccessAColumnInTable(ISqlName name, IAnsiSymbolResolver resolver)
        {
            return false;
        }
    }
}
