using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Collects every reference to any code element both for Td script and Sql.
    /// </summary>
    public class DynamicTdTransformationHelper:
        DynamicSqlTransformationHelper<CollectDynamicTdInfoContext>
    {

    }
}
