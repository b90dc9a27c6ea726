/*
 * Reads total, used and free physical memory in megabytes by running a platform command and
 * parsing its text output. GetMetrics tries Linux, then macOS, then Windows, and returns zeros on
 * any other platform. It also returns zeros when the command writes to standard error or produces
 * nothing. The parsers expect the command's usual layout, and unexpected text makes them throw.
 */
using Miberia.Common.Controller.Model;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Miberia.Common.Controller.Telemetry;

public class MemoryMetricClient
{
    [ExcludeFromCodeCoverage]
    public MemoryMetrics GetMetrics() 
    {
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        {
            return GetUnixMetrics();
        }
        if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
        {
            return GetOsxMetrics();
        }
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            return GetWindowsMetrics();
        }
        
        return new MemoryMetrics();
    }

    private MemoryMetrics GetWindowsMetrics()
    {
        // wmic reports kilobytes; the parser reads the free value from the first line and the
        // total from the second.
        var output = RunMemoryMetricsProcess(CreateProcessStartInfo("wmic", "OS get FreePhysicalMemory,TotalVisibleMemorySize /Value"));
        if (string.IsNullOrEmpty(output))
        {
            return new MemoryMetrics();
        }

        var lines = output.Trim().Split('\n');
        var freeMemoryParts = lines[0].Split('=');
        var totalMemoryParts = lines[1].Split('=');

        // Kilobytes are divided by 1024 and rounded to whole megabytes, so 16777216 KB gives a
        // Total of 16384. Used is then derived as Total minus Free.
        var metrics = new MemoryMetrics
        {
            Total = Math.Round(double.Parse(totalMemoryParts[1].Trim()) / 1024, 0),
            Free = Math.Round(double.Parse(freeMemoryParts[1].Trim()) / 1024, 0)
        };
        metrics.Used = metrics.Total - metrics.Free;

        return metrics;
    }
    
    [ExcludeFromCodeCoverage]
    private MemoryMetrics GetUnixMetrics()
    {
        // free -m prints megabytes. Its second line, "Mem:" followed by total, used and free,
        // gives fields 1, 2 and 3 after splitting on spaces and tabs.
        var output = RunMemoryMetricsProcess(CreateProcessStartInfo(@"/bin/bash", "-c \"free -m\"", "free -m"));
        if (string.IsNullOrEmpty(output))
        {
            return new MemoryMetrics();
        }
        var lines = output.Split(System.Environment.NewLine);
        var memory = lines[1].Split([' ', '\t'], StringSplitOptions.RemoveEmptyEntries);

        return new MemoryMetrics
        {
            Total = double.Parse(memory[1].Trim()),
            Used = double.Parse(memory[2].Trim()),
            Free = double.Parse(memory[3].Trim())
        };
    }

    [ExcludeFromCodeCoverage]
    private MemoryMetrics GetOsxMetrics()
    {
        // NOTE: The command 'top -l 1 -s 0 | grep PhysMem' returns the information about the
        //       physical memory in Mac like the following:
        //       PhysMem: 16G used (2759M wired), 77M unused.
        var output = RunMemoryMetricsProcess(CreateProcessStartInfo(@"/bin/bash", "-c \"top -l 1 -s 0 | grep PhysMem\""));
        if (string.IsNullOrEmpty(output))
        {
            return new MemoryMetrics();
        }

        return ParseMacOsMetrics(output);
    }

    /// <summary>
    /// Accepts figures in gigabytes or megabytes: with "PhysMem: 16G used (2759M wired), 77M unused."
    /// "16G" gives 16384 MB and "77M" gives 77 MB.
    /// </summary>
    private static MemoryMetrics ParseMacOsMetrics(string commandOutput)
    {
        // The prefix and separators are stripped first, then the parenthesised part. "PhysMem: 16G
        // used (2759M wired), 77M unused." becomes "16G used  77M unused", which splits to 16G,
        // used, 77M, unused.
        commandOutput = RemoveTextParts(commandOutput, "PhysMem: ", ",", ".");
        commandOutput = RemoveTextBetweenParentheses(commandOutput);

        var memory = commandOutput.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var memoryUsed = ParseMacOsMemoryValue(memory[0]);
        // Index 2 is the unused figure, and Total is derived as used plus unused: 16384 + 77 =
        // 16461 for the example above.
        var memoryUnused = ParseMacOsMemoryValue(memory[2]);

        return new MemoryMetrics
        {
            Free = memoryUnused,
            Used = memoryUsed,
            Total = memoryUnused + memoryUsed
        };
    }

    /// <summary>
    /// Converts a figure such as "16G" or "77M" to megabytes.
    /// </summary>
    private static double ParseMacOsMemoryValue(string value)
    {
        if (value.EndsWith('G'))
        {
            // Values ending in G are scaled by 1024 to megabytes; anything else has a trailing M
            // trimmed and is parsed as megabytes.
            return double.Parse(value.TrimEnd('G')) * 1024;
        }

        return double.Parse(value.TrimEnd('M'));
    }

    /// <summary>
    /// Removes all the given text parts from the <paramref name="originalText"/>.
    /// </summary>
    private static string RemoveTextParts(string originalText, params string[] partsToRemove)
    {
        foreach(var part in partsToRemove)
        {
            originalText = originalText.Replace(part, string.Empty);
        }

        return originalText;
    }

    /// <summary>
    /// Removes from <paramref name="originalText"/> the text between parentheses.
    /// Example: "Hello (World)" -> "Hello ".
    /// Works only for one pair of parentheses at a time.
    /// </summary>
    private static string RemoveTextBetweenParentheses(string originalText)
    {
        // Only the first '(' and the first ')' are used, and the span between them is removed
        // including both parentheses.
        var openParenthesis = originalText.IndexOf('(');
        var closedParenthesis = originalText.IndexOf(')');
        return originalText.Remove(openParenthesis, closedParenthesis - openParenthesis + 1);
    }

    private static ProcessStartInfo CreateProcessStartInfo(string processFileName, string arguments, string fileName = "")
    {
        // Output and error are redirected so the caller can read them, which requires
        // UseShellExecute to be false. FileName is set from processFileName in the initializer.
        return new ProcessStartInfo(fileName)
        {
            FileName = processFileName,
            Arguments = arguments,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
    }

    private static string RunMemoryMetricsProcess(ProcessStartInfo processInfo)
    {
        using var process = Process.Start(processInfo);
        if(process == null)
        {
            return string.Empty;
        }
        // Standard error is read to its end first, and any text there makes the result empty,
        // which each caller turns into all-zero metrics. A process that could not start also
        // yields an empty string.
        return string.IsNullOrEmpty(process.StandardError.ReadToEnd())
            ? process.StandardOutput.ReadToEnd()
            : string.Empty;
    }
}
