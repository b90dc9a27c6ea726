/*
 * Translates bulk-exceptions expressions. Inside a FORALL error-logging handler (the context flag
 * is set, or an ancestor is decorated as such a statement), the count part becomes SQLROWCOUNT,
 * and ERROR_CODE or ERROR_INDEX become ForAllRejectFields references. Any other form there is
 * returned unchanged. Outside such a handler the node is kept and gets a Snow1091 issue placed
 * above it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraToSSPlSqlBulkExceptionsReplacer : OraToSSSingleReplaceAstDelegate<OraPlSqlBulkExceptions, SqlExpr, OraToSnowContext>
    {
        protected override void BeforeChildren(OraPlSqlBulkExceptions node, OraToSnowContext ctx)
        {
            // The node's children are not visited, so the expression is translated as a whole from
            // its FinalPart.
            ctx.Visitor.SkipChildren();
            base.BeforeChildren(node, ctx);
        }

        protected override SqlExpr NewNode(OraPlSqlBulkExceptions node, OraToSnowContext ctx)
        {
            if (IsMappedErrorLoggingHandler(ctx))
            {
                if (node.FinalPart is OraPlSqlBulkExceptionsCount)
                {
                    return Sql.SingleNameExpr((SqlIdent)"SQLROWCOUNT");
                }

                if (node.FinalPart is OraPlSqlBulkExceptionsIndex index)
                {
                    // The keyword comparison ignores case, so error_code matches as well.
                    if (string.Equals(index.Keyword.Text, "ERROR_CODE", StringComparison.OrdinalIgnoreCase))
                    {
                        return ForAllRejectFields.Reference("ERROR_CODE");
                    }

                    if (string.Equals(index.Keyword.Text, "ERROR_INDEX", StringComparison.OrdinalIgnoreCase))
                    {
                        return ForAllRejectFields.Reference("ERROR_INDEX");
                    }
                }

                // This is an unrecognized part inside a handler: it is kept as written and no
                // issue is added.
                return node;
            }

            this.EwiProcessor.AddEwiDecoration(
                node,
                ctx,
                IssueName.Snow1091,
                CommentPos.Above);

            return node;
        }

        /// <summary>
        /// Checks the context flag first, then walks the ancestors and returns true at the first
        /// one decorated as a FORALL error-logging statement.
        /// </summary>
        private static bool IsMappedErrorLoggingHandler(OraToSnowContext ctx)
        {
            if (ctx.InForAllErrorLoggingHandler)
            {
                return true;
            }

            foreach (var parent in ctx.GetParents())
            {
                if (OraDecorations.IsForAllErrorLoggingStatement(parent, ctx.ItemInstance))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
