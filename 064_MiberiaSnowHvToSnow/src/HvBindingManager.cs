using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Hv.SymbolTable;

namespace Miberia.Snow.HvToSnow
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Single shared instance; the protected constructor only lets subclasses create others.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class HvBindingManager : BindingManager
    {
        protected HvBindingManager() : base()
        {
        }

        private static HvBindingManager instance = new HvBindingManager();
        public static HvBindingManager Instance { get { return instance; } }

        /// <summary>
        /// Under Hive no function call is treated as a user-defined function during preprocessing.
        /// </summary>
        public override bool IsUdfFunction(SqlFunctionExpr node, PreProcessContext ctx)
        {
            return false;
        }

        /// <summary>
        /// A single unqualified name is always resolved as a column, never as a table.
        /// </summary>
        protected override bool IsSingleAccessAColumnInTable(ISqlName name, IAnsiSymbolResolver resolver)
        {
            // Since `Hv` distinct database schema it is convenient treat the name as a column not a table.
            return false;
        }
        
    }
}
