using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public partial class SfComputedColumnDefinition : SqlTableElement, ISfAst
    {

    }
}
