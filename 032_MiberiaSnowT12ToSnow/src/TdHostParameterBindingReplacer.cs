/*
 * Turns a host parameter inside an embedded statement into an indexed binding, using the injected
 * TdBindingTransformer and the shared TdBindingManager instance. IsApplicable admits a node only
 * when the context is an embedded-statement context and the manager reports the parameter as a
 * binding that is not excluded for the current item. NewNode then builds the replacement from the
 * parameter's name.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;


namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdHostParameterBindingReplacer : TdSingleReplaceAstDelegate<SqlHostParameterName, SqlExpr, T12ToSnowReplacerContext>
    {
        private readonly TdBindingTransformer tdBindingTransformer;
        public override PriorityLevel SCPriority => PriorityLevel.OptionalQueryConcern;

        /// <summary>
        /// MEF supplies the TdBindingTransformer here, and one instance serves every node this
        /// delegate replaces.
        /// </summary>
        [ImportingConstructor]
        public TdHostParameterBindingReplacer(TdBindingTransformer tdBindingTransformer)
        {
            this.tdBindingTransformer = tdBindingTransformer;
        }

        protected override bool IsApplicable(SqlHostParameterName node, T12ToSnowReplacerContext context) =>
            context is T12EmbeddedStatementContext embCtx &&
                TdBindingManager.Instance.IsBinding(node, context.ItemInstance) &&
                    !TdBindingManager.Instance.MustNotBeBinded(node, context.ItemInstance);

        protected override SqlExpr NewNode(SqlHostParameterName node, T12ToSnowReplacerContext ctx)
        {
            SqlExpr result = node;
            // Repeats the context check; for any other context the node comes back unchanged.
            if (ctx is T12EmbeddedStatementContext embCtx)
            {
                result = tdBindingTransformer.CreateAddIndexedBinding(
                    BindingTransformer.Instance.GetParameterName(node.Identifier),
                    embCtx, TdBindingManager.Instance);
            }
            return result;
        }
    }
}
