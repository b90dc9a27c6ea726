/*
 * Swaps a plain name for the target name of a rule mapping found through the name's resolved
 * symbol. GetMatchingMapping looks up the symbol's full name, but only when the name as written
 * equals the last dotted segment of that full name. Transform builds the result from the first
 * matching mapping's target simple name.
 */
namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Mappings.Variables
{
    using Snowflake.SnowConvert.Python.AST;
    using System.ComponentModel.Composition;
    using System.Linq;

    using Snowflake.SnowConvert.Python.SymbolTable;
    using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
    using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;

    using Zenletia.Common.Tools.Composition;
    using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;

    [PartNotDiscoverable]
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class PyAtomNameMapping : PyMappingBase<PyAtomName, PyAtomName>
    {
        public override int Priority => 1;

        protected internal override bool Transform(IMapping[] matchingMappings, PyAtomName node, IPySclReplacerContext ctx, out PyAtomName result)
        {
            var mapping = matchingMappings.FirstOrDefault();
            var nameNode = co.Name(mapping.TargetSimpleName);

            result = node.Copy(nameNode);

            return true;
        }
        
        protected override IMapping GetMatchingMapping(PyAtomName node, IPySclReplacerContext ctx)
        {
            var symbol = ctx.PySymbolResolver.GetSymbol(node);
            
            // For example, a name written as col whose symbol is pyspark.sql.functions.col matches
            // on "col" and is looked up. A name that differs from the symbol's last segment
            // returns null and stays unmapped.
            if (node.GetName() == symbol?.FullName.Split('.').LastOrDefault())
            {
                return RuleMappings.GetMappingValue(symbol?.FullName);
            }
            
            return null;
        }
    }
}
