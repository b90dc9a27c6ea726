/*
 * Narrows context.CanBeTransformedToJsFunction as each statement wrapper is visited. The flag is
 * ANDed with its previous value, so once a statement without a JavaScript equivalent appears, the
 * flag stays false until OraCreateFunctionPreProcess sets it back to true for the next function.
 * Outside any function (FunctionEmbedmentLevel 0), a visited statement always sets it to false.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;

using Miberia.Snow.Common;
using Miberia.Snow.Common.PreProcess;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraStatPreProcess
        : BaseSearchAstDelegate<OraStat, OraPreprocessContext>
    {
        protected override void Visit(
            OraStat node,
            OraPreprocessContext ctx)
        {
            ctx.CanBeTransformedToJsFunction = ctx != null
                                               && ctx.FunctionEmbedmentLevel > 0
                                               && ctx.CanBeTransformedToJsFunction
                                               && HasJavascriptEquivalent(node.Stat);

            base.Visit(node, ctx);
        }

        /// <summary>
        /// The listed kinds cover cursor open, fetch, close and cursor loops, procedure calls,
        /// SELECT, DML, MERGE, COMMIT and EXECUTE; these return false and every other statement
        /// returns true.
        /// </summary>
        private bool HasJavascriptEquivalent(ISqlStatement stat)
        {
            switch (stat)
            {
                    case OraPlOpenForStatement:
                    case OraPlCursorForLoop:
                    case OraPlProcedureCall:
                    case SqlSelect:
                    case SqlCommit:
                    case SqlInsertStatement:
                    case SqlMergeStatement:
                    case SqlUpdateStatement:
                    case SqlDeleteStatement:
                    case SqlCloseStatement:
                    case SqlFetchStatement:
                    case OraPlOpenStatement:
                    case SqlExecute:
                        return false;

                    default:
                        return true;
            }

        }
    }
}
