/*
 * Rewrites an OPENJSON table-valued call that TSqlOpenJsonShred claims into a flatten row source
 * built from its first argument's expression, keeping the call's correlation name. IsApplicable
 * checks the claim and that a first argument with an expression exists; NewNode repeats those
 * argument checks and returns the call unchanged when they fail.
 */
namespace Miberia.Snow.TSqlToSnow.Json
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Common;
    using Miberia.Snow.TSqlToSnow.Utils;

    /// <summary>
    /// Replaces a claimed <c>OPENJSON</c> call with a flatten row source built from its
    /// first argument, keeping the call's correlation name.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlOpenJsonFlattenReplacer : SingleReplaceAstDelegate<SqlTableValuedFunctionCall, SqlTableFactor, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.HighSpecific;

        /// <summary>
        /// The claim check gets the live node, the context's original node and the item instance;
        /// the null-conditional argument list keeps a call without arguments from applying.
        /// </summary>
        protected override bool IsApplicable(SqlTableValuedFunctionCall node, TSqlToSnowContext context)
            => TSqlOpenJsonShred.IsClaimedShred(node, context.OriginalNode, context.ItemInstance)
            && node.ArgumentList?.Arguments.First is SqlArgument argument
            && argument.Expr != null;

        protected override SqlTableFactor NewNode(SqlTableValuedFunctionCall node, TSqlToSnowContext ctx)
        {
            if (!(node.ArgumentList.Arguments.First is SqlArgument argument))
            {
                return node;
            }

            var source = argument.Expr;
            if (source == null)
            {
                return node;
            }

            return TSqlOpenJsonShred.BuildFlattenRowSource(source, node.GetOption<SqlAsCorrelationName>());
        }
    }
}
