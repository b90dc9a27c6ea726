/*
 * Declares a delegate contract that adds a settable set of rule mappings to the two delegate
 * interfaces it extends.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;

namespace Snowflake.SparkCommon.MappingLoader.Delegate
{
    public interface IMapDelegateRule : IExtensibleAstDelegate, IWellKnownDelegate
    {
        IMappings RuleMappings { get; set; }
    }
}
