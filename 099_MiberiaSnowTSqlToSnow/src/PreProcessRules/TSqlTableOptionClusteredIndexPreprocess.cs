/*
 * Records a table's clustered-index columns as cluster-by columns on the enclosing CREATE TABLE.
 * Names keep their original spelling and index order. Nothing is recorded when the index lists no
 * columns.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlTableOptionClusteredIndexPreprocess :
        BaseSearchAstDelegate<TSqlTableOptionClusteredIndex, TSqlPreProcessContext>
{
    protected override void Visit(TSqlTableOptionClusteredIndex node, TSqlPreProcessContext ctx)
    {
        // The decoration goes on the first SqlCreateTable among the parents, not on the option
        // node.
        var table = ctx.GetParents().FirstOfType<SqlCreateTable>(ctx);
        var orderingColumns = GetElementList(node.TableIndexSequence.ToList());
        if (orderingColumns.Count > 0)
        {
            TSqlDecorations.SetColumnsWithClusterBy(table, orderingColumns, ctx.ItemInstance);
        }
    }

    /// <summary>
    /// Order and duplicates are kept as listed, e.g. columns (B, A) give ["B", "A"].
    /// </summary>
    private List<string> GetElementList(List<SqlColumnNameElement> nameElements)
    {
        var orderList = new List<string>();
        foreach (var element in nameElements)
        {
            var elementName = element.ColumnName.GetName(NameFormat.Original);
            orderList.Add(elementName);
        }

        return orderList;
    }
}
