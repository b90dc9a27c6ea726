using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.BQToSnow
{
    /// <summary>
    /// Replaces BigQuery's <c>CURRENT_DATETIME(timezone)</c>
    /// with Snowflake <c>CONVERT_TIMEZONE('UTC', timezone, CURRENT_TIMESTAMP())::TIMESTAMP_NTZ(6)</c>.
    /// <c>CURRENT_DATETIME()</c> (no timezone) is lowered to the same expression anchored at UTC.
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQCurrentDatetimeReplacer : BQCurrentNiladicTimeFunctionReplacerBase
    {
        protected override object SelectionKey { get { return "CURRENT_DATETIME"; } }
        /// <summary>
        /// This issue is raised only for the one-argument form; the zero-arg UTC form is not
        /// flagged.
        /// </summary>
        protected override IssueName TimezoneIssueName => IssueName.BqCurrentDatetimeTimezoneNotConvertible;

        protected override SqlExpr BuildTypedCast(SqlExpr timezone)
        {
            // Wrapping as TIMESTAMP_NTZ drops the zone so the result matches BigQuery's zone-less
            // DATETIME.
            return BQDatetimeCastHelper.WrapAsTimestampNtz(
                BQConvertTimezoneUtils.BuildConvertTimezoneToCurrentTimestamp(timezone));
        }
    }
}
