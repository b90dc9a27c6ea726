/*
 * Describes the assessment settings for one language. It exposes the object, file and report-field
 * definitions, the translation rules, the docx and readme template information, and the rules for
 * quoted and qualified identifiers.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Constants;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;
public interface IAssessmentConfiguration
{
    public string LanguageSlug { get; }
    public string SourceLanguage { get; }
    public bool ShouldCountComments { get; }
    IObjectDefinition ObjectDefinition { get; }
    ISqlCodeUnitValidator CodeUnitValidator { get; }
    IFileDefinition FileDefinition { get; }
    IReportFieldDefinition ReportFieldDefinition { get; }
    /// <summary>
    /// Each rule is wrapped in Lazy, so a delegate is only created when its Value is first read.
    /// </summary>
    IEnumerable<Lazy<IExtensibleAstDelegate>> TranslationRules { get; }
    ILanguageAssessmentSetup AssessmentSetup { get; }
    IDocxTemplateInformation TemplateInformation { get; }
    bool IsScriptingEnabled { get; }
    public HashSet<string> ExcludedIssueCategories { get; }
    int MaxNamesNumber { get; }
    int MaxDefinitionNamesNumber { get; }
    IReadmeTemplateInformation ReadmeTemplateInformation { get; }
    bool EnclosedQualifiedNamesAllowed { get; }
    char QuotedIdentifiersCharacter { get; }
    /// <summary>
    /// When no target is passed, the check uses the default value of TargetLanguages.
    /// </summary>
    bool IsNodeSupported(Zenletia.Common.AST.Compound node, TargetLanguages target = default);
}
