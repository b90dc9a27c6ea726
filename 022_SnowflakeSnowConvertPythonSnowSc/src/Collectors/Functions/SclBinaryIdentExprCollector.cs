/*
 * Records each binary operator use in the Scala tree as an "Operator Reference" inventory entry.
 * Collect takes the operator's name from the node, asks the shared symbol resolver for the node's
 * symbol, and hands both to AddSymbolToInventory.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Snowflake.Common.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using SearchState = Zenletia.Common.Tools.SearchState;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Collectors.Functions;

/// <summary>
/// The Export attribute lets MEF composition load this collector among the "UsagesInventory" AST
/// delegates.
/// </summary>
[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class SclBinaryIdentExprCollector : SclCollectorBase<SclBinaryIdentExpr>
{
    protected override void Collect(SclBinaryIdentExpr node, IPySclCollectorContext ctx)
    {
        var operatorName = node.GetName();
        var symbol = ctx.SclSymbolResolver.GetSymbol(node);
        AddSymbolToInventory(ctx, symbol, node, "Operator Reference", operatorName);
    }
}
