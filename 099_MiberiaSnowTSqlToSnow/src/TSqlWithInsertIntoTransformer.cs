/*
 * Handles, for the T-SQL to JavaScript target, a WITH statement that the injected replacer
 * recognizes. Each statement it produces is converted to Snowflake and appended as a JavaScript
 * statement. An INSERT that uses a query is rebuilt as one new insert statement. Any other
 * statement is preceded by a separately built select query and then emitted itself. The context's
 * IsFirstElementSelect flag is reset at the end.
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
    public class TSqlWithInsertIntoTransformer : TSqlBaseTransformer<SqlWithCte, TSqlToJSContext>
    {
        readonly WithInsertIntoReplacer withInsertIntoReplacer;

        [ImportingConstructor]
        public TSqlWithInsertIntoTransformer(WithInsertIntoReplacer withInsertIntoReplacer)
        {
            this.withInsertIntoReplacer = withInsertIntoReplacer;
        }

        public override PriorityLevel SCPriority => default(PriorityLevel) + 10;

        protected override bool IsApplicable(SqlWithCte delegator, TSqlToJSContext context)
            => withInsertIntoReplacer.IsApplicable(delegator);

        protected override void Transform(SqlWithCte node, IBuilderSlot target, TSqlToJSContext ctx)
        {
            // Reads the first CTE, so the CTE list must not be empty; the return value is not
            // used.
            withInsertIntoReplacer.IsFirstElementSelectStatement(node.CTEs[0], ctx);

            if(withInsertIntoReplacer.IsInsertUsingQuery(node.Statement))
                TSqlToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(withInsertIntoReplacer.GetNewInsertStatement(node), target, ctx);
            else
            {
                TSqlToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(withInsertIntoReplacer.GetNewSelectQuery(node, node), target, ctx);
                TSqlToSnowTransformationUtilities.TransformNodeToSnowAndAddJSStat(node.Statement, target, ctx);
            }
            ctx.IsFirstElementSelect = false;
        }
    }
}
