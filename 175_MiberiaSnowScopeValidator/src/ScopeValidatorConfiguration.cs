/*
 * Reads the input path, reports path, encoding and source language once, at construction, and
 * exposes them unchanged. The encoding stays a decimal code page string because the handler both
 * compares it as text with a detected code page and parses it as a number.
 */
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Snow.Configuration;

namespace Miberia.Snow.ScopeValidator;

public class ScopeValidatorConfiguration
{
    private const string EncodingString = "Encoding";
    private const string Default = "DEFAULT";

    public ScopeValidatorConfiguration(WorkerExecutionParameters workerExecutionParameters, SnowConfiguration snowConfiguration)
    {
        InputPath = GetInputPath(workerExecutionParameters);
        ReportsPath = GetReportsPath(workerExecutionParameters);
        Encoding = GetEncoding(workerExecutionParameters);
        SourceLanguage = GetSourceLanguage(snowConfiguration);
    }
    public string InputPath { get; }
    public string ReportsPath { get; }
    public string Encoding { get; }
    public string SourceLanguage { get; }

    private string GetInputPath(WorkerExecutionParameters workerExecutionParameters) => workerExecutionParameters.InputPath;

    private string GetReportsPath(WorkerExecutionParameters workerExecutionParameters) => workerExecutionParameters.ReportsPath;

    private string GetEncoding(WorkerExecutionParameters workerExecutionParameters)
    {
        workerExecutionParameters.AdditionalParameters.TryGetValue(EncodingString, out var encoding);
        encoding ??= Default;
        // A missing Encoding key or the exact text DEFAULT becomes "65001". Any other value passes
        // through, including "default" since Equals is ordinal, so "1252" stays "1252".
        encoding = encoding.Equals(Default) ? 65001.ToString() : encoding;
        return encoding;
    }
    private string GetSourceLanguage(SnowConfiguration snowConfiguration) => snowConfiguration.SourceLanguage;
}
