/*
 * Converts a statement that wraps a DECLARE into Snowflake Scripting statements, delegating the
 * real work to an imported declare handler. BeforeChildren sets IsInsideDeclare, and every exit of
 * ReplaceNode clears it through ExitNode. ReplaceNode takes one of three paths: it drops constant
 * table variables inside a scripting UDF, handles table variable declarations, and sends all other
 * declarations to the basic-case handler.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Transact.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(typeof(ITSqlStatHandler))]
    public class TSqlToSSDeclareStatementReplacer : TSqlStatHandler
    {

        private readonly TSqlToSSDeclareStatementHandler DeclareStatementHandler;

        [ImportingConstructor]
        public TSqlToSSDeclareStatementReplacer(
        [Import(AllowDefault = true)]
        TSqlToSSDeclareStatementHandler declareStatementHandler )
        {
            DeclareStatementHandler = declareStatementHandler;
        }

        public override bool AutoPreserveComment { get; set; }


        public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
        {
            return node.Stat is SqlDeclareStatement && context.ShouldMigrateToSnowScript;
        }

        public override void BeforeChildren(TSqlStat node, TSqlToSnowContext ctx)
        {
            ctx.IsInsideDeclare = true;
        }

        public override bool ReplaceNode(TSqlStat node, TSqlToSnowContext ctx, out SqlStat[] result)
        {
            // Comments are cut from the node first so that whichever statement replaces it can
            // carry them.
            var comments = CommentUtils.CutNodeComments(ref node,
                            EmbeddedCommentsBehavior.All,
                            usePrune: false);
            var decl = (SqlDeclareStatement)node.Stat;
            // Inside a scripting UDF, a declaration the original node marks as a constant table
            // variable becomes an empty query that keeps only the comments.
            if (ctx.IsUdfUseInSnowScriptUDF)
            {
                var originalNode = ctx.OriginalNode as TSqlStat;
                if (originalNode is not null &&
                       originalNode.Stat is SqlDeclareStatement originalDec &&
                       TSqlDecorations.IsConstantTableVariableStatement(originalDec, ctx.ItemInstance))
                {
                    result = new SqlStat[] { Sf.EmptyQuery().AddOriginalComments(comments) };
                    ExitNode(ctx);
                    return true;
                }
            }
            if (DeclareStatementHandler.IsTableVariableDeclaration(decl))
            {
                // Only the first item of the comma list is converted. If it is not a local
                // variable declaration, an empty statement is returned and the replacement reports
                // false.
                var entry0 = ((SqlDeclarationItemCommaList)(SqlDeclareStatementBody)decl.Value).List.First as TSqlLocalVariableDeclare;
                if (entry0 == null)
                {
                    result = new SqlStat[] { TSql.EmptyStat() };
                    ExitNode(ctx);
                    return false;
                };
                var resultStat = DeclareStatementHandler.HandleTableDeclareCase(entry0, ctx, comments);

                // A null from the handler yields an empty T-SQL statement, which makes the return
                // value below false.
                if(resultStat == null)
                {
                    result = new SqlStat[] { TSql.EmptyStat() };
                }
                else
                {
                    var stat = Sf.Stat((ISqlStatement)resultStat, semicolon: true);
                    result = new SqlStat[] { stat.AddOriginalComments(comments) };
                }

                ExitNode(ctx);
                return result.First() is not TSqlEmptyStat;
            }
            // The handler receives both the current declaration and its original form from the
            // context.
            var originalDeclareStatement = TSqlOriginalNodeUtils.GetOriginal(ctx.OriginalNode, decl);
            var statList = DeclareStatementHandler.HandleBasicDeclareCases(decl, originalDeclareStatement, ctx, comments);
            // An empty handler result becomes a single empty query, so the result array always has
            // at least one statement.
            result = statList.Count > 0 ? statList.ToArray() : new SqlStat[] { Sf.EmptyQuery() };
            ExitNode(ctx);
            return true;
        }

        private void ExitNode(TSqlToSnowContext ctx)
        {
            ctx.IsInsideDeclare = false;
        }
    }
}
