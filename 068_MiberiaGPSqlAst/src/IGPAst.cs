using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.GP.Sql.Ast
{
    /// <summary>
    /// An interface that marks all Greenplum nodes.
    /// </summary>
    public interface IGPAst: ISql
    {
    }
}
