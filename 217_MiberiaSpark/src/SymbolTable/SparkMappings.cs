/*
 * Extends the Hv type mappings so that Spark's integer, floating, decimal and string SQL types
 * count as numeric or string types.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Spark.SymbolTable
{
    public class SparkMappings : Hv.SymbolTable.HvMappings
    {
        public SparkMappings(): base() { }

        protected override void UpdateNumericTypes()
        {
            // The base call runs first so the Hv entries are present before the Spark types are
            // appended.
            base.UpdateNumericTypes();
            NumericTypes.Add(SqlType.Bigint);
            NumericTypes.Add(SqlType.Int);
            NumericTypes.Add(SqlType.Double);
            NumericTypes.Add(SqlType.Decimal);
        }

        protected override void UpdateStringTypes()
        {
            base.UpdateStringTypes();
            StringTypes.Add(SqlType.String);
        }
    }
}
