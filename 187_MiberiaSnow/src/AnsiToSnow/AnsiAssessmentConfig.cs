/*
 * Supplies the Ansi assessment configuration under the "Ansi" contract. It hands the Ansi setup,
 * validator, report fields, Word template and the lazily created "Ansi->Snow" rules to the base
 * configuration.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Constants;
namespace Miberia.Snow.AnsiToSnow;

[Export("Ansi", typeof(IAssessmentConfiguration))]
public class AnsiAssessmentConfig : AssessmentConfiguration
{
    [ImportingConstructor]
    public AnsiAssessmentConfig(
        AnsiAssessmentSetup assessmentSetup,
        AnsiCodeUnitValidator validator,
        AnsiReportFieldDefinition reportFieldDefinition,
        AnsiDocxTemplateInformation templateInformation,
        [ImportMany("Ansi->Snow")] IEnumerable<Lazy<IExtensibleAstDelegate>> translationRules) :
        base(assessmentSetup, validator, reportFieldDefinition, templateInformation, translationRules, null)
    {
    }

    public override string LanguageSlug => "ansi";

    public override bool IsNodeSupported(Compound node, TargetLanguages target)
    {
        // Only the short runtime class name is compared, without the namespace. A node is
        // supported when that name is in either equivalence set, and the base check runs only when
        // neither set contains it.
        var nodeName = node.GetType().Name;
        return SqlFunctionalEquivalentNodes.AnsiToSql.Contains(nodeName)
               || AnsisFunctionalEquivalentNodes.AnsisToSql.Contains(nodeName)
               || base.IsNodeSupported(node, target);
    }
}
