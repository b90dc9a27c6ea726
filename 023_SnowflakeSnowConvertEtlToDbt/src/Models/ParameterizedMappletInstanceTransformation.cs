using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// Keyed by mapplet input port name; one binding per port.
/// </summary>
public class ParameterizedMappletInstanceTransformation : MappletInstanceTransformation
{
    /// <summary>
    /// One entry per mapplet input port.
    /// </summary>
    public Dictionary<string, MacroInputBinding> InputBindings { get; set; }
     = new Dictionary<string, MacroInputBinding>();
}
