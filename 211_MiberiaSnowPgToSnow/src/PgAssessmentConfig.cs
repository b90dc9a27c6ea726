using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Constants;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel.Composition;
using PgAssessment = Miberia.Snow.Assessment.PgFunctionalEquivalentNodes;
using PgsAssessment = Miberia.Snow.Assessment.PgsFunctionalEquivalentNodes;

namespace Miberia.Snow.PgToSnow;

[Export("PostgreSQL", typeof(IAssessmentConfiguration))]
public class PgAssessmentConfig : AssessmentConfiguration
{
    /// <summary>
    /// Supplied to the base class as MaxNamesNumber for this language.
    /// </summary>
    private const int PgMaxNamesNumber = 3;

    [ImportingConstructor]
    public PgAssessmentConfig(PgAssessmentSetup assessmentSetup,
                              PgCodeUnitValidator validator,
                              PgDocxTemplateInformation templateInformation,
                              PgReportFieldDefinition reportFieldDefinition,
                              [ImportMany("Pg->Snow")] IEnumerable<System.Lazy<IExtensibleAstDelegate>> translationRules)
        : base(assessmentSetup, validator, reportFieldDefinition, templateInformation, translationRules, null)
    { }

    protected PgAssessmentConfig (ILanguageAssessmentSetup assessmentSetup, ISqlCodeUnitValidator validator, IReportFieldDefinition reportFieldDefinition, IDocxTemplateInformation templateInformation, IEnumerable<System.Lazy<IExtensibleAstDelegate>> translationRules) : base(assessmentSetup, validator, reportFieldDefinition, templateInformation, translationRules)
    {
    }

    public override string LanguageSlug => "PostgreSQL";

    public override int MaxNamesNumber => PgMaxNamesNumber;

    /// <summary>
    /// A node counts as supported if its simple type name is in either equivalence set or the base
    /// check accepts it.
    /// </summary>
    public override bool IsNodeSupported(Compound node, TargetLanguages target)
    {
        var nodeName = node.GetType().Name;
        return PgAssessment.PgToSql.Contains(nodeName)
            || PgsAssessment.PgsToSql.Contains(nodeName)
            || base.IsNodeSupported(node, target)
            || IsReplacedByTranslationRule(node);
    }

    private HashSet<System.Type> ruleNodeTypes;

    /// <summary>
    /// A node of a concrete type that one of the dialect's translation rules takes for every node of that type
    /// (not only for some keys) or gives as its result is the converter's own work: that rule converts it, leaves
    /// it, or made it. Function calls are not: they are judged by name (MissingObjectFunctionCallHelper).
    /// </summary>
    private bool IsReplacedByTranslationRule(Compound node)
    {
        ruleNodeTypes ??= TranslationRules.Select(rule => rule.Value)
            .Where(rule => rule.GetType().GetMethod("GetSelectionKeys", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(rule, null) == null)
            .SelectMany(rule => RuleNodeTypes(rule.GetType()))
            .Where(type => !type.IsAbstract && !type.IsInterface && !typeof(Miberia.AnsiSql.AST.SqlFunctionExpr).IsAssignableFrom(type))
            .ToHashSet();
        return ruleNodeTypes.Any(type => type.IsAssignableFrom(node.GetType()));
    }

    /// <summary>The node type a rule takes and, for a replace rule, the type it gives.</summary>
    private static IEnumerable<System.Type> RuleNodeTypes(System.Type ruleType)
    {
        for (var type = ruleType; type != null; type = type.BaseType)
        {
            if (!type.IsGenericType)
                continue;
            var name = type.GetGenericTypeDefinition().Name;
            if (name == "ExtensibleAstDelegate`2")
                yield return type.GenericTypeArguments[0];
            else if (name is "ReplaceAstDelegate`3" or "ReplaceAstDelegate`4")
                yield return type.GenericTypeArguments[1];
        }
    }
}
