// Added: NzsSqlType (the SqlType values of the Netezza national character types that 116's data-type replacers
// map) is used by the first commit but not held by it; the values are the Ansi SqlType members of those types.
using Miberia.AnsiSql.AST;

namespace Miberia.Netezza.Sql.Ast
{
    public static class NzsSqlType
    {
        public const SqlType Nvarchar = SqlType.NVarchar;
        public const SqlType Nvarchar2 = SqlType.NVarChar2;
    }
}
