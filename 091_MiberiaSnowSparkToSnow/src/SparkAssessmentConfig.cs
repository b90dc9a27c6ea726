/*
 * Configures assessment for Spark sources, exported under the "Spark" contract as an
 * IAssessmentConfiguration. The importing constructor passes the Spark setup, validator, report
 * fields, template and every delegate exported as "Spark->Snow" to the Hv base. Node support is
 * decided by the two static name sets first, then by a MERGE update check, and only then by the
 * base.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.HvToSnow;
using Miberia.Snow.Constants;
using Miberia.Snow.Assessment.Interfaces;

namespace Miberia.Snow.SparkToSnow;

[Export("Spark", typeof(IAssessmentConfiguration))]
public class SparkAssessmentConfig : HvAssessmentConfig
{
    [ImportingConstructor]
    public SparkAssessmentConfig(
       SparkAssessmentSetup assessmentSetup,
       SparkCodeUnitValidator validator,
       SparkDocxTemplateInformation templateInformation,
       SparkReportFieldDefinition reportFieldDefinition,
       [ImportMany("Spark->Snow")] IEnumerable<Lazy<IExtensibleAstDelegate>> translationRules)
        : base(assessmentSetup,
              validator,
              reportFieldDefinition,
              templateInformation,
              translationRules,
              null)
    {
    }
   
    /// <summary>
    /// Lets subclasses pass their own interface implementations to the same base constructor.
    /// </summary>
    protected SparkAssessmentConfig(ILanguageAssessmentSetup assessmentSetup,
       ISqlCodeUnitValidator validator,
       IReportFieldDefinition reportFieldDefinition,
       IDocxTemplateInformation templateInformation,
       IEnumerable<Lazy<IExtensibleAstDelegate>> translationRules, IReadmeTemplateInformation readmeTemplateInformation = null)
           : base(assessmentSetup, validator, reportFieldDefinition, templateInformation, translationRules, null)
    {
    }

    public override string LanguageSlug => "Spark";

    /// <summary>
    /// Example: a SparkDeleteStatement node returns true without reaching the base, while a
    /// SparkMergeUpdateSpecification whose Pointer has a value falls through to the base answer.
    /// </summary>
    public override bool IsNodeSupported(Compound node, TargetLanguages target)
    {
        // Only the simple type name is compared, without its namespace.
        var name = node.GetType().Name;

        // The name sets are checked before the base, so the base is only asked about names in
        // neither set.
        // A MERGE's UPDATE SET col = expr, ... (no *) is the ANSI update Snowflake reads as written;
        // UPDATE SET * is not.
        return SparkFunctionalEquivalentNodes.SparkToSql.Contains(name)
            || SparksFunctionalEquivalentNodes.SparksToSql.Contains(name)
            || node is Miberia.Spark.Sql.Ast.SparkMergeUpdateSpecification { Pointer.HasValue: false }
            || base.IsNodeSupported(node, target);
    }


}
