/*
 * Translates Oracle JSON_VALUE into a Snowflake call built from four arguments: the JSON input,
 * the path, and replacements for the ON ERROR and ON EMPTY clauses. The imported helper then adds
 * the RETURNING part. Clauses with no equivalent are not dropped silently. The result is annotated
 * as not supported instead, and ON MISMATCH takes precedence over a date/time RETURNING type.
 */
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using SqlFunctionExpr =  Zenletia.Common.AST.ICompound;
using Zenletia.Common.AST;
using Miberia.Snow.Assessment.Decorations;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraJsonValueFunctionReplacer : OraSingleReplaceAstDelegate<OraJsonValueFunction, SqlExpr, OraToSnowContext>
    {
        /// <summary>
        /// Imported with AllowDefault, so it stays null when no export is available, and every
        /// helper call in NewNode goes through it.
        /// </summary>
        internal readonly IOraJsonValueHelper JsonValueHelper;
        
        public override PriorityLevel SCPriority => PriorityLevel.High;

        [ImportingConstructor]
        public OraJsonValueFunctionReplacer([Import(AllowDefault = true)] IOraJsonValueHelper jsonValueHelper)
        {
            JsonValueHelper = jsonValueHelper;
        }

        /// <summary>
        /// Passing false keeps child nodes such as the JSON expression visited, so they are
        /// translated too.
        /// </summary>
        protected override void BeforeChildren(OraJsonValueFunction node, OraToSnowContext ctx)
        {
            ctx.Visitor.SkipChildren(false);
        }

        protected override SqlExpr NewNode(OraJsonValueFunction node, OraToSnowContext ctx)
        {
            SqlExpr jsonExpr = node.JsonExpr;

            // A missing path becomes a literal NULL, which keeps the argument positions fixed.
            SqlExpr jsonPathExpr = node.JsonPathExpr.HasValue ? node.JsonPathExpr.Value : Sql.LiteralExpr(Sql.Literal((Miberia.AnsiSql.AST.LiteralValue)"NULL"));
            SqlArgument errorExpr = JsonValueHelper.ReplaceErrorClause(node);
            SqlArgument emptyExpr = JsonValueHelper.ReplaceEmptyClause(node);
            var args = new List<SqlArgumentBase>() { Sql.Argument(jsonExpr), Sql.Argument(jsonPathExpr), Sql.Argument(errorExpr), Sql.Argument(emptyExpr) };

            var result = JsonValueHelper.AddResultClauseParameter(node, ctx, args);

            // Only one note is added: when both an ON MISMATCH clause and a date/time RETURNING
            // type are present, only the mismatch is reported.
            if (node.OnMismatchClause.Count >= 1)
            {
                JsonValueHelper.CommentNotSupportedNode(ctx, result, "ON MISMATCH CLAUSE");
            }
            else if (node.ReturningClause.HasValue && node.ReturningClause.Value.ReturnType.DataType is SqlDateTimeType)
            {
                JsonValueHelper.CommentNotSupportedNode(ctx, result, "RETURNING CLAUSE");
            }

            return result;
        }
    }
}
