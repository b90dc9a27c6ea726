/*
 * Holds the JSON property names used for batch results and their failure entries.
 */
using System.Net.WebSockets;

namespace Snowflake.SnowConvert.CodeUnitRegistry
{
    internal static class Constants
    {
        public const string BATCH_RESULT_FAILED_PROPERTY = "failed";

        public const string BATCH_RESULT_SUCCEEDED_PROPERTY = "succeeded";

        public const string BATCH_RESULT_SIDE_EFFECT_IDS_PROPERTY = "sideEffectIds";

        /// <summary>
        /// Names for the fields of a single failure entry: its id and its error.
        /// </summary>
        public const string BATCH_FAILURE_ID_PROPERTY = "id";

        public const string BATCH_FAILURE_ERROR_PROPERTY = "error";
    }
}
