/*
 * Builds a start option holding only the ANSI GLOBAL keyword, made by SqlEmit with the caller's
 * comments; CreateGlobalStartOption passes it to the constructor unchanged.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvGlobalStartOption GlobalStartOption(Comments comments = default)
        {
            return CreateGlobalStartOption
            (
                global: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Global, comments)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvGlobalStartOption CreateGlobalStartOption(SqlKeyword global)
        {
            return new HvGlobalStartOption(global);
        }
    }
}
