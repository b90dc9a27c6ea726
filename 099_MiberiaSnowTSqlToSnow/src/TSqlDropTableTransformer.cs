/*
 * Replaces a data-definition node with the statements produced by an injected DropTableReplacer,
 * at high priority in the JavaScript conversion. The replacer both decides which nodes qualify and
 * returns the replacement T-SQL statements. Each replacement goes through the full Snow conversion
 * and is appended to the target, and then the original node's transformation is marked Ignored.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
    public class TSqlDropTableTransformer : TSqlBaseTransformer<SqlDataDefinitionLanguage, TSqlToJSContext>
    {
        private readonly DropTableReplacer DropTableReplacer;

        public override PriorityLevel SCPriority => PriorityLevel.High;

        [ImportingConstructor]
        public TSqlDropTableTransformer([Import(AllowDefault = true)] DropTableReplacer dropTableReplacer)
        {
            DropTableReplacer = dropTableReplacer;
        }

        protected override bool IsApplicable(SqlDataDefinitionLanguage delegator, TSqlToJSContext context)
        {
            return DropTableReplacer.IsApplicable(delegator);
        }

        protected override void Transform(
            SqlDataDefinitionLanguage node,
            IBuilderSlot target,
            TSqlToJSContext ctx)
        {
            // When the replacer declines, nothing is emitted and no transformation status is
            // recorded for the node.
            if(!DropTableReplacer.Replace(node, ctx, out var transformedTSqlStatements))
            {
                return;
            }

            foreach (var transformedNode in transformedTSqlStatements)
            {
                // Replacements are converted and added in the order the replacer returned them.
                TSqlToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(
                    transformedNode.Statement,
                    target,
                    ctx);
            }

            // Marked Ignored (without assessment) even after emitting replacements, so
            // reports do not count the drop as fully converted.
            node.MarkTransformation(ctx, status: AssessmentStatus.Ignored);
        }
    }
}
