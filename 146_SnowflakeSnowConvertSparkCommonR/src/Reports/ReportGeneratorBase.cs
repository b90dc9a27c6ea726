/*
 * Base for report generators: subclasses supply a template file name and implement
 * GenerateReportContent. They can load templates through two helpers that resolve paths against
 * the directory of the executing assembly. Both helpers log failures and return an empty string
 * instead of throwing, so callers must test for empty content.
 */
using System.Reflection;
using Microsoft.Extensions.Logging;
namespace Snowflake.SnowConvert.SparkCommon.Reports.Reports;

using System;
using System.IO;

/// <summary>
/// Abstract base class for generating reports.
/// </summary>
public abstract class ReportGeneratorBase
{
    private ILogger? Logger { get; }

    protected ReportGeneratorBase(ILogger? logger)
    {
        Logger = logger;
    }

    public abstract string ReportTemplateFileName { get; }

    /// <summary>
    /// Resolves the path under the assembly directory and reads it with DocxReportUtils.ReadFile;
    /// any exception becomes an empty string.
    /// </summary>
    protected string GetDocxTemplateContent(string templateDirectoryPath)
    {
        try
        {
            var docxContent = DocxReportUtils.ReadFile(Path.Combine(GetExecutionDirectory(), templateDirectoryPath));
            return docxContent;
        }
        catch (Exception ex)
        {
            var message = $"Error reading template content.\nError message: {ex.Message}";
            Logger?.LogError(ex, message);
            return string.Empty;
        }
    }

    /// <summary>
    /// Reads the whole file as text, e.g. "Templates/x.json" resolves to that path under the
    /// assembly directory; any read failure is logged and yields string.Empty.
    /// </summary>
    protected string ReadFileFromSource(string filePath)
    {
        try
        {
            var source = File.ReadAllText(Path.Combine(GetExecutionDirectory(), filePath));
            return source;
        }
        catch (Exception ex)
        {
            var message = $"Error reading the report template file.\nError message: {ex.Message}";
            Logger?.LogError(ex, message);
            return string.Empty;
        }
    }

    /// <summary>
    /// Returns the folder holding the executing assembly, or string.Empty on failure. Path.Combine
    /// with an empty first part leaves the relative path unchanged, so a failure makes callers
    /// resolve against the current working directory.
    /// </summary>
    private string GetExecutionDirectory()
    {
        try
        {
            var executablePath = Assembly.GetExecutingAssembly().Location;
            if (string.IsNullOrEmpty(executablePath))
            {
                throw new Exception("The executing assembly's location is null or empty.");
            }
            var executableDirectory = Path.GetDirectoryName(executablePath);
            if (executableDirectory == null)
            {
                // Path.GetDirectoryName returns null for a root path, so the root itself is used
                // as the directory.
                executableDirectory = Path.GetPathRoot(executablePath);
                if (string.IsNullOrEmpty(executableDirectory))
                {
                    throw new Exception($"The assembly path '{executablePath}' is invalid.");
                }
            }
            if (string.IsNullOrEmpty(executableDirectory))
            {
                throw new Exception($"The assembly path '{executablePath}' does not contain directory information.");
            }

            return executableDirectory;
        }
        catch (Exception ex)
        {
            var message = $"Error reading template content.\nError message: {ex.Message}";
            Logger?.LogError(ex, message);
            return string.Empty;
        }
    }

    public abstract string GenerateReportContent(string templateDirectoryPath);
}
