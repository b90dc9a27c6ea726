/*
 * Registers the DB2 assessment configuration under the "DB2" export name. It passes the DB2 setup,
 * validator, report template, field definitions and every translation rule exported under
 * "Db2->Snow" to the shared base configuration. A node is reported as supported when its type name
 * is in either DB2 functional-equivalence set; otherwise the base check or the translation rules
 * decide.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Constants;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.DB2.Sql.Ast;
using System.Collections.Frozen;

namespace Miberia.Snow.Db2ToSnow
{
   [Export("DB2", typeof(IAssessmentConfiguration))]
	public class Db2AssessmentConfig : AssessmentConfiguration
	{
        [ImportingConstructor]
        public Db2AssessmentConfig(
            Db2AssessmentSetup assessmentSetup,
            Db2CodeUnitValidator validator,
            Db2DocxTemplateInformation templateInformation,
            Db2ReportFieldDefinition reportFieldDefinition,
            [ImportMany("Db2->Snow")] IEnumerable<Lazy<IExtensibleAstDelegate>> translationRules)
            : base(assessmentSetup, validator, reportFieldDefinition, templateInformation, translationRules)
        {
        }

        public override string LanguageSlug =>  "for-db2";

        public override bool IsNodeSupported(Zenletia.Common.AST.Compound node, TargetLanguages target)
        {
			// Only the runtime type's short name is compared, without its namespace, so any class
			// with a listed name matches.
			string name = node.GetType().Name;

			if (Db2FunctionalEquivalentNodes.DB2ToSql.Contains(name) ||
				Db2sFunctionalEquivalentNodes.DB2sToSql.Contains(name))
			{
				return true;
			}

			return base.IsNodeSupported(node, target) || IsReplacedByTranslationRule(node);
		}
	}
}
