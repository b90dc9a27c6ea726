using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.RS.Script.Ast;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Assessment.Models;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Replacers;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// RS Dynamic SQL Block Replacer is the RS version of Dynamic SQL Block Replacer.
    ///
    /// This replacer defines the behavior of the transformation of a Dynamic SQL Block to its corresponding
    /// representation in Snowflake. A Dynamic SQL Block can be a dynamic construct which is applied over independent SQL
    /// sentences, which are parsed separately due to their embedded nature.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSDynamicSqlBlockReplacer : DynamicSqlBlockReplacer
    {
        [ImportingConstructor]
        public RSDynamicSqlBlockReplacer(
            [Import(typeof(IProcedureVariableTransformationProvider), AllowDefault = true)] IProcedureVariableTransformationProvider variableTransformationProvider,
            [Import(typeof(IEwiInformationService), AllowDefault = true)] IEwiInformationService ewiInformation)
            : base(variableTransformationProvider, ewiInformation)
        {
        }

        /// <summary>
        /// An embedded <c>TRUNCATE TABLE</c> wrapped in an RS statement is printed through the wrapper itself so it
        /// reconstructs as one parseable statement; every other branch uses the base reconstruction.
        /// </summary>
        protected override string PrettyPrintBranchForReconstruction(ICompound branch, ToSnowContext ctx)
        {
            // Only an RS wrapper around TRUNCATE TABLE takes this path; a bare TRUNCATE TABLE uses
            // the base reconstruction.
            if (branch is RSStat rsStat && rsStat.Stat is SqlTruncateTableStatement)
            {
                // forcePrettying is passed so that nodes not printed otherwise are still
                // included.
                return CommonUtils.PrettyPrint(branch, ctx.CurrentFileLocator, forcePrettying: true);
            }

            return base.PrettyPrintBranchForReconstruction(branch, ctx);
        }

        /// <summary>
        /// Keeps every branch fallback EWI except, for outer-join nodes, the outer-join pair
        /// (<see cref="IssueName.PossibleIssuesWithFullJoinInSnowflake"/> /
        /// <see cref="IssueName.PossibleIssuesWithOuterJoinInSnowflake"/>).
        /// </summary>
        protected override bool IncludeBranchEwiFallback(Ewi ewi)
        {
            // Only EWIs raised on an outer-join node are candidates for being dropped.
            if (!ewi.NodeType.EndsWith("SqlExprOuterJoin", System.StringComparison.Ordinal))
            {
                // Node type is matched by ordinal suffix, so any type name ending in
                // SqlExprOuterJoin counts as an outer-join node.
                return true;
            }

            // Other issues on outer-join nodes are still kept; only these two are dropped.
            return ewi.IssueName != IssueName.PossibleIssuesWithFullJoinInSnowflake
                && ewi.IssueName != IssueName.PossibleIssuesWithOuterJoinInSnowflake;
        }
    }
}
