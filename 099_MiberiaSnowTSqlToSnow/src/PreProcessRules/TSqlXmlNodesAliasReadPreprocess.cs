/*
 * Marks a `.value` method call as a read of a `.nodes()` alias column when its receiver resolves,
 * through the symbol key factory and the enclosing parents, to a column declared in the alias
 * scope.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.XML;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlXmlNodesAliasReadPreprocess
    : BaseSearchAstDelegate<SqlFunctionExpr, TSqlPreProcessContext>
{
    protected override void Visit(SqlFunctionExpr node, TSqlPreProcessContext ctx)
    {
        // Only calls shaped like receiver.value(...) go on, and the method name match ignores
        // case.
        if (node.Name is not TSqlQualifiedNameExpr nameExpr
            || !nameExpr.Right.Name.Text.Equals("value", StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        // Without a symbol resolver and key factory the receiver cannot be resolved, so the call
        // stays undecorated.
        if (ctx.SymbolResolver?.KeyFactory is not { } keyFactory)
        {
            return;
        }

        if (TSqlXmlNodesAliasScope.DeclaresColumn(
            nameExpr.Left,
            ctx.GetParents(),
            keyFactory,
            ctx.ItemInstance))
        {
            TSqlXmlShredDecorations.SetXmlNodesAliasColumnRead(node, ctx.ItemInstance);
        }
    }
}
