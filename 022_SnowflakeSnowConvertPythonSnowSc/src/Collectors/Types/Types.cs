/*
 * Adds type references found during the Scala walk to the usages inventory. SclPatDefCollector and
 * SclVarDefCollector ask the resolver for the type of the definition's expression. The two
 * simple-type collectors instead look a symbol up by the node's name. All of them pass the result
 * to AddSymbolToInventory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Snowflake.Common.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Utils;
using SearchState = Zenletia.Common.Tools.SearchState;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Collectors.Types;

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class SclPatDefCollector : SclCollectorBase<SclPatDef>
{
    protected override void Collect(SclPatDef node, IPySclCollectorContext ctx)
    {
        var symbol = ctx.SclSymbolResolver.ResolveType(node.Expr);
        AddSymbolToInventory(ctx, symbol, node, "Type Reference");
        // Each SclPatDef visit replaces ctx.JoinsList with a new empty list, dropping whatever
        // joins were gathered before it.
        ctx.JoinsList = new List<Join>();
    }
}

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class SclSimpleTypeStableIdCollector : SclCollectorBase<SclSimpleTypeStableId>
{
    protected override void Collect(SclSimpleTypeStableId node, IPySclCollectorContext ctx)
    {
        var name = node.GetName();
        var symbol = ctx.SclSymbolResolver.GetSymbol(name);
        // Unresolved names are skipped. For the rest, the entry's kind comes from the symbol
        // rather than being fixed, and the name is passed as written.
        if (symbol is not null)
        {
            var kind = EntityKindConstants.GetKind(symbol);
            AddSymbolToInventory(ctx, symbol, node, kind, name);
        }
    }
}

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class SclSimpleTypeTypeArgsCollector : SclCollectorBase<SclSimpleTypeTypeArgs>
{
    protected override void Collect(SclSimpleTypeTypeArgs node, IPySclCollectorContext ctx)
    {
        // Unlike the stable-id collector, this passes the lookup result on without a null check,
        // under the fixed kind "Type Reference".
        var symbol = ctx.SclSymbolResolver.GetSymbol(node.GetName());
        AddSymbolToInventory(ctx, symbol, node, "Type Reference");
    }
}

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class SclVarDefCollector : SclCollectorBase<SclVarDef>
{
    protected override void Collect(SclVarDef node, IPySclCollectorContext ctx)
    {
        // Works like SclPatDefCollector, except that JoinsList is left untouched.
        var symbol = ctx.SclSymbolResolver.ResolveType(node.GetExpression());
        AddSymbolToInventory(ctx, symbol, node, "Type Reference");
    }
}
