using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.T12Data.Script.Ast;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Replace SET TIME ZONE LOCAL statement AST node with EWI for Snowflake using ALTER SESSION {SET | UNSET} TIMEZONE
    /// </summary>
    /// <remarks>
    /// This implementation is entirely for handling SET TIME ZONE LOCAL.
    /// </remarks>
    [Export(T12ToSnowChain.TdTransformations, typeof(IExtensibleAstDelegate))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S101:Types should be named in camel case", Justification = "Generated file")]
    public class TdSetTimeZoneLocalReplacer : BaseCommentOutEwiReplacer<TdsStatementSColon, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Passed as the EWI argument so the warning names the LOCAL form.
        /// </summary>
        private const string Local = "LOCAL";

        /// <inheritdoc />
        protected override bool IsApplicable(TdsStatementSColon node, T12ToSnowReplacerContext context)
        {
            // Matches only statements whose time zone value is LOCAL; all other SET TIME ZONE
            // forms are handled by TdSetTimeZoneReplacer.
            return node.Statement is TdSetTimeZone td && td.TimeZoneValue is TdSetTimeZoneLocal;
        }

        /// <inheritdoc />
        protected override IssueName IssueToApply(TdsStatementSColon node, T12ToSnowReplacerContext ctx)
        {
            // The statement is commented out and tagged with this issue rather than converted.
            return IssueName.SetTimeZone;
        }

        /// <inheritdoc />
        protected override string[] EwiArguments(TdsStatementSColon node, T12ToSnowReplacerContext ctx)
        {
            // Single EWI argument naming the unsupported option.
            return new []{Local};
        }
    }
}
