using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Handles routine bodies given as literals. The code will be "commented out" with the attached error comment.
    /// </summary>
    [Export("GP->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PgRoutineBodyLiteralReplacer : BaseCommentOutEwiReplacer<SqlRoutineBodyLiteral, PgToSnowContext>
    {
        /// <summary>
        /// Returns the comment to apply.
        /// </summary>
        /// <param name="node">The node of type T.</param>
        /// <param name="ctx">The context.</param>
        /// <returns>
        /// Returns the node representing type T for this ewi replacer.
        /// </returns>
        protected override IssueName IssueToApply(SqlRoutineBodyLiteral node, PgToSnowContext ctx)
        {
            // Every literal routine body is commented out with the same issue, whatever its
            // language or content.
            return IssueName.AnsiLanguage;
        }
    }
}
