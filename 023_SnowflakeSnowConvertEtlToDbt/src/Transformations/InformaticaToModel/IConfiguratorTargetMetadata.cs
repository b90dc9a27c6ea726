/*
 * Flags Snowflake Scripting support for a configurator target, annotated default false.
 */
using System.ComponentModel;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

public interface IConfiguratorTargetMetadata
{
    [DefaultValue(false)]
    bool SupportsSnowflakeScripting { get; }
}
