/*
 * Replaces each SqlAscOrDescIndexColumnItem with a bare column name element built from the item's
 * column name, so any ascending or descending ordering is dropped. It is registered for both the
 * TSql->Snow and Sy->Snow passes.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Tables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlAscOrDescColumnItemReplacer : TSqlSingleReplaceAstDelegate<SqlAscOrDescIndexColumnItem, SqlColumnNameElement, TSqlToSnowContext>
{
    protected override SqlColumnNameElement NewNode(SqlAscOrDescIndexColumnItem node, TSqlToSnowContext ctx)
    {
        return Sql.ColumnNameElement(node.ColumnName);
    }
}
