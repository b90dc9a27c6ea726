/*
 * Assessment configuration for PostgreSQL sources, assembled through MEF from the setup,
 * validator, report field definition and template, plus every "Pg->Snow" translation rule. It
 * fixes the language slug and a maximum of three name parts. It decides node support by checking
 * the two functional-equivalence name sets, then the base rules, and last whether a translation
 * rule replaces the node.
 */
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
    private const int PgMaxNamesNumber = 3;

    [ImportingConstructor]
    public PgAssessmentConfig(PgAssessmentSetup assessmentSetup,
                              PgCodeUnitValidator validator,
                              PgDocxTemplateInformation templateInformation,
                              PgReportFieldDefinition reportFieldDefinition,
                              [ImportMany("Pg->Snow")] IEnumerable<System.Lazy<IExtensibleAstDelegate>> translationRules)
        : base(assessmentSetup, validator, reportFieldDefinition, templateInformation, translationRules, null)
    { }

    /// <summary>
    /// Lets a derived configuration pass its own setup, validator, fields, template and rules.
    /// Unlike the public constructor, it omits the trailing null argument.
    /// </summary>
    protected PgAssessmentConfig (ILanguageAssessmentSetup assessmentSetup, ISqlCodeUnitValidator validator, IReportFieldDefinition reportFieldDefinition, IDocxTemplateInformation templateInformation, IEnumerable<System.Lazy<IExtensibleAstDelegate>> translationRules) : base(assessmentSetup, validator, reportFieldDefinition, templateInformation, translationRules)
    {
    }

    public override string LanguageSlug => "PostgreSQL";

    public override int MaxNamesNumber => PgMaxNamesNumber;

    /// <summary>
    /// The checks run in order and stop at the first match. The two set lookups by simple type name
    /// come first; IsReplacedByTranslationRule runs only if the base check also fails.
    /// </summary>
    public override bool IsNodeSupported(Compound node, TargetLanguages target)
    {
        var nodeName = node.GetType().Name;
        return PgAssessment.PgToSql.Contains(nodeName)
            || PgsAssessment.PgsToSql.Contains(nodeName)
            || base.IsNodeSupported(node, target)
            || IsReplacedByTranslationRule(node);
    }
}
