/*
 * Builds IGNORE PROTECTION from an ANSI IGNORE keyword and a dialect PROTECTION keyword, both with
 * the same comments. DropPartition takes the node as its optional ignoreProtection, and the
 * internal Create method only calls the constructor.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvIgnoreProtection IgnoreProtection(Comments comments = default)
        {
            return CreateIgnoreProtection
            (
                ignore: SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Ignore, comments),
                protection: Instance.Keyword(Ast.Keyword.Protection, comments)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvIgnoreProtection CreateIgnoreProtection(SqlKeyword ignore, HvKeyword protection)
        {
            return new HvIgnoreProtection(ignore, protection);
        }
    }
}
