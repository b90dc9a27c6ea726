/*
 * Flags an item as holding PolyBase external objects when a statement creates an external data
 * source, or creates an external table whose WITH options name a data source. The flag goes on the
 * root of the item's origin, so one such statement marks the whole tree; nothing is marked when
 * the item, its origin or the root is missing.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlPolyBaseExternalObjectPreprocess : BaseSearchAstDelegate<TSqlsStat, TSqlPreProcessContext>
{
    protected override void Visit(TSqlsStat node, TSqlPreProcessContext context)
    {
        if (!IsPolyBaseDeclaration(node.Statement))
        {
            return;
        }

        if (context.ItemInstance?.Origin?.Root is { } root)
        {
            TSqlDecorations.MarkAsContainingPolyBaseExternalObject(root, context.ItemInstance);
        }
    }

    /// <summary>
    /// An external table counts only when one of its WITH option lists holds a data source option;
    /// other statements never count.
    /// </summary>
    private static bool IsPolyBaseDeclaration(IScriptTopLevelElement statement) => statement switch
    {
        TSqlCreateExternalDataSource => true,
        SqlCreateExternalTable { CreateTableOptions: var options }
            => options.OfType<TSqlWithTableOption>()
                .Any(withOption => withOption.TableOption.Any(option => option is TSqlTableOptionDataSource)),
        _ => false
    };
}
