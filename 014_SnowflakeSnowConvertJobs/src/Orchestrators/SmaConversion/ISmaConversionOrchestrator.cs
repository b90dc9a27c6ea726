/*
 * SMA conversion orchestrator: the generic job contract for SMA options, results and state, plus a
 * validation step that returns a code-descriptor status.
 */
using Miberia.Common.ElectronCGIAdapter;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Orchestrators.SmaConversion.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.SmaConversion;

public interface ISmaConversionOrchestrator
    : IJobOrchestrator<SmaConversionOptions, SmaConversionResult, SmaConversionStateData>
{
    StatusDto ValidateAndGetCodeDescriptor(SmaConversionOptions options);
}
