/*
 * Translates T-SQL SET CURSOR statements by deciding whether each one qualifies and then replacing
 * it. IsApplicable accepts any such statement inside a scripting block and rejects it inside a
 * procedural object. Otherwise it accepts the statement only when the assigned expression is a
 * query and the cursor name resolves to an existing cursor declaration. ReplaceNode either marks
 * an unsupported updatability clause as an error, or passes the statement and its cut comments to
 * the injected declaration handler and leaves an empty statement in its place.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.SymbolTable;
using System.ComponentModel.Composition;
using static Miberia.Snow.TSqlToSnow.Utilities.TSqlOriginalNodeUtils;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(typeof(ITSqlsStatHandler))]
    public class TSqlBatchSetCursorHandler : ITSqlsStatHandler
    {
        private readonly ITSqlToSSCursorDeclarationHandler declarationHandler;

        [ImportingConstructor]
        public TSqlBatchSetCursorHandler(ITSqlToSSCursorDeclarationHandler declarationHandler)
        {
            this.declarationHandler = declarationHandler;
        }

        public PriorityLevel SCPriority => PriorityLevel.STANDARD;

        public bool AutoPreserveComment { get; set; }

        public bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
        {
            var setCursor = node.Statement as TSqlSetCursor;
            if (setCursor == null)
            {
                return false;
            }

            // The original node supplies the Expr and CursorName used by the later checks.
            var original = GetOriginal(context.OriginalNode, setCursor);

            if (context.IsScriptStatementInsideScriptingBlock)
            {
                // These statements should only be available in SQL Script files. 
                return true;
            }

            if (context.IsInsideProceduralObject)
            {
                return false;
            }

            Choice<SqlSetQuery, SqlName> nodeExpr = original.Expr;
            // Only the query form counts here; a name-valued assignment falls through to false.
            if(nodeExpr.HasValue1)
            {
                // The query is assigned to a cursor that must already be declared.
                return context.SymbolResolver.GetSymbol<ISqlCursorDeclareSymbol>(original.CursorName, false) != null;
            }

            return false;
        }

        public bool ReplaceNode(TSqlsStat node, TSqlToSnowContext context, out ITSqlsStatement[] result)
        {
            var setCursor = node.Statement as TSqlSetCursor;
            if (setCursor == null)
            {
                result = [];
                return false;
            }
            TSqlSetCursor original = GetOriginal(context.OriginalNode, setCursor);


            // With an unsupported updatability clause, the statement is kept and marked with
            // errors instead of being converted.
            if (TSqlCursorClauseSupport.HasUnsupportedDeclarationClause(original.UpdatabilityClause.GetValueOrDefault()))
            {
                TSqlsStat markNode = TSqlToSSCursorUtils.MarkCursorPropertiesErrors(node, context, original.CursorProperties, original.UpdatabilityClause.GetValueOrDefault(), false);
                result = [markNode];
                return true;
            }



            //GetComments
            var commentMap = Common.CommentUtils.CutNodeComments(ref node, Common.EmbeddedCommentsBehavior.All, false, null);

            // Comments are cut from the node first so they travel with the declaration instead of
            // vanishing with the replaced statement.
            declarationHandler.FileAssignedDeclaration(setCursor, original, context, commentMap);
            result = [TSqlsEmit.Instance.EmptyStat(null)];
            return true;
        }
    }
}
