/*
 * Redshift assessment configuration built on the PostgreSQL one. It decides whether a node counts
 * as supported when the assessment judges translation results. The constructor passes the lazily
 * loaded rules exported under "RS->Snow" to the base, along with the Redshift setup, validator,
 * template and report definitions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Pg.Sql.Ast;
using Miberia.RS.Script.Ast;
using Miberia.RS.Script.Parser;
using Miberia.RS.Sql.Ast;
using Miberia.RS.Sql.Parser;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.PgToSnow;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// This class is used by the assessment tool to determine if a specific node pass real translation or not.
    /// </summary>
    [Export("RedShift", typeof(IAssessmentConfiguration))]
    public class RSAssessmentConfig : PgAssessmentConfig
    {
        [ImportingConstructor]
        public RSAssessmentConfig(
            RSAssessmentSetup assessmentSetup,
            RSCodeUnitValidator validator,
            RSDocxTemplateInformation templateInformation,
            RSReportFieldDefinition reportFieldDefinition,
            [ImportMany("RS->Snow")] IEnumerable<Lazy<IExtensibleAstDelegate>> translationRules
        ) : base(assessmentSetup, validator, reportFieldDefinition, templateInformation, translationRules)
        {
        }

        /// <summary>
        /// Slug naming the source language, exposed for the assessment tool.
        /// </summary>
        public override string LanguageSlug => "amazon-redshift";

        /// <summary>
        /// Whether or not the specified node is supported by our conversion
        /// </summary>
        public override bool IsNodeSupported(Compound node, TargetLanguages target)
        {
            // This is the simple class name without namespace, which is the form stored in the
            // four name sets.
            string name = node.GetType().Name;

            // The checks short-circuit from left to right. A node named "RSTopClause" returns true
            // from the Redshift set without reaching the base check. The base is consulted only
            // when the name is in none of the sets.
            return PgFunctionalEquivalentNodes.PgToSql.Contains(name)
                  || PgsFunctionalEquivalentNodes.PgsToSql.Contains(name)
                  || RSFunctionalEquivalentNodes.RStoSql.Contains(name)
                  || RSsFunctionalEquivalentNodes.RSsToSql.Contains(name)
                  || base.IsNodeSupported(node, target);
        }
    }
}
