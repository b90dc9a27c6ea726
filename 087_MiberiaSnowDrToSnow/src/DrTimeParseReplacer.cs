using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;

namespace Miberia.Snow.DrToSnow
{
    /// <summary>
    ///     Replaces Druid <c>TIME_PARSE(expr, pattern)</c> with Snowflake <c>TO_TIMESTAMP</c>, using the shared
    ///     <see cref="DrTimeFormatReplacerBase"/>.
    /// </summary>
    [Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
    public class DrTimeParseReplacer : DrTimeFormatReplacerBase
    {
        /// <summary>
        /// Only the Druid name and the Snowflake target differ; argument handling lives in the
        /// shared base.
        /// </summary>
        protected override string DruidFunction => "TIME_PARSE";
        protected override string TargetFunction => "TO_TIMESTAMP";
    }
}
