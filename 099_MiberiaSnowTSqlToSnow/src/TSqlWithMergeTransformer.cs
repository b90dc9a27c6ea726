/*
 * Claims, for the T-SQL to JavaScript target, each WITH statement that the injected merge replacer
 * recognizes, and converts the whole node to Snowflake as one JavaScript statement. Its priority
 * is ten above the default level.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utils.WithQuery;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
    public class TSqlWithMergeTransformer : TSqlBaseTransformer<SqlWithCte, TSqlToJSContext>
    {
        readonly WithMergeReplacer withMergeReplacer;

        public override PriorityLevel SCPriority => default(PriorityLevel) + 10;

        [ImportingConstructor]
        public TSqlWithMergeTransformer(WithMergeReplacer withMergeReplacer)
        {
            this.withMergeReplacer = withMergeReplacer;
        }

        protected override bool IsApplicable(SqlWithCte delegator, TSqlToJSContext context)
            => withMergeReplacer.IsApplicable(delegator);

        protected override void Transform(SqlWithCte node, IBuilderSlot target, TSqlToJSContext ctx)
        {
            // The entire node, CTEs included, goes through the conversion unchanged; the replacer
            // is used only to decide applicability.
            TSqlToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(node, target, ctx);
        }
    }
}
