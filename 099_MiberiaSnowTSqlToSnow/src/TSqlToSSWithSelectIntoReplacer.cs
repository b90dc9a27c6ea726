/*
 * Turns a WITH CTE whose inner statement has a SELECT INTO shape into a CREATE TABLE at low
 * priority, using the injected transformation. It applies only when migrating to Snow scripting.
 * After the transform, if the node is decorated as needing an identity note, an Fmd623 issue is
 * attached to the new table statement together with the original node.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.TSqlToSnow.Utils.WithQuery;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlToSSWithSelectIntoReplacer : TopLevelUnitReplaceAstDelegate<SqlWithCte, SqlCreateTable, TSqlToSnowContext>
    {
        private readonly WithSelectIntoTransformation withSelectIntoTransformation;

        [ImportingConstructor]
        public TSqlToSSWithSelectIntoReplacer(WithSelectIntoTransformation withSelectIntoTransformation)
        {
            this.withSelectIntoTransformation = withSelectIntoTransformation;
        }

        public override PriorityLevel SCPriority => PriorityLevel.LowPriority;

        protected override bool IsApplicable(SqlWithCte node, TSqlToSnowContext context)
        {
            // The static check looks at the statement under the WITH, not at the WITH node itself.
            return context.ShouldMigrateToSnowScript && WithSelectIntoTransformation.IsAppplicable(node.Statement);
        }

        protected override SqlCreateTable NewNode(SqlWithCte node, TSqlToSnowContext ctx)
        {
            var transformedStatement = this.withSelectIntoTransformation.Transform(node);
            // The decoration is read from the incoming node, but the issue is placed on the
            // transformed statement.
            if (TSqlDecorations.GetShouldAddIdentityFmd(node, ctx.ItemInstance))
                this.EwiProcessor.AddEwiDecoration(transformedStatement, ctx.OriginalNode, ctx, IssueName.Fmd623);
            return transformedStatement;
        }
    }
}
