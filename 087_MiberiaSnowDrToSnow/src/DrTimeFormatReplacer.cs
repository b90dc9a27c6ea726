using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Issues;

namespace Miberia.Snow.DrToSnow
{
    /// <summary>
    /// <c>TIME_FORMAT</c> -> <c>TO_CHAR</c>, with the Joda-Time format string translated to its
    /// Snowflake equivalent. A pattern we can't translate losslessly is still emitted, but
    /// flagged and marked <c>FunctionMigrationStatus.NeedsReview</c>.
    /// </summary>
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrTimeFormatReplacer : DrTimeFormatReplacerBase
    {
        /// <summary>
        /// Only the two names differ; translating and flagging the pattern happens in the base
        /// class.
        /// </summary>
        protected override string DruidFunction => "TIME_FORMAT";

        protected override string TargetFunction => "TO_CHAR";
    }
}
