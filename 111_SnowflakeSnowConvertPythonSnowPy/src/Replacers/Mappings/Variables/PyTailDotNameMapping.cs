/*
 * Swaps the trailing .name member of a dotted expression for the target name of a rule mapping
 * found through the member's resolved symbol. GetMatchingMapping resolves the member together with
 * the first PyPrimary in ctx.Parents. Transform copies the tail and its DotName around a name
 * built from the first mapping's target simple name.
 */
namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Mappings.Variables
{
    using Snowflake.SnowConvert.Python.AST;

    using Snowflake.SnowConvert.Python.SymbolTable;
    using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
    using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;

    using System.ComponentModel.Composition;
    using System.Linq;
    using Zenletia.Common.Tools.Composition;
    using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;

    [PartNotDiscoverable]
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class PyTailDotNameMapping : PyMappingBase<PyTailDotName, PyTailDotName>
    {
        public override int Priority => 1;

        protected internal override bool Transform(IMapping[] matchingMappings, PyTailDotName node, IPySclReplacerContext ctx, out PyTailDotName result)
        {
            var mapping = matchingMappings.FirstOrDefault();
            var nameNode = co.Name(mapping.TargetSimpleName);

            result = node.Copy(null, node.DotName.Copy(null, nameNode));

            return true;
        }
        
        protected override IMapping GetMatchingMapping(PyTailDotName node, IPySclReplacerContext ctx)
        {
            // With no PyPrimary among the parents, null is passed as the parent.
            var primaryNode = ctx.Parents.OfType<PyPrimary>().FirstOrDefault();
            var symbol = ctx.PySymbolResolver.GetSymbolWithParent(node, primaryNode);

            // Unlike the bare-name mapping, no check is made that the written name matches the
            // symbol's last segment.
            return RuleMappings.GetMappingValue(symbol?.FullName);
        }
    }
}
