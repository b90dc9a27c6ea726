/*
 * Points the Spark Docx report logic at the Databricks template file; it is exported by concrete
 * type for DbxAssessmentConfig.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.SparkToSnow;

namespace Miberia.Snow.DbxToSnow
{
    [Export(typeof(DbxDocxTemplateInformation))]
    public class DbxDocxTemplateInformation : SparkDocxTemplateInformation
    {
        public override string FileName => "DatabricksTemplate.docx";
    }
}
