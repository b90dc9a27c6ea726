/*
 * Checks whether a named cursor's keyword is one of the supported attributes, found or notfound.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

[Export(typeof(IOraNamedCursorPercentBooleanUtils))]
public class OraNamedCursorPercentBooleanUtils : IOraNamedCursorPercentBooleanUtils
{
    private readonly List<string> supportedCursorPercentBooleans = new() { "notfound", "found" };

    public bool IsNamedCursorPercentBooleanSupported(OraPlNamedCursorPercentBoolean cursorPercentBoolean)
    {
        // The keyword is lowercased first, so its case in the source does not matter.
        return supportedCursorPercentBooleans.Contains(cursorPercentBoolean.Keyword.Text.ToLower());
    }
}
