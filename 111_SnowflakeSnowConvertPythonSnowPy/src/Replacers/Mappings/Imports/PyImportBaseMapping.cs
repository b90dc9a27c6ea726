using SC = Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;
using System;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Mappings.Imports;

/// <summary>
/// Only provides some common utility methods. Does not provide an Export annotation
/// </summary>
/// <typeparam name="T">Type of import compound</typeparam>
public abstract class PyImportBaseMapping<T> : PyMappingBase<T, PyImport> where T : PyImport
{
    public override int Priority => 1;

    /// <summary>
    /// Shouldn't be here, instead, it should be in the PyMappingBase,
    /// but moving it had an impact on the mapping mechanism that has not yet been explained
    /// </summary>
    internal bool ShouldTransform(T node, IPySclReplacerContext context) => base.ShouldTransform(node, context);

    protected override IMapping[] GetMatchingMappings(T node, IPySclReplacerContext ctx)
    {
        var symbols = GetSymbols(node, ctx)
            .Where(x => x is not null)
            .ToArray();

        // Symbols with no mapping produce null and are removed, so the result may be empty.
        var mappings = symbols
            .Select(s => RuleMappings.GetMappingValue(s?.FullName))
            .Where(x => x is not null)
            .ToArray();

        // With the pandas conversion active, pandas and modin.pandas imports also trigger the
        // modin plugin import; otherwise pandas mappings are dropped so those imports stay
        // untouched.
        if (SC.EnablePandasConversionManager.IsActive)
        {
            // Matches "pandas" itself or its submodules, but not other names that merely start
            // with "pandas".
            bool containsPandasImport = mappings.Any(map => map.SourceFullName.StartsWith("pandas.") ||
                map.SourceFullName.Equals("pandas"));
            // Modin is checked on the symbol name rather than on a mapping, so the plugin import
            // is added even when no mapping exists for it.
            bool containsModinPandasImport = symbols.Any(symbol =>
                symbol.Name.Equals("modin.pandas") ||
                symbol.Name.StartsWith("modin.pandas."));

            if (containsPandasImport || containsModinPandasImport)
            {
                PyReplacerUtils.AddSnowparkModinPluginImport(ctx);
            }
        }
        else
        {
            mappings = mappings.Where(x =>
                !x.SourceFullName.StartsWith("pandas.") &&
                !x.SourceFullName.Equals("pandas")).ToArray();
        }

        return mappings;
    }

    /// <summary>
    /// Shouldn't be here, instead, it should be in the PyMappingBase,
    /// but moving it had an impact on the mapping mechanism that has not yet been explained
    /// </summary>
    /// <param name="node"></param>
    /// <param name="ctx"></param>
    /// <returns></returns>
    internal IMapping[] GetMatchingMappingsPublic(T node, IPySclReplacerContext ctx) => GetMatchingMappings(node, ctx);

    protected override IMapping GetMatchingMapping(T node, IPySclReplacerContext ctx)
    {
        var symbols = GetMatchingMappings(node, ctx);
        return symbols.FirstOrDefault();
    }

    protected override IPySymbol[] GetSymbols<T1>(T1 node, IPySclReplacerContext ctx)
    {
        IPySymbol[] symbols;

        const string DOT_ALL_TOKEN = ".*";
        var nodeNames = node.GetNames().First();
        // For "from x import *" the trailing ".*" is cut off and the module itself is resolved, as
        // "a.b.*" resolves "a.b".
        if (nodeNames.EndsWith(DOT_ALL_TOKEN))
        {
            var testSymbol = nodeNames[..^DOT_ALL_TOKEN.Length];
            symbols = [ctx.PySymbolResolver.GetSymbol(testSymbol)];
        }
        else
        {
            symbols = ctx.PySymbolResolver.GetSymbols(node);
        }

        // A wildcard lookup can yield a null symbol, so nulls are removed here as well.
        return symbols.Where(x => x is not null).ToArray();
    }
}
