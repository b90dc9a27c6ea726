/*
 * Databricks binding manager that keeps the Hv binding logic but answers false to both the UDF
 * check and the single-access column-in-table check, whatever the input.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Databricks.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.HvToSnow;

namespace Miberia.Snow.DbxToSnow
{
    [ExcludeFromCodeCoverage]
    public class DbxBindingManager : HvBindingManager
    {
        private static DbxBindingManager instance = new DbxBindingManager();

        /// <summary>
        /// The private constructor leaves the static instance as the only one.
        /// </summary>
        private DbxBindingManager()
        {

        }

        public static DbxBindingManager Instance => instance;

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
