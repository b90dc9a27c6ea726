/*
 * Pairs a custom schema name from the task with assessment-model additional details for view
 * creation.
 */
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Snow.OraToSnow
{
    public struct OraCreateViewLocalContext
    {
        public string CustomSchemaFromTask;
        public AdditionalDetails Data { get; set; }
    }
}
