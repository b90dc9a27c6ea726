/*
 * Configures the assessment for BigQuery input. It is exported under the "BigQuery" contract and
 * takes the setup, validator, report field definition, template information and the "BQ->Snow"
 * translation rules through its constructor, passing them all to the base configuration. It also
 * decides which AST nodes count as supported.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow
{
    [Export("BigQuery", typeof(IAssessmentConfiguration))]
    public class BQAssessmentConfig : AssessmentConfiguration
    {
        /// <summary>
        /// Qualified names may have at most three parts, as in project.dataset.table.
        /// </summary>
        private const int BQMaxNamesNumber = 3; // {Project}.{Dataset}.{Table}

        [ImportingConstructor]
        public BQAssessmentConfig(BQAssessmentSetup assessmentSetup,
            BQCodeUnitValidator validator, BQReportFieldDefinition reportFieldDefinition,
            BQDocxTemplateInformation templateInformation,
            [ImportMany("BQ->Snow")] IEnumerable<Lazy<IExtensibleAstDelegate>> translationRules)
            : base(assessmentSetup, validator, reportFieldDefinition, templateInformation, translationRules)
        {
        }

        public override string LanguageSlug => "google-bigquery";

        public override int MaxNamesNumber => BQMaxNamesNumber;

        public override bool EnclosedQualifiedNamesAllowed => true;

        public override char QuotedIdentifiersCharacter => '`';

        public override bool IsNodeSupported(Compound node, Constants.TargetLanguages target)
        {
            var nodeName = node.GetType().Name;
            // A node is supported when its runtime type name is in either BigQuery equivalence
            // set, when the base rules accept it, or when a translation rule replaces it; the
            // checks stop at the first one that holds.
            return BQFunctionalEquivalentNodes.BQToSql.Contains(nodeName) ||
                BQsFunctionalEquivalentNodes.BQsToSql.Contains(nodeName) ||
                base.IsNodeSupported(node, target) ||
                IsReplacedByTranslationRule(node);
        }
    }
}
