/*
 * Contract for two yes/no checks on a transformation, given the conversion context and
 * reusable-transformation tracker: whether to generate a reusable macro and whether to report
 * duplication.
 */
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

public interface IReusableMacroPolicy
{
    bool ShouldGenerateReusableMacro(
        Transformation transformation,
        IEtlIrToDbtContext context,
        IInfPcReusableTransformationTracker tracker);

    bool ShouldReportReusableDuplication(
        Transformation transformation,
        IEtlIrToDbtContext context,
        IInfPcReusableTransformationTracker tracker);
}
