/*
 * Databricks file definition with no changes to the Spark one; DbxAssessmentSetup uses it.
 */
using Miberia.Snow.SparkToSnow;

namespace Miberia.Snow.DbxToSnow
{
    public class DbxFileDefinition : SparkFileDefinition
    {
    }
}
