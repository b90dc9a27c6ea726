using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using System.Linq;

namespace Miberia.Snow.OraToSnow;

public static class OraFetchBulkCollectExtensions
{
    /// <summary>
    /// Determines whether all targets are named expressions that can be rendered generically.
    /// False indicates NULL placeholders or other argument forms.
    /// </summary>
    public static bool HasOnlyNamedTargets(this OraFetchBulkCollect bulkCollect)
    {
        // An empty target list counts as all named.
        return bulkCollect.BulkCollect.Arguments.All(argument =>
        {
            return argument is OraPlBulkCollectionItem bulkArgument
                && bulkArgument.Item.Value is ISqlName;
        });
    }
}
