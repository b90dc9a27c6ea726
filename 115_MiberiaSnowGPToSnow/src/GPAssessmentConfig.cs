/*
 * Assessment configuration for Greenplum. It passes the setup, validator, report fields, docx
 * template and all delegates exported under "GP->Snow" to the base. IsNodeSupported treats a node
 * as supported when its type name appears in any of four name sets (Pg, Pgs, GP, GPs), when the
 * base class accepts it, or when a translation rule replaces it. The checks run left to right and
 * stop at the first match.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.GPToSnow
{
    [Export("Greenplum", typeof(IAssessmentConfiguration))]
    public class GPAssessmentConfig : AssessmentConfiguration
    {
        /// <summary>
        /// Translation rules arrive as Lazy values, so each rule is created only when its Value is
        /// first read.
        /// </summary>
        [ImportingConstructor]
        public GPAssessmentConfig(GPAssessmentSetup assessmentSetup, GPCodeUnitValidator validator, GPReportFieldDefinition reportFieldDefinition, GPDocxTemplateInformation templateInformation, [ImportMany("GP->Snow")] IEnumerable<Lazy<IExtensibleAstDelegate>> translationRules)
            : base(assessmentSetup, validator, reportFieldDefinition, templateInformation, translationRules)
        {

        }

        public override string LanguageSlug => "Greenplum";

        public override bool IsNodeSupported(Compound node, TargetLanguages target)
        {
            // Matching uses the simple runtime type name without namespace, so types with the same
            // name in different namespaces are treated alike.
            string typeName = node.GetType().Name;
            return PgFunctionalEquivalentNodes.PgToSql.Contains(typeName) ||
                PgsFunctionalEquivalentNodes.PgsToSql.Contains(typeName) ||
                GPFunctionalEquivalentNodes.GPToSql.Contains(typeName) ||
                GPsFunctionalEquivalentNodes.GPsToSql.Contains(typeName) ||
                base.IsNodeSupported(node, target) ||
                IsReplacedByTranslationRule(node);
        }
    }
}
