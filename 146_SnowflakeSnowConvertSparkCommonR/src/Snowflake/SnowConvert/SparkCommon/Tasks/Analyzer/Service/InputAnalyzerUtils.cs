/*
 * Small helpers for byte formatting, hidden-path detection and cheap checks of a notebook's
 * format.
 */
using System;
using System.Linq;

namespace Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer.Service;

public static class InputAnalyzerUtils
{
    private const string Header = "Databricks notebook source";
    public const long KbRatio = 1024L;
    public const long MbRatio = 1048576L;

    public static double GetFormattedBytes(long bytes, bool forceMb, out bool isMb)
    {
        var kbThreshold = 100000; // 100KBs
        // Example: 150000 bytes exceeds the threshold and becomes 0.14 MB, while 50000 bytes
        // becomes 48.83 KB.
        var ratio = forceMb || bytes > kbThreshold ? MbRatio : KbRatio;
        isMb = ratio.Equals(MbRatio);

        return Math.Round((double)bytes / ratio, 2);
    }

    /// <summary>
    /// Matches a dot right after either separator anywhere in the path, so one hidden segment hides
    /// the whole path.
    /// </summary>
    public static bool IsHidden(string path) => path.Contains(@"\.") || path.Contains(@"/.");

    public static bool IsJson(string content)
    {
        // Looks only at the first character, so this is a quick shape check, not JSON validation.
        return !string.IsNullOrEmpty(content) && (content.FirstOrDefault() == '{' || content.FirstOrDefault() == '[');
    }

    public static bool HasHeader(string content) => content.Contains(Header);
}
