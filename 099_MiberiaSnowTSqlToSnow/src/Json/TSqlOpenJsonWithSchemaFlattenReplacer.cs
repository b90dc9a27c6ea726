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
    /// Replaces a claimed <c>OPENJSON ... WITH</c> call that has a source argument with
    /// its normalized flatten row source; the call stays when none can be built.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlOpenJsonWithSchemaFlattenReplacer : SingleReplaceAstDelegate<SqlTableValuedFunctionCall, SqlTableFactor, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.HighSpecific;

        /// <summary>
        /// The claim is checked on the original node, so a call already rewritten by another
        /// delegate is still recognized.
        /// </summary>
        protected override bool IsApplicable(SqlTableValuedFunctionCall node, TSqlToSnowContext context)
            => TSqlOpenJsonWithSchemaShred.IsClaimedShred(node, context.OriginalNode, context.ItemInstance)
            && node.ArgumentList?.Arguments.First is SqlArgument argument
            && argument.Expr != null;

        protected override SqlTableFactor NewNode(SqlTableValuedFunctionCall node, TSqlToSnowContext ctx)
            => TSqlOpenJsonWithSchemaShred.BuildNormalizedFlattenRowSource(node, ctx) ?? node;
    }
}
