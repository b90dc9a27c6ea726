/*
 * Rewrites Python function calls by resolving the called symbol, looking its full name up in the
 * rule mappings, and renaming the call to the mapped target. GetMatchingMapping picks the rule,
 * and Transform then copies the call with only its name replaced.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Mappings.Functions;

[PartNotDiscoverable]
[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class PyFuncCallMapping : PyMappingBase<PyFuncCall, PyFuncCall>
{
    public override int Priority => 1;

    protected internal override bool Transform(IMapping[] matchingMappings, PyFuncCall node, IPySclReplacerContext ctx, out PyFuncCall result)
    {
        var mapping = matchingMappings.FirstOrDefault();
        var replacementName = co.Name(mapping.TargetSimpleName);
        result = node.Copy(replacementName);
        return true;
    }

    protected override IMapping GetMatchingMapping(PyFuncCall node, IPySclReplacerContext ctx)
    {
        // The first PyPrimary in the parent chain is passed as context for resolving the call's
        // symbol. A symbol that does not resolve makes the lookup use a null name.
        var previousPyPrimary = ctx.Parents.OfType<PyPrimary>().FirstOrDefault();
        var funcCallSymbol = ctx.PySymbolResolver.GetSymbolWithParent(node, previousPyPrimary);

        return RuleMappings.GetMappingValue(funcCallSymbol?.FullName);
    }
}
