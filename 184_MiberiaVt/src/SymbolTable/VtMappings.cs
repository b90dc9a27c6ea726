using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Vt.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;

namespace Miberia.Vt.SymbolTable
{
    /// <summary>
    /// Extends the ANSI type groups with Vertica types that ANSI SQL does not define.
    /// </summary>
    public class VtMappings : AnsiMappings
    {
        public VtMappings()
        {
        }
        /// <summary>
        /// Float and Float8 are added to the ANSI numeric set, so code that checks numeric types
        /// accepts them as well.
        /// </summary>
        protected override void UpdateNumericTypes()
        {
            // These types are specific to Vertica and are not ANSI SQL defined
            NumericTypes.Add(SqlType.Float);
            NumericTypes.Add(SqlType.Float8);
        }

        /// <summary>
        /// TimestampTZ joins both the datetime group and the timestamp family, so checks on either
        /// group accept it.
        /// </summary>
        protected override void UpdateDateTimeTypes()
        {
            // These types are specific to Vertica and are not ANSI SQL defined.
            DatetimeTypes.Add(SqlType.Timestamptz);
            TimestampFamilyTypes.Add(SqlType.Timestamptz);
        }
    }
}
