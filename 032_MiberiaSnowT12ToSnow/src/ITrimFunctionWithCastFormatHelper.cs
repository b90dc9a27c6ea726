/*
 * Returns an int for a SqlTrimFunction through CalculateLeftPadLength.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    public interface ITrimFunctionWithCastFormatHelper
    {
        int CalculateLeftPadLength(SqlTrimFunction trimFunction);
    }
}
