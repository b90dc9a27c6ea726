/*
 * Declares a check of whether a named cursor percent-boolean attribute is supported.
 */
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    public interface IOraNamedCursorPercentBooleanUtils
    {
        bool IsNamedCursorPercentBooleanSupported(OraPlNamedCursorPercentBoolean cursorPercentBoolean);
    }
}
