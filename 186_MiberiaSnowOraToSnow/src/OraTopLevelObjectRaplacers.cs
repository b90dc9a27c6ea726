/*
 * Translates Oracle ALTER TYPE statements for the Snowflake target through two exported replacers.
 * The first drops statements that carry a collection element type decoration, and the second keeps
 * the statement and attaches an unsupported-feature issue.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.Snow.OraToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraAlterTypeElementTranslationReplacer : OraTopLevelObjectReplaceAstDelegate<SqlAlterTypeStatement, SfEmptyQuery>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Highest;

        /// <summary>
        /// Applies only when the decoration lookup on the item instance yields an element type.
        /// </summary>
        protected override bool IsApplicable(SqlAlterTypeStatement node, OraToSnowContext context)
            => OraDecorations.GetAlterTypeCollectionElementType(node, context.ItemInstance) != null;

        protected override bool ReplaceTopLevel(SqlAlterTypeStatement node, OraToSnowContext ctx, out SfEmptyQuery result)
        {
            // An empty query takes the statement's place, so nothing is emitted for it.
            result = Sf.EmptyQuery();
            return true;
        }

        protected override void BeforeChildren(SqlAlterTypeStatement node, OraToSnowContext ctx)
        {
            // Children are skipped before the base hook runs, so nested nodes are not visited or
            // translated.
            ctx.Visitor.SkipChildren();
            base.BeforeChildren(node, ctx);
        }
    }

    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraAlterTypeReplacer : OraTopLevelObjectReplaceAstDelegate<SqlAlterTypeStatement, SqlAlterTypeStatement>
    {
        protected override bool ReplaceTopLevel(SqlAlterTypeStatement node, OraToSnowContext ctx, out SqlAlterTypeStatement result)
        {
            // The original node is returned unchanged, so the output keeps the statement with the
            // issue attached.
            result = node;
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.SfUnsupportedComplexFT);
         
            return true;
        }

        protected override void BeforeChildren(SqlAlterTypeStatement node, OraToSnowContext ctx)
        {
            ctx.Visitor.SkipChildren();
            base.BeforeChildren(node, ctx);
        }
    }
}
