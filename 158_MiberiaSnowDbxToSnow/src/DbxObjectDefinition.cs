/*
 * Databricks object definition exported under the "Databricks" contract, which DbxAssessmentSetup
 * and DbxCodeUnitValidator import.
 */
using Miberia.Snow.Assessment;
using Miberia.Snow.SparkToSnow;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.DbxToSnow
{
    [Export("Databricks", typeof(IObjectDefinition))]
    public class DbxObjectDefinition : SparkObjectDefinition
    {
        public override string SourceLanguage => "Databricks";
        /// <summary>
        /// Returns a new set on each read, holding only the DbxsUnit type name.
        /// </summary>
        public override HashSet<string> RootType => new HashSet<string>
            {
                nameof(Databricks.Script.Ast.DbxsUnit),
            };
    }
}
