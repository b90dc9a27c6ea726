/*
 * Supplies the Databricks assessment configuration through MEF composition: the container builds
 * it with the Databricks setup, validator, template and report field parts, plus every translation
 * rule exported under the "Dbx->Snow" contract, and passes them all to the Spark base class.
 * Whether a node is supported is decided by its runtime type name, which is checked against two
 * Databricks name sets before the base check runs.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Constants;
using Miberia.Snow.SparkToSnow;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.DbxToSnow
{
    [Export("Databricks", typeof(IAssessmentConfiguration))]
    public class DbxAssessmentConfig : SparkAssessmentConfig
    {
        [ImportingConstructor]
        public DbxAssessmentConfig(DbxAssessmentSetup assessmentSetup,
                                 DbxCodeUnitValidator validator,
                                 DbxDocxTemplateInformation templateInformation,
                                 DbxReportFieldDefinition reportFieldDefinition,
                                 [ImportMany("Dbx->Snow")]
                                  IEnumerable<Lazy<IExtensibleAstDelegate>> translationRules)
            : base(assessmentSetup, validator, reportFieldDefinition, templateInformation, translationRules)
        {

        }

        public override string LanguageSlug => "databricks";

        public override bool IsNodeSupported(Compound node, TargetLanguages target)
        {
            var name = node.GetType().Name;
            // Either set holding the short type name is enough; the base check runs only when both
            // miss.
            return DbxFunctionalEquivalentNodes.DbxToSql.Contains(name) ||
                   DbxsFunctionalEquivalentNodes.DbxsToSql.Contains(name) ||
                   base.IsNodeSupported(node, target);
        }
    }
}
