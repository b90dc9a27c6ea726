/*
 * Supplies the T-SQL settings for the assessment report and is exported under the "Transact" key.
 * The importing constructor receives the T-SQL setup, validator, report fields, document template
 * and every "TSql->Snow" translation rule, loaded lazily, while the protected constructor accepts
 * interfaces and an optional readme template for tests. IsNodeSupported combines the T-SQL
 * functional-equivalence tables with the base checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Constants;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Transact", typeof(IAssessmentConfiguration))]
    public class TSqlAssessmentConfig : AssessmentConfiguration
    {
        /// <summary>
        /// The value that MaxNamesNumber returns for T-SQL.
        /// </summary>
        private const int TSqlMaxNamesNumber = 3;

        [ImportingConstructor]
        public TSqlAssessmentConfig(TSqlAssessmentSetup assessmentSetup,
            TransactCodeUnitValidator validator,
            TSqlReportFieldDefinition fieldDefinition,
            TSqlDocxTemplateInformation templateInformation,
            [ImportMany("TSql->Snow")] IEnumerable<Lazy<IExtensibleAstDelegate>> translationRules)
            : base(assessmentSetup, validator, fieldDefinition, templateInformation, translationRules, null)
        {
        }

        /// <summary>
        /// Constructor for tests
        /// </summary>
        protected TSqlAssessmentConfig(ILanguageAssessmentSetup assessmentSetup, ISqlCodeUnitValidator validator,
            IReportFieldDefinition reportFieldDefinition, IDocxTemplateInformation templateInformation,
            IEnumerable<Lazy<IExtensibleAstDelegate>> translationRules,
            IReadmeTemplateInformation readmeTemplateInformation = null)
            : base(assessmentSetup, validator, reportFieldDefinition, templateInformation, translationRules, readmeTemplateInformation)
        {
        }

        public override string LanguageSlug => "for-transactsql";
        public override int MaxNamesNumber => TSqlMaxNamesNumber;
        public override bool IsNodeSupported(Compound node, TargetLanguages target)
        {
            var nodeType = node.GetType().Name;
            // Nodes are matched by the simple name of their runtime type; a JavaScript target
            // consults only the TSqlToJs set, and any other target accepts a name found in either
            // SQL set.
            var supported = target == TargetLanguages.JavaScript ? TSqlFunctionalEquivalentNodes.TSqlToJs.Contains(nodeType) : TSqlsFunctionalEquivalentNodes.TSqlsToSql.Contains(nodeType) || TSqlFunctionalEquivalentNodes.TSqlToSql.Contains(nodeType);

            // Short-circuits in order: the tables above, then the base class, then whether a
            // translation rule replaces the node.
            return supported || base.IsNodeSupported(node, target) || IsReplacedByTranslationRule(node);
        }
    }
}
