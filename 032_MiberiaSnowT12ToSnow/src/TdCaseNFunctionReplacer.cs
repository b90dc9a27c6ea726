using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Teradata CASE_N Function Replacer.
    /// </summary>
    /// <remarks>
    /// Teradata CASE_N Function
    /// returns the specified value, where n is less than the number of values listed.
    /// https://docs.teradata.com/r/Teradata-VantageTM-SQL-Functions-Expressions-and-Predicates-17.10/pRer7WFvbYpB6c58Qhh4If
    /// </remarks>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdCaseNFunctionReplacer :
        BaseCommentOutEwiReplacer<TdCaseN, T12ToSnowReplacerContext>
    {

        /// <summary>
        /// The appropriate IssueName for the given node and context.
        /// </summary>
        /// <param name="node">The node to apply the IssueName inside of.</param>
        /// <param name="ctx">The context that the issue will be generated within.</param>
        /// <returns>A specialized IssueName.</returns>
        protected override IssueName IssueToApply(TdCaseN node, T12ToSnowReplacerContext ctx) =>
            IssueName.T12_19_CASE_NFunction;

        /// <summary>
        /// Gets the EWI Arguments for the given node and context.
        /// </summary>
        /// <param name="node">The node to get the arguments from.</param>
        /// <param name="ctx">The context that will have the ewi arguments.</param>
        /// <returns>EWI Arguments.</returns>
        protected override string[] EwiArguments(TdCaseN node, T12ToSnowReplacerContext ctx) =>
            new[] { node.Case_N.Text };
    }
}
