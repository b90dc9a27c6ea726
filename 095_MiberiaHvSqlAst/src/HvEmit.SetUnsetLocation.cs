/*
 * Builds a set-or-unset LOCATION node from the keyword made by SetUnsetKeyword, the ANSI LOCATION
 * keyword made here by SqlEmit with the caller's comments, and the location expression. The
 * LOCATION keyword is created directly rather than through the Location factory, and
 * CreateSetUnsetLocation only calls the constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvSetUnsetLocation SetUnsetLocation(HvSetUnsetKeyword setUnset, SqlExpr locationExpr, Comments comments = default)
        {
            return CreateSetUnsetLocation
            (
                setUnset: setUnset,
                location: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Location, comments),
                locationExpr: locationExpr
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvSetUnsetLocation CreateSetUnsetLocation(HvSetUnsetKeyword setUnset, SqlKeyword location, SqlExpr locationExpr)
        {
            return new HvSetUnsetLocation
            (
                setUnset: setUnset,
                location: location,
                locationExpr: locationExpr
            );
        }
    }
}
