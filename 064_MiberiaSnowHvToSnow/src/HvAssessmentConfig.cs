/*
 * Assembles the Hive assessment configuration and passes each part to the base class: the setup,
 * the code-unit validator, the report template and field definitions, and every rule exported
 * under "Hv->Snow". It sets the backtick as the quoted-identifier character and allows enclosed
 * qualified names. It also widens node support: a node counts as supported when its type name is
 * in either functional-equivalent name set or when the base check accepts it.
 */
using Zenletia.Common.AST;
using Miberia.Snow.Constants;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using static Miberia.Snow.Assessment.HvFunctionalEquivalentNodes;
using static Miberia.Snow.Assessment.HvsFunctionalEquivalentNodes;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.HvToSnow
{
    [Export("Hive", typeof(IAssessmentConfiguration))]
    public class HvAssessmentConfig : AssessmentConfiguration
    {
        /// <summary>
        /// Composition calls this constructor and imports the rules as Lazy, so each rule object is
        /// created only when its Value is first read.
        /// </summary>
        [ImportingConstructor]
        public HvAssessmentConfig(
            HvAssessmentSetup assessmentSetup,
            HvCodeUnitValidator validator,
            HvDocxTemplateInformation templateInformation,
            HvReportFieldDefinition reportFieldDefinition,
            [ImportMany("Hv->Snow")]
            IEnumerable<Lazy<IExtensibleAstDelegate>> translationRules)
            : base(
                assessmentSetup,
                validator,
                reportFieldDefinition,
                templateInformation,
                translationRules)
        {
        }

        /// <summary>
        /// Lets derived configurations supply their own implementations of each part in place of
        /// the Hive-specific imported types.
        /// </summary>
        protected HvAssessmentConfig(
            ILanguageAssessmentSetup assessmentSetup,
            ISqlCodeUnitValidator validator,
            IReportFieldDefinition reportFieldDefinition,
            IDocxTemplateInformation templateInformation,
            IEnumerable<Lazy<IExtensibleAstDelegate>> translationRules,
            IReadmeTemplateInformation readmeTemplateInformation = null)
            : base(
                assessmentSetup,
                validator,
                reportFieldDefinition,
                templateInformation,
                translationRules)
        {
        }

        /// <summary>
        /// For Hive, Double quote VS back tick.
        /// </summary>
        public override char QuotedIdentifiersCharacter => '`';

        /// <inheritdoc cref="LanguageAssessmentSetup.EnclosedQualifiedNamesAllowed"/>
        /// <remarks>
        /// Enclosed qualified names are concatenated by the `.` character.
        /// </remarks>
        public override Boolean EnclosedQualifiedNamesAllowed => true;

        public override string LanguageSlug => "apache-hive";

        /// <summary>
        /// Matching uses the runtime type's simple name, not its namespace. For example, a
        /// SqlMergeStatement node is accepted from HvToSql without calling the base check. The base
        /// check, the only part that uses target, runs only for names found in neither set.
        /// </summary>
        public override bool IsNodeSupported(Compound node, TargetLanguages target)
        {
            string nodeName = node.GetType().Name;

            return HvToSql.Contains(nodeName) || HvsToSql.Contains(nodeName) || base.IsNodeSupported(node, target);
        }
    }
}
