using Zenletia.Common.AST;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Context;

/// <summary>
/// Context for Informatica PowerCenter orchestration conversion (.rep).
/// Carries information for additional units that will be generated later around mapping procedure statements.
/// </summary>
public interface IInfPcOrchestrationConversionContext : IOrchestrationConversionContext
{
    /// <summary>
    /// Units placed around the mapping procedure statements; filled during conversion and read when
    /// those additional units are generated.
    /// </summary>
    ICollection<ISnowflakeEtlOrchestrationUnit> MappingProcedureUnits { get; }
}
