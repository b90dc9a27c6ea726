/*
 * Builds the node for AT followed by a time-zone value node.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    //Partial AST grammar
    
    //AtTimeZone:TdNode:
    //    At! AtTimeZoneValue;

    public partial class TdEmit : Emit
    {
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdAtTimeZone AtTimeZone(TdAtTimeZoneValue atTimeZoneValue, Comments comments = default)
        {
            // Only the AT keyword is created, from the AnsiSql set with the caller's comments. The
            // value node is required and is passed through unchanged.
            return CreateAtTimeZone(
                 SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.At,comments),
                 atTimeZoneValue
            );
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAtTimeZone CreateAtTimeZone(SqlKeyword at, TdAtTimeZoneValue atTimeZoneValue)
        {
            return new TdAtTimeZone(at,atTimeZoneValue);
        }
    }
}
