/*
 * Records the cursor name of each FETCH into the collection on top of the context's fetch-in-loop
 * stack; when that stack is empty, the fetch is ignored.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.PreConversionAssessment
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class SqlFetchLoopVisitor : BaseAssessmentVisitor<SqlFetchStatement, PreConversionAssessmentContext>
    {
        protected override void VisitLogic(SqlFetchStatement node, PreConversionAssessmentContext ctx)
        {
            if (!ctx.FetchInLoopsStack.TryPeek(out var cursors)) { return; }
            string cursorName = GetCursorName(node);
            cursors.Add(cursorName);
        }

        private string GetCursorName(SqlFetchStatement node)
        {
            // The name is the fetch target pretty-printed and trimmed, so surrounding whitespace
            // does not make one cursor look like two.
            return CommonUtils.PrettyPrint(node.FetchTarget, default(AstLocatorToken?)).Trim();
        }
    }
}
