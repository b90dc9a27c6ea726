using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Seeds <see cref="TargetTransformation"/> database/collection bindings from the
/// Informatica target instance defaults before any workflow-level connection override
/// has been applied.
/// </summary>
public interface IInfPcTargetTableDefaultBinder
{
    /// <summary>
    /// This must run before any workflow-level connection override is applied, or the defaults will
    /// overwrite the override.
    /// </summary>
    void BindTableDefaults(
        TargetTransformation target,
        InfPcInstanceElement instance,
        InformaticaProjectionContext projectionContext);
}
