/*
 * Rewrites STRUCT(...) calls into OBJECT_CONSTRUCT. Each positional argument is preceded by a
 * generated key literal. The original node is marked as a Direct migration for the current item.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Hv.SymbolTable;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.SymbolTable;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;

namespace Miberia.Snow.HvToSnow;

#region HvStructFunctionReplacer
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
public class HvStructFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, HvToSnowContext>
{
    private const string COL_PREFIX = "col";
    /// <summary>
    /// Key that ties this replacer to functions named STRUCT.
    /// </summary>
    protected override object SelectionKey => "STRUCT";

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
    {
        ((SqlFunctionExpr)ctx.OriginalNode).SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Direct);
        var functionName = Sql.SingleNameExpr(Sql.Ident("OBJECT_CONSTRUCT"));
        var newArguments = new List<SqlArgumentBase>();
        // The counter starts at 1 and goes up by one per argument, so STRUCT(a, b) becomes
        // OBJECT_CONSTRUCT('col1', a, 'col2', b). An empty STRUCT() yields OBJECT_CONSTRUCT() with
        // no arguments.
        var colIndex = 1;
        foreach (var argument in node.ArgumentList.Arguments)
        {
            newArguments.Add(Sql.Argument(Sql.LiteralExpr(Sql.Literal($"{COL_PREFIX}{colIndex++}"))));
            newArguments.Add(argument);
        }
        var newArgList = Sql.ArgumentList(newArguments);
        // Copy keeps the rest of the original call and swaps in only the new function name and
        // argument list.
        return node.Copy(functionName, newArgList, ctx);
    }
}
#endregion
