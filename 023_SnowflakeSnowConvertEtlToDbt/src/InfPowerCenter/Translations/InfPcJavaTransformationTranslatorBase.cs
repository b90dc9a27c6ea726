using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;

public abstract class InfPcJavaTransformationTranslatorBase : BaseGenericTransformationTranslator<InfPcJavaTransformation>
{
    /// <summary>
    /// \r\n is listed first so that a Windows line break splits once, instead of leaving an empty
    /// line between \r and \n.
    /// </summary>
    protected static readonly Regex LineBreakPattern = new(@"\r\n|\r|\n", RegexOptions.Compiled);
    private static readonly Regex DefaultTemplateCommentPattern = new(@"^\s*//\s*ToDo:", RegexOptions.Compiled);

    /// <summary>
    /// Pairs a display label with the unprocessed Java code of one section.
    /// </summary>
    internal sealed record JavaCodeSection(string Label, string RawCode);

    internal sealed record JavaTranslationPlan
    {
        public required string TransformationName { get; init; }

        public required string TransformationScope { get; init; }

        public required bool IsActive { get; init; }

        public required bool IsUpdateStrategyTransformation { get; init; }

        public required bool GeneratesTransaction { get; init; }

        public required IReadOnlyList<Column> PassThroughColumns { get; init; }

        public required IReadOnlyList<Column> OutputOnlyColumns { get; init; }

        public required IReadOnlyList<Column> JavaAssignedOutputOnlyColumns { get; init; }

        public required string Classpath { get; init; }

        public required IReadOnlyList<JavaCodeSection> Sections { get; init; }
    }

    internal static JavaTranslationPlan BuildPlan(InfPcJavaTransformation transformation)
    {
        // The sections keep this fixed order in the plan. The assignment scan below searches all
        // of them together.
        var sections = new[]
        {
            new JavaCodeSection("IMPORT PACKAGES", transformation.ImportPackagesCode),
            new JavaCodeSection("HELPER CODE", transformation.HelperCode),
            new JavaCodeSection("ON INPUT ROW", transformation.OnInputRowCode),
            new JavaCodeSection("ON END OF DATA", transformation.OnEndOfDataCode),
            new JavaCodeSection("ON TRANSACTION", transformation.OnTransactionCode),
            new JavaCodeSection("INFORMATICA FUNCTIONS", transformation.InfaFunctionsCode),
        };

        return new JavaTranslationPlan
        {
            TransformationName = transformation.Name,
            TransformationScope = transformation.TransformationScope,
            IsActive = transformation.IsActive,
            IsUpdateStrategyTransformation = transformation.IsUpdateStrategyTransformation,
            GeneratesTransaction = transformation.GeneratesTransaction,
            PassThroughColumns = transformation.PassThroughPorts,
            OutputOnlyColumns = transformation.OutputOnlyPorts,
            JavaAssignedOutputOnlyColumns = GetJavaAssignedColumns(transformation.OutputOnlyPorts, sections),
            Classpath = transformation.JavaClasspath,
            Sections = sections,
        };
    }

    private static IReadOnlyList<Column> GetJavaAssignedColumns(
        IReadOnlyList<Column> outputOnlyColumns,
        IReadOnlyList<JavaCodeSection> sections)
    {
        // An empty port list is returned as is, without scanning any code.
        if (outputOnlyColumns.Count == 0)
        {
            return outputOnlyColumns;
        }

        // Sections are joined with newlines so that text at the end of one section cannot run into
        // the start of the next.
        var combinedCode = string.Join("\n", sections.Select(section => section.RawCode));
        // When there is no code at all, no output-only port counts as assigned.
        if (string.IsNullOrWhiteSpace(combinedCode))
        {
            return new List<Column>();
        }

        return outputOnlyColumns
            .Where(column => IsAssignedInJavaCode(column.Name, combinedCode))
            .ToList();
    }

    private static bool IsAssignedInJavaCode(string portName, string code)
    {
        // The port name must stand as a whole word and be followed by optional whitespace and a
        // single =. For example, "out = 1" and "out=1" match, but "out == 1" and "out += 1" do
        // not.
        return Regex.IsMatch(code, @"\b" + Regex.Escape(portName) + @"\b\s*=(?!=)");
    }

    protected static string[] SplitLines(string text) => LineBreakPattern.Split(text);

    protected static List<string> TrimBlankEdges(IEnumerable<string> lines)
    {
        var trimmed = lines.ToList();
        // Trailing blank lines are removed first and leading ones second. A list made only of
        // whitespace lines ends up empty.
        while (trimmed.Count > 0 && string.IsNullOrWhiteSpace(trimmed[^1]))
        {
            trimmed.RemoveAt(trimmed.Count - 1);
        }

        while (trimmed.Count > 0 && string.IsNullOrWhiteSpace(trimmed[0]))
        {
            trimmed.RemoveAt(0);
        }

        return trimmed;
    }

    protected static List<string> GetMeaningfulSnippetLines(string code)
    {
        if (string.IsNullOrEmpty(code))
        {
            return new List<string>();
        }

        return TrimBlankEdges(SplitLines(code).Where(line => !DefaultTemplateCommentPattern.IsMatch(line)));
    }
}
