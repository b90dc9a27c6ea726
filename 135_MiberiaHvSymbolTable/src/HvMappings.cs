/*
 * Extends the ANSI type mappings for Hive through the base class's update hooks, counting Numeric
 * as numeric and NChar and String as string types.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Hv.SymbolTable
{
    public class HvMappings : AnsiMappings
    {
        public HvMappings()
        {
        }

        protected override void UpdateNumericTypes()
        {
            NumericTypes.Add(SqlType.Numeric);
        }

        protected override void UpdateStringTypes()
        {
            StringTypes.Add(SqlType.NChar);
            StringTypes.Add(SqlType.String);
        }
    }
}
