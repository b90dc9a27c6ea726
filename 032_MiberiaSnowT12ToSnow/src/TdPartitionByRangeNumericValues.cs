/*
 * A plain data holder for three signed numeric literals: a range's start, end and increment.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    public class TdPartitionByRangeNumericValues
    {
        public SqlSignedNumericLiteral Start { get; set; }
        public SqlSignedNumericLiteral End { get; set; }
        public SqlSignedNumericLiteral Increment { get; set; }
    }
}
