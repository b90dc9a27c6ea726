/*
 * Parses ANSI interval literal text for BQ. A qualifier that starts at MONTH and has an end field
 * goes to position-based extraction, and every other qualifier goes to the base ANSI handling.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Sql = Miberia.AnsiSql.AST.SqlEmit;
namespace Miberia.Snow.BQToSnow
{
    public class BQIntervalLiteralProcessor: SqlIntervalLiteralProcessor
    {
        protected override void ExtractValuesFromAnsiInterval(string literal, SqlIntervalQualifier qualifier, SqlIntervalFieldValues fieldValues)
        {
            (IntervalField startField, IntervalField endField) = QualifierAnalyzer.GetIntervalQualifierFields(qualifier);
            // A MONTH-only qualifier, with no end field, still takes the base path.
            if (startField == IntervalField.Month && endField != IntervalField.None)
            {
                ExtractValuesByPosition(literal, startField, fieldValues);
                return;
            }
            // Defaults to ANSI interval processing
            base.ExtractValuesFromAnsiInterval(literal, qualifier, fieldValues);
        }
    }
}
