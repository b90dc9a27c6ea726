/*
 * Base for per-language assessment configurations. Most members forward to the injected language
 * setup or return the validator, field definition, templates and translation rules given at
 * construction. Subclasses override the virtual defaults for names, quoting and scripting.
 * IsNodeSupported checks a node's type name against fixed sets for the target language.
 * IsReplacedByTranslationRule builds its set of rule node types from the translation rules on
 * first use and keeps it for later calls.
 */
namespace Miberia.Snow.Assessment;

using global::Snowflake.SnowConvert.Testbed.Contracts;
using global::Miberia.Snow.Assessment.Interfaces;
using global::Zenletia.Common.AST;
using global::Zenletia.Common.Tools.Composition;
using global::Miberia.Snow.Assessment.AssessmentMode.MarkdownSerialization;
using global::Miberia.Snow.Constants;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel.Composition;

/// <summary>
/// The assessment configuration base class.
/// </summary>
public abstract class AssessmentConfiguration : IAssessmentConfiguration
{
    /// <summary>
    /// Default for MaxNamesNumber and, through it, for MaxDefinitionNamesNumber.
    /// </summary>
    private const int SqlMaxNamesNumber = 2;
    private readonly ILanguageAssessmentSetup assessmentSetup;

    public abstract string LanguageSlug { get; }
    /// <summary>
    /// With this constructor the rule list is empty, so IsReplacedByTranslationRule is false for
    /// every node, and the default readme template is used.
    /// </summary>
    protected AssessmentConfiguration(ILanguageAssessmentSetup assessmentSetup, ISqlCodeUnitValidator validator, IReportFieldDefinition reportFieldDefinition, IDocxTemplateInformation templateInformation)
        :this(assessmentSetup, validator, reportFieldDefinition, templateInformation, Enumerable.Empty<Lazy<IExtensibleAstDelegate>>(), null)
    {
    }

    /// <summary>
    /// Compared without case, so "low" and "LOW" are excluded too. Callers can add to or remove
    /// from the set.
    /// </summary>
    public HashSet<string> ExcludedIssueCategories { get; } =
        new(StringComparer.OrdinalIgnoreCase) { "Low" };

    protected AssessmentConfiguration(ILanguageAssessmentSetup assessmentSetup, ISqlCodeUnitValidator validator, IReportFieldDefinition reportFieldDefinition, IDocxTemplateInformation templateInformation, IEnumerable<Lazy<IExtensibleAstDelegate>> translationRules, IReadmeTemplateInformation? readmeTemplateInformation = null)
    {
        this.assessmentSetup = assessmentSetup;
        CodeUnitValidator = validator;
        ReportFieldDefinition = reportFieldDefinition;
        TemplateInformation = templateInformation;
        TranslationRules = translationRules;
        // A null readme template falls back to the ANSI one.
        ReadmeTemplateInformation = readmeTemplateInformation ?? new AnsiReadmeTemplateInformation();
    }
    /// <inheritdoc cref="ILanguageAssessmentSetup.SourceLanguage"/>
    public string SourceLanguage => this.assessmentSetup.SourceLanguage;
    /// <inheritdoc cref="IAssessmentConfiguration.ObjectDefinition"/>/>
    public IObjectDefinition ObjectDefinition => this.assessmentSetup.ObjectDefinition;

    public ISqlCodeUnitValidator CodeUnitValidator { get; }
    /// <inheritdoc cref="IAssessmentConfiguration.FileDefinition"/>
    public IFileDefinition FileDefinition => this.assessmentSetup.FileDefinition;
    /// <inheritdoc cref="IAssessmentConfiguration.ShouldCountComments"/>
    public bool ShouldCountComments => !this.assessmentSetup.IgnoreCommentsAsConvertedLines;

    /// <inheritdoc cref="IAssessmentConfiguration.ReportFieldDefinition"/>
    public IReportFieldDefinition ReportFieldDefinition { get; }
    /// <inheritdoc cref="IAssessmentConfiguration.TranslationRules"/>
    public IEnumerable<Lazy<IExtensibleAstDelegate>> TranslationRules { get; }
    /// <inheritdoc cref="IAssessmentConfiguration.AssessmentSetup"/>
    public ILanguageAssessmentSetup AssessmentSetup => this.assessmentSetup;
    /// <inheritdoc cref="IAssessmentConfiguration.TemplateInformation"/>
    public IDocxTemplateInformation TemplateInformation { get; }
    /// <inheritdoc cref="IAssessmentAnsiConfiguration.IsScriptingEnabled"/>
    public virtual bool IsScriptingEnabled => false;

    /// <inheritdoc cref="IAssessmentAnsiConfiguration.MaxNamesNumber"/>
    public virtual int MaxNamesNumber => SqlMaxNamesNumber;
    /// <inheritdoc cref="IAssessmentAnsiConfiguration.MaxDefinitionNamesNumber"/>
    public virtual int MaxDefinitionNamesNumber => this.MaxNamesNumber;
    /// <inheritdoc cref="IAssessmentAnsiConfiguration.ReadmeTemplateInformation"/>
    public IReadmeTemplateInformation ReadmeTemplateInformation { get; }
    /// <inheritdoc cref="IAssessmentAnsiConfiguration.EnclosedQualifiedNamesAllowed"/>
    public virtual bool EnclosedQualifiedNamesAllowed => false;
    /// <inheritdoc cref="IAssessmentAnsiConfiguration.QuotedIdentifiersCharacter"/>
    public virtual char QuotedIdentifiersCharacter => '"';
    /// <inheritdoc cref="IAssessmentConfiguration.IsNodeSupported"/>
    public virtual bool IsNodeSupported(Compound node, TargetLanguages target)
    {
        // Looks up the node's simple type name, not its full name. JavaScript uses AnsiToJs and
        // every other target uses AnsiToSql.
        return target == TargetLanguages.JavaScript
            ? SqlFunctionalEquivalentNodes.AnsiToJs.Contains(node.GetType().Name)
            : SqlFunctionalEquivalentNodes.AnsiToSql.Contains(node.GetType().Name);
    }

    /// <summary>
    /// Null until IsReplacedByTranslationRule first runs, then kept for the life of the
    /// configuration.
    /// </summary>
    private HashSet<System.Type> ruleNodeTypes;

    /// <summary>
    /// A node of a concrete type that one of the dialect's translation rules takes for every node of that type
    /// (not only for some keys) or gives as its result is the converter's own work: that rule converts it, leaves
    /// it, or made it. Function calls are not: they are judged by name (MissingObjectFunctionCallHelper).
    /// </summary>
    protected bool IsReplacedByTranslationRule(Compound node)
    {
        // Building the set reads Value on every rule, so every rule object is created here. A rule
        // is kept when its non-public GetSelectionKeys returns null or it has no such method. Its
        // node types are gathered, and abstract types, interfaces and SqlFunctionExpr types are
        // dropped.
        ruleNodeTypes ??= TranslationRules.Select(rule => rule.Value)
            .Where(rule => rule.GetType().GetMethod("GetSelectionKeys", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(rule, null) == null)
            .SelectMany(rule => RuleNodeTypes(rule.GetType()))
            .Where(type => !type.IsAbstract && !type.IsInterface && !typeof(Miberia.AnsiSql.AST.SqlFunctionExpr).IsAssignableFrom(type))
            .ToHashSet();
        // Subtypes match too: a set holding type A covers a node whose type derives from A.
        return ruleNodeTypes.Any(type => type.IsAssignableFrom(node.GetType()));
    }

    /// <summary>The node type a rule takes and, for a replace rule, the type it gives.</summary>
    private static IEnumerable<System.Type> RuleNodeTypes(System.Type ruleType)
    {
        // Walks the rule's class and each base class, so a rule that reaches the generic delegate
        // type through other classes is still found.
        for (var type = ruleType; type != null; type = type.BaseType)
        {
            if (!type.IsGenericType)
                continue;
            var name = type.GetGenericTypeDefinition().Name;
            // ExtensibleAstDelegate with two type arguments yields its first argument;
            // ReplaceAstDelegate with three or four yields its second.
            if (name == "ExtensibleAstDelegate`2")
                yield return type.GenericTypeArguments[0];
            else if (name is "ReplaceAstDelegate`3" or "ReplaceAstDelegate`4")
                yield return type.GenericTypeArguments[1];
        }
    }
}
