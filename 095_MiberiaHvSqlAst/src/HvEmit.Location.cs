/*
 * Builds a LOCATION clause from the ANSI LOCATION keyword, made by SqlEmit with the caller's
 * comments, and a path expression passed as given; CreateLocation only calls the constructor.
 * SetUnsetLocation builds its own LOCATION keyword rather than using this node.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvLocation Location(SqlExpr path, Comments comments = default)
        {
            return CreateLocation
            (
                location: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Location, comments),
                path: path
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvLocation CreateLocation(SqlKeyword location, SqlExpr path)
        {
            return new HvLocation
            (
                location: location,
                path: path
            );
        }
    }
}
