/*
 * Adds the general interval aliases a and ka, which name the JulianYear and JulianKiloYear units
 * that VtIntervalLiteralProcessor converts to days.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.VtToSnow
{
    public class VtIntervalUnitAliasMapper : SqlIntervalUnitAliasMapper
    {
        public VtIntervalUnitAliasMapper()
        {
            GeneralIntervalAliases["a"] = "JulianYear";
            GeneralIntervalAliases["ka"] = "JulianKiloYear";
        }
    }
}
