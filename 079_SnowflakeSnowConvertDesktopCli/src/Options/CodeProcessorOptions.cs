/*
 * Run options: input and output paths, which stay empty strings until set, plus an assessment flag
 * that defaults to false.
 */
namespace Snowflake.SnowConvertDesktop.Cli.Options;

public class CodeProcessorOptions
{
    public string InputPath { get; set; } = string.Empty;

    public bool IsAssessment { get; set; }

    public string OutputPath { get; set; } = string.Empty;
}
