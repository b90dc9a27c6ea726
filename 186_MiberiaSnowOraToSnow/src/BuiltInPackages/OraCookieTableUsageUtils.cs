/*
 * Helpers shared by both custom-type replacers for cookie tables. One recognises expressions whose
 * resolved type is the cookie table; the other builds the Snow Script zero-based array access that
 * replaces an indexed element. The type check is case-insensitive and accepts the name with or
 * without the SYS. schema prefix.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.SymbolTable;

namespace Miberia.Snow.OraToSnow.BuiltInPackages
{
    internal static class OraCookieTableUsageUtils
    {
        internal const string CookieTableTypeName = "UTL_HTTP.COOKIE_TABLE";

        private static readonly SqlEmit Sql = SqlEmit.Instance;

        private const string SysSchema = "SYS.";

        internal static bool IsCookieTableTyped(SqlExpr? expr, OraToSnowContext ctx)
        {
            // A null expression or an unresolvable type is never treated as a cookie table.
            if (expr is null)
                return false;
            var t = OraTypeSolver.Instance.GetType(expr, key => ctx.SymbolResolver.GetSymbol(key));
            if (t is null)
                return false;
            // User-defined types are compared by CustomType and other types by Name; for example,
            // sys.utl_http.cookie_table strips to utl_http.cookie_table and matches.
            var typeName = (t as SqlUserDefinedSymbolType)?.CustomType ?? t.Name ?? string.Empty;
            var stripped = typeName.StartsWith(SysSchema, System.StringComparison.OrdinalIgnoreCase)
                ? typeName.Substring(SysSchema.Length)
                : typeName;
            return string.Equals(stripped, CookieTableTypeName, System.StringComparison.OrdinalIgnoreCase);
        }

        internal static SqlExpr BuildZeroBasedArrayAccess(SqlExpr collectionName, SqlExpr argumentExpr)
        {
            // A bare variable index is emitted as a host parameter name, while other expressions
            // are kept; for example, index i becomes host i minus 1, and a literal 3 becomes 3 -
            // 1.
            var idx = argumentExpr is SqlSingleNameExpr ? Sql.HostParameterName(argumentExpr) : argumentExpr;
            // Oracle collections are 1-based and the target array is 0-based, so the
            // index is shifted down by one.
            var zeroBasedIdx = Sql.Minus(idx, Sql.SignedNumericLiteral(1));
            // The whole array access is also wrapped as a host parameter name, so the collection
            // reference is emitted the same way as a variable index.
            return Sql.HostParameterName(Sql.ArrayAccess(collectionName, Sql.DimsExpr(zeroBasedIdx)));
        }
    }
}
