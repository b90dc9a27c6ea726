using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.Vt.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
    }
}
