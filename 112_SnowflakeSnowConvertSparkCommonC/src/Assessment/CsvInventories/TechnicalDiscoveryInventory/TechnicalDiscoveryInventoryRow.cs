/*
 * One question and its answer for an execution and session, written as four string CSV columns in
 * the order ExecutionId, SessionId, Question, Answer.
 */
using CsvHelper.Configuration.Attributes;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.TechnicalDiscoveryInventory
{
    public class TechnicalDiscoveryInventoryRow
    {
        /// <summary>
        /// Allows creating an empty row and assigning its columns afterwards.
        /// </summary>
        public TechnicalDiscoveryInventoryRow()
        {
        }

        public TechnicalDiscoveryInventoryRow(
            string executionId,
            string sessionId,
            string question,
            string answer)
        {
            ExecutionId = executionId;
            SessionId = sessionId;
            Question = question;
            Answer = answer;
        }

        [Index(0)]
        public string ExecutionId { get; set; }

        [Index(1)]
        public string SessionId { get; set; }

        [Index(2)]
        public string Question { get; set; }

        [Index(3)]
        public string Answer { get; set; }
    }
}
