/*
 * Records Scala string interpolations in the usages inventory; of all SclSingleExpr nodes only
 * SclInterpolation is handled, and every other kind is passed over. An interpolation is matched to
 * a member of the scala.StringContext symbol through a call signature built from the
 * interpolator's prefix.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Snowflake.Common.SymbolTable;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using SearchState = Zenletia.Common.Tools.SearchState;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Collectors.Literals;

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class SclSingleExprLiteralCollector : SclCollectorBase<SclSingleExpr>
{
    protected static readonly object LockObj = new();

    protected override void Collect(SclSingleExpr node, IPySclCollectorContext ctx)
    {
        switch (node)
        {
            case SclInterpolation interpolationNode:
                IsInterpolation(interpolationNode, ctx);
                break;
        }
    }

    private string GetFunctionSignature(string functionName, params string[] argTypes)
    {
        // Null argument types become "_", so a missing type still fills its slot in the signature.
        var parsedArgTypes = argTypes.Select(type => type ?? "_").ToArray();
        var argsSignature = string.Join(",", parsedArgTypes);
        return $"{functionName}({argsSignature})";
    }

    private void IsInterpolation(SclInterpolation node, IPySclCollectorContext ctx)
    {
        // The interpolator is the text before the first quote: s"x=$x" gives "s", and the
        // signature becomes "s(_Seq*[scala.Any])".
        var symbolName = node.IPString.Text.Split('"')[0];
        string[] parameters = ["_Seq*[scala.Any]"];
        var signature = GetFunctionSignature(symbolName, parameters);
        // Symbol ends up null if scala.StringContext is not found, is not a scope symbol, has no
        // member with that signature, or that member is not an ISclSymbolWithType.
        var symbol = (ctx.SclSymbolResolver.GetSymbol("scala.StringContext") as ISclScopeSymbol)?.GetSymbol(signature)
            as ISclSymbolWithType;
        AddSymbolToInventory(ctx, symbol, node, "Interpolation String Reference");
    }
}
