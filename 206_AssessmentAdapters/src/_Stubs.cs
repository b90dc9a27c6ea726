/*
 * Supplies implementations of assessment, telemetry and lineage interfaces. Only ReportCollector
 * does work: AddReport appends each (kind, content) pair to its Reports list in call order,
 * keeping duplicates. Every other member throws NotSupportedException, with its message fetched
 * from StringTable at the moment of the call. A caller that reads a configuration property or asks
 * for an input path therefore fails at that point instead of receiving a default value.
 */
using System.Collections.Generic;
using App.Resources;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using SelveDor.Lineage;

namespace AssessmentAdapters
{
/// <summary>
/// Creating an instance succeeds; the failure comes only when a property getter or IsNodeSupported
/// is first used.
/// </summary>
internal sealed class UnsupportedAssessmentConfiguration : IAssessmentConfiguration
{
    public string LanguageSlug => throw new System.NotSupportedException(StringTable.GetString557());

    public string SourceLanguage => throw new System.NotSupportedException(StringTable.GetString558());

    public bool ShouldCountComments => throw new System.NotSupportedException(StringTable.GetString559());

    public IObjectDefinition ObjectDefinition => throw new System.NotSupportedException(StringTable.GetString560());

    public ISqlCodeUnitValidator CodeUnitValidator => throw new System.NotSupportedException(StringTable.GetString561());

    public IFileDefinition FileDefinition => throw new System.NotSupportedException(StringTable.GetString562());

    public IReportFieldDefinition ReportFieldDefinition => throw new System.NotSupportedException(StringTable.GetString563());

    public IEnumerable<System.Lazy<IExtensibleAstDelegate>> TranslationRules =>
        throw new System.NotSupportedException(StringTable.GetString564());

    public ILanguageAssessmentSetup AssessmentSetup =>
        throw new System.NotSupportedException(StringTable.GetString565());

    public IDocxTemplateInformation TemplateInformation =>
        throw new System.NotSupportedException(StringTable.GetString566());

    public bool IsScriptingEnabled => throw new System.NotSupportedException(StringTable.GetString567());

    public HashSet<string> ExcludedIssueCategories => throw new System.NotSupportedException(StringTable.GetString568());

    public int MaxNamesNumber => throw new System.NotSupportedException(StringTable.GetString569());

    public int MaxDefinitionNamesNumber => throw new System.NotSupportedException(StringTable.GetString570());

    public IReadmeTemplateInformation ReadmeTemplateInformation =>
        throw new System.NotSupportedException(StringTable.GetString571());

    public bool EnclosedQualifiedNamesAllowed => throw new System.NotSupportedException(StringTable.GetString572());

    public char QuotedIdentifiersCharacter => throw new System.NotSupportedException(StringTable.GetString573());

    /// <summary>
    /// Throws for any compound, and also when the default target language is used.
    /// </summary>
    public bool IsNodeSupported(Compound compound,
        TargetLanguages targetLanguage = default) =>
        throw new System.NotSupportedException(StringTable.GetString574());
}

internal sealed class ReportCollector : ISnowTelemetry, IDataRecipient
{
    /// <summary>
    /// Readonly fixes only the reference, so the list stays mutable. Nothing here clears it, so it
    /// grows with every AddReport call for as long as the collector lives.
    /// </summary>
    internal readonly List<(ReportKind Kind, string Content)> Reports = new();

    public void AddReport(ReportKind reportKind, string content) =>
        Reports.Add((reportKind, content));

    /// <summary>
    /// Sending a summary throws, so this collector serves only the AddReport path.
    /// </summary>
    public void SendInformation(IAssessmentModeModel assessmentModeModel,
        IAssessmentSummary assessmentSummary) =>
        throw new System.NotSupportedException(StringTable.GetString599());
}

internal sealed class LineageInputPathResolver : ILineageInputPathCalculator
{
    /// <summary>
    /// Throws for every context and caller, so lineage resolution that reaches this calculator
    /// cannot produce a path.
    /// </summary>
    public string GetInputPath(ILineageContext context, CallerElement caller) =>
        throw new System.NotSupportedException(StringTable.GetString600());
}
}
