/*
 * Holds an output path and a file-level assessment builder, both set at construction and read-only
 * afterwards.
 */
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt;

public class OrchestrationConverterContext
{
    public OrchestrationConverterContext(
        string outputPath,
        IEtlAssessmentBuilderForFile assessmentBuilderForFile)
    {
        OutputPath = outputPath;
        AssessmentBuilderForFile = assessmentBuilderForFile;
    }

    public string OutputPath { get; }

    public IEtlAssessmentBuilderForFile AssessmentBuilderForFile { get; }
}
